using System;

using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace PRIRETIA.ACE.LOG.Foundation
{
    using Media = System.Windows.Media;

    /// <summary>
    /// Branding services is a structural prototype that can be inherited from in order to access customizable branding
    /// resources and to allow the assembly to be inserted at runtime through dynamic assembly loading or at link-time.
    /// </summary>
    /// <remarks>
    /// The base class provides functionality to access additional functionality through interfaces.  This enables 
    /// adding end-user functionality to the framework by simply inserting a new assembly in which the end-user
    /// decides the implementation of their branding.
    /// </remarks>
    public abstract class Brandings : Services
    {
        /// <summary>
        /// Constructor initializes derived class implicitly through dynamic assembly loading.
        /// </summary>
        static Brandings()
        {
            // The guard leaves an implementation already placed in the shared field untouched, so
            // the runtime load only happens when the field is still null.
            if (null == brandingDomainServices)
            {
                // Loads the implementation assembly by name and creates the Branding type with no
                // constructor arguments. A failed load, a missing type or a type that does not
                // derive from Brandings leaves the field null, and every later call then throws
                // from CheckServices.
                brandingDomainServices = LoadAssembly("LOG.Foundation.Implementation", ".dll", "PRIRETIA.ACE.LOG.Foundation.Implementation.Branding", true) as Brandings;
            }
        }
        #region Private Methods
        /// <summary>
        /// Destroys an icon handle, such as the one that Bitmap.GetHicon makes.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);
        #endregion
        #region Protected Methods
        /// <summary>
        /// Gets an Image abstracted to the Branding Domain.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        protected abstract Image GetImageImpl(string resourceName);
        /// <summary>
        /// Gets an Image abstracted to the Branding Domain.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="packageName"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public abstract Image GetImageImpl(string resourceName, string packageName, string fileName);
        /// <summary>
        /// Gets an BitmapImage abstracted to the Branding Domain.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        protected abstract Media.Imaging.BitmapImage GetBitmapImageImpl(string resourceName);
        /// <summary>
        /// Gets a string abstracted to the Branding Domain.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        protected abstract string GetStringImpl(string resourceName);
        /// <summary>
        /// Gets an string abstracted to the Branding Domain.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="packageName"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public abstract string GetStringImpl(string resourceName, string packageName, string fileName);

        /// <summary>
        /// Gets an icon abstracted to the Branding Domain.  This will create default icon information if none was specified.
        /// </summary>
        /// <param name="packageName">The location of the package to be created.</param>
        /// <param name="fileName">The name of the package.</param>
        /// <returns>Icon</returns>
        protected abstract Icon GetIconImpl(string packageName, string fileName);
        /// <summary>
        /// Gets an icon abstracted to the Branding Domain.  This will create default icon information if none was specified.
        /// </summary>
        /// <param name="resourceName">The name of the resource being loaded.</param>
        /// <param name="packageName">The location of the package to be created.</param>
        /// <param name="fileName">The name of the package.</param>
        /// <returns>Icon</returns>
        protected abstract Icon GetIconImpl(string resourceName, string packageName, string fileName);

        /// <summary>
        /// Gets a cursor abstracted to the Branding Domain.  This will create default cursor information if none was specified.
        /// </summary>
        /// <param name="packageName">The location of the package to be created.</param>
        /// <param name="fileName">The name of the package.</param>
        /// <returns>Cursor</returns>
        protected abstract Cursor GetCursorImpl(string packageName, string fileName);
        /// <summary>
        /// Gets a cursor abstracted to the Branding Domain.  This will create default cursor information if none was specified.
        /// </summary>
        /// <param name="packageName">The location of the package to be created.</param>
        /// <param name="fileName">The name of the package.</param>
        /// <param name="resourceName">The name of the resource being loaded.</param>
        /// <returns>Cursor</returns>
        protected abstract Cursor GetCursorImpl(string packageName, string fileName, string resourceName);

        /// <summary>
        /// Gets an List version of PictureBox(s) abstracted to the Branding Domain.  This will create default pictures if none was specified.
        /// </summary>
        /// <returns>List<PictureBox></returns>
        protected abstract System.Collections.Generic.List<PictureBox> GetPicturesImpl();

        /// <summary>
        /// Gets a string that represents the resource URI from which to load the resource.
        /// </summary>
        /// <returns>string</returns>
        protected abstract string GetResourceURIStringImpl();

        #endregion

        #region TryGet Methods
        /// <summary>
        /// Gets an Image abstracted to the Branding Domain.
        /// </summary>
        /// <param name="brandingResource">Image abstracted to the Branding Domain.</param>
        /// <param name="resourceName">Name of the image in the resource file.</param>
        /// <returns>true if retrieved</returns>
        static public bool TryGetImage(out Image brandingResource, string resourceName)
        {
            // Set before the guard so callers always see null on an empty or null name, which
            // never reaches the implementation.
            brandingResource = null;
            // Null or empty names return false without touching the services, so they cannot throw
            // from CheckServices.
            if ((null != resourceName) && !resourceName.Equals(string.Empty))
            {
                // Throws if no branding implementation was loaded, so an unloaded assembly
                // surfaces here rather than as a null reference.
                CheckServices(brandingDomainServices);
                brandingResource = (brandingDomainServices as Brandings).GetImageImpl(resourceName);
            }
            // Success is judged only by a non-null result; an implementation that returns null for
            // an unknown name yields false.
            return (null != brandingResource);
        }
        /// <summary>
        /// Gets an BitmapImage abstracted to the Branding Domain.
        /// </summary>
        /// <param name="brandingResource">BitmapImage abstracted to the Branding Domain.</param>
        /// <param name="resourceName">Name of the image in the resource file.</param>
        /// <returns>true if retrieved</returns>
        static public bool TryGetBitmapImage(out Media.Imaging.BitmapImage brandingResource, string resourceName)
        {
            // Cleared first so the out value is null whenever the name is rejected.
            brandingResource = null;
            // Same guard as TryGetImage: a null or empty name returns false and skips the service
            // check.
            if ((null != resourceName) && !resourceName.Equals(string.Empty))
            {
                CheckServices(brandingDomainServices);
                // The WPF image comes from its own Impl method, separate from the System.Drawing
                // image path.
                brandingResource = (brandingDomainServices as Brandings).GetBitmapImageImpl(resourceName);
            }
            return (null != brandingResource);
        }
        /// <summary>
        /// Gets a string abstracted to the Branding Domain.
        /// </summary>
        /// <param name="brandingResource">string abstracted to the Branding Domain.</param>
        /// <param name="resourceName">Name of the image in the resource file.</param>
        /// <returns>true if retrieved</returns>
        static public bool TryGetString(out string brandingResource, string resourceName)
        {
            // Cleared first so a rejected name leaves the out value null.
            brandingResource = null;
            // A null or empty name returns false without requiring a loaded implementation.
            if ((null != resourceName) && !resourceName.Equals(string.Empty))
            {
                CheckServices(brandingDomainServices);
                // An empty string returned by the implementation still counts as success here,
                // since only null is tested.
                brandingResource = (brandingDomainServices as Brandings).GetStringImpl(resourceName);
            }
            return (null != brandingResource);
        }
        /// <summary>
        /// Tries to gets an Icon abstracted to the Branding Domain.
        /// </summary>
        /// <param name="brandingResource">Icon abstracted to the Branding Domain.</param>
        /// <param name="resourceName">Name of the image in the resource file.</param>
        /// <returns>true if retrieved</returns>
        static public bool TryGetIcon(out Icon brandingResource, string resourceName)
        {
            // Stays null unless the image converts to an icon, so every failure path returns
            // false.
            brandingResource = null;
            // A null or empty name skips the service check and returns false.
            if ((null != resourceName) && !resourceName.Equals(string.Empty))
            {
                CheckServices(brandingDomainServices);
                // Only Bitmap results can be converted; any other Image subtype makes the cast
                // yield null and the method returns false.
                Bitmap tempImage = (brandingDomainServices as Brandings).GetImageImpl(resourceName) as Bitmap;
                if (null != tempImage)
                {
                    try
                    {
                        // GetHicon asks GDI+ for a native icon handle and can throw, for example
                        // on an unusable bitmap, hence the try block.
                        IntPtr HICON = tempImage.GetHicon();
                        Icon tempIcon = Icon.FromHandle(HICON);
                        if (null != tempIcon)
                        {
                            // FromHandle does not own the handle: the clone owns a copy of it, and
                            // the handle GetHicon made is destroyed.
                            brandingResource = (Icon)tempIcon.Clone();
                        }
                        DestroyIcon(HICON);
                    }
                    catch (Exception excep)
                    {
                        // The failure is logged and swallowed so the Try method reports false
                        // instead of throwing.
                        LogMessages.Exception(excep, "GetHicon");
                        // Reset in case the handle was obtained but the icon could not be built.
                        brandingResource = null;
                    }
                }
            }
            return (null != brandingResource);
        }
        #endregion

        #region Get Methods
        /// <summary>
        /// Gets an icon abstracted to the Branding Domain.  This will create default icon information if none was specified.
        /// </summary>
        /// <param name="packageName">The name of the package.</param>
        /// <param name="fileName">The name of the new file to be created.</param>
        /// <returns>Icon</returns>
        static public Icon GetIcon(string packageName, string fileName)
        {
            // Unlike the Try methods, the Get methods reject null arguments with an exception;
            // empty strings are passed through.
            if (null == packageName)
            {
                LogMessages.ReportNullArgumentAndThrowException("packageName");
            }
            if (null == fileName)
            {
                LogMessages.ReportNullArgumentAndThrowException("fileName");
            }
            // Checked after argument validation, so bad arguments are reported even when no
            // implementation is loaded.
            CheckServices(brandingDomainServices);
            return (brandingDomainServices as Brandings).GetIconImpl(packageName, fileName);
        }
        /// <summary>
        /// Gets an icon abstracted to the Branding Domain.  This will create default icon information if none was specified.
        /// </summary>
        /// <param name="packageName">The name of the package.</param>
        /// <param name="fileName">The name of the new file to be created.</param>
        /// <param name="resourceName">The name of the resource being loaded.</param>
        /// <returns>Icon</returns>
        static public Icon GetIcon(string packageName, string fileName, string resourceName)
        {
            // Each of the three arguments is checked separately so the log names the one that was
            // null.
            if (null == packageName)
            {
                LogMessages.ReportNullArgumentAndThrowException("packageName");
            }
            if (null == fileName)
            {
                LogMessages.ReportNullArgumentAndThrowException("fileName");
            }
            if (null == resourceName)
            {
                LogMessages.ReportNullArgumentAndThrowException("resourceName");
            }
            // The service check follows argument validation, as in the two-argument overload.
            CheckServices(brandingDomainServices);
            // The abstract overload takes resource, package, file, in that order.
            return (brandingDomainServices as Brandings).GetIconImpl(resourceName, packageName, fileName);
        }

        /// <summary>
        /// Gets a cursor abstracted to the Branding Domain.  This will create default cursor information if none was specified.
        /// </summary>
        /// <param name="packageName">The name of the package.</param>
        /// <param name="fileName">The name of the new file to be created.</param>
        /// <returns>Cursor</returns>
        static public Cursor GetCursor(string packageName, string fileName)
        {
            // Null package or file names are reported and thrown; empty strings reach the
            // implementation.
            if (null == packageName)
            {
                LogMessages.ReportNullArgumentAndThrowException("packageName");
            }
            if (null == fileName)
            {
                LogMessages.ReportNullArgumentAndThrowException("fileName");
            }
            // The implementation decides what default cursor to build when no resource is named.
            CheckServices(brandingDomainServices);
            return (brandingDomainServices as Brandings).GetCursorImpl(packageName, fileName);
        }


        /// <summary>
        /// Gets a cursor abstracted to the Branding Domain.  This will create default cursor information if none was specified.
        /// </summary>
        /// <param name="packageName">The name of the package.</param>
        /// <param name="fileName">The name of the new file to be created.</param>
        /// <param name="resourceName">The name of the resource being loaded.</param>
        /// <returns>Cursor</returns>
        static public Cursor GetCursor(string packageName, string fileName, string resourceName)
        {
            // All three arguments must be non-null before the implementation is reached.
            if (null == packageName)
            {
                LogMessages.ReportNullArgumentAndThrowException("packageName");
            }
            if (null == fileName)
            {
                LogMessages.ReportNullArgumentAndThrowException("fileName");
            }
            if (null == resourceName)
            {
                LogMessages.ReportNullArgumentAndThrowException("resourceName");
            }
            // Throws if the branding assembly failed to load.
            CheckServices(brandingDomainServices);
            // Argument order here matches the abstract overload, which takes the resource name
            // last.
            return (brandingDomainServices as Brandings).GetCursorImpl(packageName, fileName, resourceName);
        }
        /// <summary>
        /// Gets an List version of PictureBox(s) abstracted to the Branding Domain.  This will create default pictures if none was specified.
        /// </summary>
        /// <returns>List<PictureBox></returns>
        static public System.Collections.Generic.List<PictureBox> GetPictures()
        {
            // No arguments to validate; only a missing implementation can make this throw before
            // the implementation runs.
            CheckServices(brandingDomainServices);
            // The list returned by the implementation is handed back as is.
            return (brandingDomainServices as Brandings).GetPicturesImpl();
        }
        /// <summary>
        /// Gets a string that represents the resource URI from which to load the resource.
        /// </summary>
        /// <param name="brandingResource">string</param>
        /// <returns>bool</returns>
        static public bool TryGetResourceURIString(out string brandingResource)
        {
            // Starts as empty rather than null so the value is defined even before the
            // implementation is reached.
            brandingResource = string.Empty;
            // Unlike the other Try methods this one has no input guard, so a missing
            // implementation throws here.
            CheckServices(brandingDomainServices);
            // Whatever the implementation returns, null included, is passed back to the caller.
            brandingResource = (brandingDomainServices as Brandings).GetResourceURIStringImpl();
            // Both null and empty count as failure, unlike TryGetString, which accepts an empty
            // result.
            return !string.IsNullOrEmpty(brandingResource);
        }
        #endregion
    }
}
