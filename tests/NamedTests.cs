using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace PRIRETIA.ACE.Tests
{
    /// <summary>
    /// Named objects, whose null-name check goes through the loaded LogMessage.
    /// </summary>
    public class NamedTests
    {
        [Fact]
        public void NullNameIsRefusedAndLogged()
        {
            string log = Log.During(() =>
            {
                Assert.Equal("InstanceName", Assert.Throws<ArgumentNullException>(() => new Named((string)null)).ParamName);
                Assert.Equal("InstanceName", Assert.Throws<ArgumentNullException>(() => new Greeter(null)).ParamName);
                Assert.Equal("old", Assert.Throws<ArgumentNullException>(() => new Named((Named)null)).ParamName);
            });
            Assert.Contains(" Error [" + System.Diagnostics.Process.GetCurrentProcess().Id + "] Null Parameters: InstanceName", log);
            Assert.Contains("Null Parameters: old", log);
        }

        [Fact]
        public void PersistentIDStartsAsTheNameAndACopyKeepsOneThatDiverged()
        {
            Assert.Equal("pump", new Greeter("pump").PersistentID);
            Named original = new Named("setupdevice1");
            Assert.Equal("setupdevice1", original.PersistentID);
            original.Persist("device-0042");
            original.Persist(null);

            Named copy = new Named(original);
            Assert.Equal("setupdevice1", copy.InstanceName);
            Assert.Equal("device-0042", copy.PersistentID);
        }

        [Fact]
        public void NamedObjectSurvivesBinarySerialization()
        {
            Named original = new Named("setupdevice1");
            original.Persist("device-0042");
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, original);
                stream.Position = 0;
                Named back = (Named)formatter.Deserialize(stream);
                Assert.Equal("setupdevice1", back.InstanceName);
                Assert.Equal("device-0042", back.PersistentID);
            }
        }
    }
}
