using System;
using System.IO;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.LOG.Foundation;
using Xunit;

namespace PRIRETIA.ACE.Tests
{
    /// <summary>
    /// Loading a type at run time, the data folders, and the null-argument checks of the declarations and of Services.
    /// </summary>
    public class ServicesTests
    {
        [Fact]
        public void LoadAssemblyCreatesTheTypeOrGivesItBack()
        {
            INamed loaded = Services.LoadAssembly("Foundation.Tests", ".dll", typeof(Named).FullName, true, new object[] { "loaded" }) as INamed;
            Assert.Equal("loaded", loaded.InstanceName);
            Assert.Same(typeof(Named), Services.LoadAssembly("Foundation.Tests", ".dll", typeof(Named).FullName, false));
            // A facade loads its implementation on first use.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LogMessages).TypeHandle);
            Assert.Equal("PRIRETIA.ACE.LOG.Foundation.Implementation.LogMessage", Services.thisLogMessageServices.GetType().FullName);
            Assert.Equal("Instance of the derived Services class does not exist!", Assert.Throws<Exception>(() => Services.CheckServices(null)).Message);
        }

        [Fact]
        public void LoadAssemblyGivesNullAndLogsAnErrorForWhatItCannotFind()
        {
            string log = Log.During(() =>
            {
                Assert.Null(Services.LoadAssembly("No.Such.Assembly", ".dll", "No.Such.Type", true));
                Assert.Null(Services.LoadAssembly("Foundation.Tests", ".dll", "No.Such.Type", false));
            });
            Assert.Contains("Error [" + System.Diagnostics.Process.GetCurrentProcess().Id + "] Could not find Type [No.Such.Type] from [No.Such.Assembly] in assembly [No.Such.Assembly]", log);
            Assert.Contains("Could not find Type [No.Such.Type] from [Foundation.Tests] in assembly [Foundation.Tests, Version=", log);
        }

        [Fact]
        public void DataFoldersLieBelowTheApplicationDataFoldersByFrameworkVersion()
        {
            string ace = Path.Combine("PRIRETIA", "ACE", Generations.NETVersion.ToString());
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ace), Services.LocalAppDataPath);
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ace), Services.RoamingAppDataPath);
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ace), Services.CommonAppDataPath);
        }

        [Fact]
        public void NullArgumentsAreRefusedByName()
        {
            Assert.Equal("description", Assert.Throws<ArgumentNullException>(() => new SettingAttribute("T", "N", SETTINGTYPES.Action, UNITS.Int, "", "L", "", "loc", null, true, PATHTYPES.Relative)).ParamName);
            Assert.Equal("title", Assert.Throws<ArgumentNullException>(() => new SettingAttribute(null, "EveryOne", "loc", "d")).ParamName);
            Assert.Equal("hotkeyLocation", Assert.Throws<ArgumentNullException>(() => new ComponentAttribute(false, null, 0, "TOP", "Test", false)).ParamName);
            Assert.Equal("fileName", Assert.Throws<ArgumentNullException>(() => Services.LoadAssembly("", ".dll")).ParamName);
            Assert.Equal("extension", Assert.Throws<ArgumentNullException>(() => Services.LoadAssembly("Foundation.Tests", null)).ParamName);
            Assert.Equal("className", Assert.Throws<ArgumentNullException>(() => Services.LoadAssembly("Foundation.Tests", ".dll", null, true)).ParamName);
            Assert.Equal("constructorList", Assert.Throws<ArgumentNullException>(() => Services.LoadAssembly("Foundation.Tests", ".dll", "T", true, null)).ParamName);
        }
    }
}
