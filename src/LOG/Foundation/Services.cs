using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>
    /// Services base class is used to be inherited from by internal functional services so that the service can be created
    /// and utilized.
    /// </summary>
    public abstract class Services : MBRO
    {
        /// <summary>
        /// Sets the data folders: below each application-data folder, the PRIRETIA\ACE path of RegistryACE, then
        /// the framework version.
        /// </summary>
        static Services()
        {
            string aceFolder = Path.Combine(RegistryACE.Substring(RegistryACE.IndexOf('\\') + 1).Replace('\\', Path.DirectorySeparatorChar), Generations.NETVersion.ToString());
            localACEPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), aceFolder);
            roamingACEPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), aceFolder);
            commonACEPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), aceFolder);
        }

        #region Public Constant Fields
        /// <summary>
        /// Null Parameters string
        /// </summary>
        public const string NullParameters = "Null Parameters: ";
        /// <summary>
        /// Used to determine how the enviroment will base it's needed information off of. ex: System.Environment.CurrentUser
        /// </summary>
        public const string RegistryACE = @"Software\PRIRETIA\ACE";
        /// <summary>
        /// Used to determine how the enviroment will base it's needed information off of. ex: VpuRecoveryTool
        /// </summary>
        public const string RegistryCN = @"Software\LANLETRA\CN";
        #endregion

        #region Services Access
        /// <summary>
        /// Gets the Communication Services
        /// </summary>
        static public Services thisCommunicationServices { get { return communicationDomainServices; } }
        /// <summary>
        /// Gets the LogMessage Services
        /// </summary>
        static public Services thisLogMessageServices { get { return logmessageDomainServices; } }
        /// <summary>
        /// Gets the Setting Services
        /// </summary>
        static public Services thisSettingServices { get { return settingDomainServices; } }
        /// <summary>
        /// Gets the Utility Services
        /// </summary>
        static public Services thisUtilityServices { get { return utilityDomainServices; } }
        /// <summary>
        /// Gets the Localisation Services
        /// </summary>
        static public Services thisLocalisationServices { get { return localisationDomainServices; } }
        /// <summary>
        /// Gets the QueueServer Services
        /// </summary>
        static public Services thisqueueserverDomainServices { get { return queueserverDomainServices; } }
        /// <summary>
        /// Gets the Branding Services
        /// </summary>
        static public Services thisbrandingDomainServices { get { return brandingDomainServices; } }
        /// <summary>
        /// Gets the Generation Services
        /// </summary>
        static public Services thisgenerationDomainServices { get { return generationDomainServices; } }
        #endregion

        #region AppDataFolders
        /// <summary>
        /// Returns the LocalAppDataPath based on the Version of the Framework.
        /// </summary>
        static public string LocalAppDataPath { get { return localACEPath; } }
        /// <summary>
        /// Returns the RoamingAppDataPath based on the Version of the Framework.
        /// </summary>
        static public string RoamingAppDataPath { get { return roamingACEPath; } }
        /// <summary>
        /// Returns the CommonAppDataPath based on the Version of the Framework.
        /// </summary>
        static public string CommonAppDataPath { get { return commonACEPath; } }
        #endregion

        #region Generic Methods
        /// <summary>
        /// Tests hotbot style bool from a string for true.
        /// </summary>
        /// <param name="s">the string representation</param>
        /// <returns>bool</returns>
        static public bool TRUE(string s)
        {
            // Accepts only "true" in any case, after trimming surrounding whitespace; null and any
            // other text give false.
            return ((null != s) && string.Equals(s.Trim(), bool.TrueString, StringComparison.InvariantCultureIgnoreCase));
        }
        /// <summary>
        /// Tests hotbot style bool from a string for false.
        /// </summary>
        /// <param name="s">the string representation</param>
        /// <returns>bool</returns>
        static public bool FALSE(string s)
        {
            // Both tests can return false for the same input, for example "yes" or null, so FALSE
            // is not the negation of TRUE.
            return ((null != s) && string.Equals(s.Trim(), bool.FalseString, StringComparison.InvariantCultureIgnoreCase));
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Dynamically load the assembly represented by the filename and extension.
        /// </summary>
        /// <param name="fileName">The filename of the assembly</param>
        /// <param name="extension">The extension of the filename ex: *.dll  extension = ".dll".</param>
        /// <param name="className">The full class name of the type to create namespace.namespace.class.</param>
        /// <param name="createInstance">if true automatically instantiates an instance of the type.</param>
        /// <returns>the object if we were able to create or capture it</returns>
        static public object LoadAssembly(string @fileName, string extension, string className, bool createInstance)
        {
            // Shares one empty argument array, so the type is created through its parameterless
            // constructor.
            return LoadAssembly(fileName, extension, className, createInstance, emptyListOfObjects);
        }

        /// <summary>
        /// Dynamically load the assembly represented by the filename and extension.
        /// </summary>
        /// <param name="fileName">The filename of the assembly</param>
        /// <param name="extension">The extension of the filename ex: *.dll  extension = ".dll".</param>
        /// <returns>The loaded assembly if succeeds; otherwise NULL</returns>
        static public Assembly LoadAssembly(string fileName, string extension)
        {
            // Both name and extension must be non-empty, even though only the name is used by the
            // load.
            if ((null == fileName) || (fileName.Length <= 0))
            {
                LogMessages.ReportNullArgumentAndThrowException("fileName");
            }
            // The extension is validated but not used, because Assembly.Load resolves by assembly
            // name, not by file path.
            if ((null == extension) || (extension.Length <= 0))
            {
                LogMessages.ReportNullArgumentAndThrowException("extension");
            }
            Assembly tempAssembly = null;
            try
            {
                // Load failures are logged and swallowed, so callers get null instead of an
                // exception.
                tempAssembly = Assembly.Load(fileName);
            }
            catch (FileLoadException exp)
            {
                LogMessages.Exception(exp, "Load");
            }
            catch (BadImageFormatException exp)
            {
                LogMessages.Exception(exp, "Load");
            }
            catch (SystemException exp)
            {
                // This catches other system exceptions from the load, such as
                // FileNotFoundException, after the more specific handlers have logged theirs.
                LogMessages.Exception(exp, "Load");
            }
            // Null here means the load failed and the failure has already been logged.
            return tempAssembly;
        }

        /// <summary>
        /// Dynamically load the assembly represented by the filename and extension.
        /// </summary>
        /// <param name="fileName">The filename of the assembly</param>
        /// <param name="extension">The extension of the filename ex: *.dll  extension = ".dll".</param>
        /// <param name="className">The full class name of the type to create namespace.namespace.class.</param>
        /// <param name="createInstance">if true automatically instantiates an instance of the type.</param>
        /// <param name="constructorList">The arguments for the constructor instantiation.</param>
        /// <returns>the object if we were able to create or capture it</returns>
        static public object LoadAssembly(string @fileName, string extension, string className, bool createInstance, object[] constructorList)
        {
            // fileName and extension are checked by the two-argument overload, so only className
            // and the argument list are checked here.
            if ((null == className) || (className.Length <= 0))
            {
                LogMessages.ReportNullArgumentAndThrowException("className");
            }
            // A null list would be treated differently by Activator.CreateInstance, so callers
            // must pass an empty array for no arguments.
            if (null == constructorList)
            {
                LogMessages.ReportNullArgumentAndThrowException("constructorList");
            }
            object tempObject = null;
            Type tempType = null;
            // Starts as the requested file name so the error message still names something if the
            // load fails.
            string tempAssemblyName = fileName;
            // A failed load skips all type lookup and reaches the null check below.
            Assembly tempAssembly = LoadAssembly(fileName, extension);
            if (null != tempAssembly)
            {
                // Replaced with the full assembly name so error messages show which assembly was
                // actually loaded.
                tempAssemblyName = tempAssembly.FullName;
                try
                {
                    // Assembly.GetType returns null for an unknown name rather than throwing, so a
                    // missing type falls through to the error log.
                    tempType = tempAssembly.GetType(className);
                }
                catch (TypeLoadException exp)
                {
                    LogMessages.Exception(exp, "GetType");
                }
                catch (ReflectionTypeLoadException exp)
                {
                    LogMessages.Exception(exp, "GetType");
                }
                catch (FileLoadException exp)
                {
                    LogMessages.Exception(exp, "GetType");
                }
                catch (ArgumentException exp)
                {
                    LogMessages.Exception(exp, "GetType");
                }
                catch (SystemException exp)
                {
                    LogMessages.Exception(exp, "GetType");
                }

                //Create the instance of the type of interest.
                if ((null != tempType) & createInstance)
                {
                    try
                    {
                        // Exceptions thrown inside the target constructor arrive wrapped in
                        // TargetInvocationException and are only logged.
                        tempObject = Activator.CreateInstance(tempType, constructorList);
                    }
                    catch (NotSupportedException exp)
                    {
                        LogMessages.Exception(exp, "CreateInstance");
                    }
                    catch (TargetInvocationException exp)
                    {
                        LogMessages.Exception(exp, "CreateInstance");
                    }
                    catch (MethodAccessException exp)
                    {
                        LogMessages.Exception(exp, "CreateInstance");
                    }
                    catch (MemberAccessException exp)
                    {
                        LogMessages.Exception(exp, "CreateInstance");
                    }
                    catch (TypeLoadException exp)
                    {
                        LogMessages.Exception(exp, "CreateInstance");
                    }
                    catch (SystemException exp)
                    {
                        LogMessages.Exception(exp, "CreateInstance");
                    }
                }
                else
                {
                    // With createInstance false the Type object itself is returned. If the type
                    // lookup failed while createInstance was true, the null type is returned,
                    // giving null.
                    tempObject = tempType;
                }
            }
            // Any failure, whether loading, type lookup or construction, ends here as null with a
            // single summary error.
            if (null == tempObject)
            {
                // An example message reads: Could not find Type [A.B] from [Lib] in assembly [Lib,
                // Version=...].
                LogMessages.LogError("Could not find Type [" + className + "] from [" + fileName + "] in assembly [" + tempAssemblyName + "]");
            }
            // Callers cast the result with "as", so a wrong type also becomes null at the call
            // site.
            return tempObject;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Checks if the Derived Services class has been instantiated.  This is used to determine whether or not it's okay to
        /// use the Object.   This may actually instantiate a Derrived class to use them as their functions depend use static
        /// methods.  It was really a choice between the 2 evils.  The advantage is that it performs lazy evaluation.
        /// </summary>
        /// <param name="refServices">Use the this static member of the derived Services Class.</param>
        static public void CheckServices(Services refServices)
        {
            // Every static facade calls this before dereferencing its service field, turning a
            // missing implementation into one clear exception.
            if (null == refServices)
            {
                // A plain Exception is thrown, so callers cannot catch it by a more specific type.
                throw new Exception("Instance of the derived Services class does not exist!");
            }
        }
        #endregion

        #region Protected Static Member Fields
        /// <summary>
        /// Used to call public static methods; ie it monitors the domain for instanced of the derived class which is created
        /// automatically or dynamically by use of derived class constructor.
        /// </summary>
        protected static Services communicationDomainServices = null;
        /// <summary>
        /// Used to call public static methods; ie it monitors the domain for instanced of the derived class which is created
        /// automatically or dynamically by use of derived class constructor.
        /// </summary>
        protected static Services logmessageDomainServices = null;
        /// <summary>
        /// Used to call public static methods; ie it monitors the domain for instanced of the derived class which is created
        /// automatically or dynamically by use of derived class constructor.
        /// </summary>
        protected static Services settingDomainServices = null;
        /// <summary>
        /// Used to call public static methods; ie it monitors the domain for instanced of the derived class which is created
        /// automatically or dynamically by use of derived class constructor.
        /// </summary>
        protected static Services utilityDomainServices = null;
        /// <summary>
        /// Used to call public static methods; ie it monitors the domain for instanced of the derived class which is created
        /// automatically or dynamically by use of derived class constructor.
        /// </summary>
        protected static Services localisationDomainServices = null;
        /// <summary>
        /// Used to call public static methods; ie it monitors the domain for instanced of the derived class which is created
        /// automatically or dynamically by use of derived class constructor.
        /// </summary>
        protected static Services queueserverDomainServices = null;
        /// <summary>
        /// Used to call public static methods; ie it monitors the domain for instanced of the derived class which is created
        /// automatically or dynamically by use of derived class constructor.
        /// </summary>
        protected static Services brandingDomainServices = null;
        /// <summary>
        /// Used to call public static methods; ie it monitors the domain for instanced of the derived class which is created
        /// automatically or dynamically by use of derived class constructor.
        /// </summary>
        protected static Services generationDomainServices = null;
        /// <summary>
        /// Used to manage the folder names for data.
        /// </summary>
        protected static string localACEPath = null;
        /// <summary>
        /// Used to manage the folder names for data.
        /// </summary>
        protected static string roamingACEPath = null;
        /// <summary>
        /// Used to manage the folder names for data.
        /// </summary>
        protected static string commonACEPath = null;
        #endregion

        #region Private Static Member Fields
        /// <summary>
        /// One shared zero-length array stands for no constructor arguments, so no new array is
        /// allocated per call.
        /// </summary>
        private static object[] emptyListOfObjects = new object[0];
        #endregion
    }
}
