/*
 * Tests the communication facade from four sides. Two tests host a domain on one side and join it
 * from another process or from another AppDomain, and check that a published object is found until
 * it is withdrawn. The other two check that CallMOM starts the manager with its arguments and that
 * TrimGC and TrimWS run. The hosting tests end with Communications.Destroy in finally, so the next
 * test starts with no channel registered.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.LOG.Foundation;
using Xunit;

namespace PRIRETIA.ACE.Tests
{
    /// <summary>
    /// The communication domain, the Manager of Managers, and trimming memory.
    /// </summary>
    public class CommunicationTests
    {
        [Fact]
        public void AnotherProcessReachesWhatThisOneHostsUntilItIsWithdrawn()
        {
            Communications.Initialize(true, "Demo");
            try
            {
                Assert.True(Communications.PublishObject(new Greeter("greeter of the tests"), "Greeter"));
                // The joining process prints the InstanceName it read through its proxy, so seeing
                // this text shows the object was reached across processes.
                Assert.Contains("Found greeter of the tests published as Greeter in Demo", JoinWithTheExample("Greeter"));
                Assert.True(Communications.UnPublishObject("Greeter"));
                // Once withdrawn, the joining process's first call on its proxy fails, so
                // ConnectToObject gives null and the example prints its "nothing" line.
                Assert.Contains("Found nothing published as Greeter in Demo", JoinWithTheExample("Greeter"));
            }
            finally
            {
                Communications.Destroy();
            }
        }

        /// <summary>
        /// Runs the example in another process, joining domain Demo to read what is published as name.
        /// </summary>
        private static string JoinWithTheExample(string name)
        {
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Example.exe"), "join Demo " + name)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process example = Process.Start(start))
            {
                // Reading all of the output before WaitForExit keeps the child from blocking on a
                // full output pipe.
                string output = example.StandardOutput.ReadToEnd();
                example.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void AnotherAppDomainReachesWhatOneHostsUntilItIsWithdrawn()
        {
            // The second domain gets the same base directory, so it loads the same test and
            // framework assemblies.
            AppDomain host = AppDomain.CreateDomain("Host", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            try
            {
                host.DoCallBack(HostGreeter);
                // This domain only joins (false) while the host domain serves, as two processes
                // would.
                Communications.Initialize(false, "DemoAppDomains");
                Assert.Equal("greeter", (Communications.ConnectToObject("Greeter") as INamed).InstanceName);
                Assert.Null(Communications.ConnectToObject("NeverPublished"));
                host.DoCallBack(WithdrawGreeter);
                Assert.Null(Communications.ConnectToObject("Greeter"));
            }
            finally
            {
                Communications.Destroy();
                // The host domain's channel is unregistered there before the domain is unloaded.
                host.DoCallBack(Communications.Destroy);
                AppDomain.Unload(host);
            }
        }

        private static void HostGreeter()
        {
            Communications.Initialize(true, "DemoAppDomains");
            Assert.True(Communications.PublishObject(new Greeter("greeter"), "Greeter"));
            // The name is already taken, so Marshal throws RemotingException, which
            // PublishObjectImpl turns into false.
            Assert.False(Communications.PublishObject(new Greeter("other"), "Greeter"));
        }

        private static void WithdrawGreeter()
        {
            Assert.True(Communications.UnPublishObject("Greeter"));
            // The first call removed the URI from published_, so the second finds nothing and
            // returns false.
            Assert.False(Communications.UnPublishObject("Greeter"));
        }

        [Fact]
        public void CallMOMStartsTheManagerWithItsArguments()
        {
            string record = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MOM.args");
            // Deleting any old record lets the wait below stop only on the new one.
            File.Delete(record);
            // "bench 2" holds a space; CallMOMImpl quotes each argument ("start" "bench 2"), so
            // the stub receives two arguments, not three.
            Communications.CallMOM(new[] { "start", "bench 2" });
            // The wait lasts at most 300 × 100 ms = 30 s. The stub moves the record into place
            // whole, so once it exists it is complete.
            for (int wait = 0; wait < 300 && !File.Exists(record); wait++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(new[] { "start", "bench 2" }, File.ReadAllLines(record));
        }

        [Fact]
        public void TrimGCCollectsEverythingAndTrimWSReachesTheSystem()
        {
            int fullCollections = GC.CollectionCount(GC.MaxGeneration);
            Communications.TrimGC();
            // TrimGCImpl calls GC.Collect twice, and each call collects the oldest generation, so
            // the count rises by at least 2.
            Assert.True(GC.CollectionCount(GC.MaxGeneration) >= fullCollections + 2);
            // Only that the call returns without throwing is checked.
            Communications.TrimWS();
        }
    }
}
