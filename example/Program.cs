using System;
using System.IO;
using System.Reflection;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.LOG.Foundation;

[assembly: Setting("Greeting volume", "volume", SETTINGTYPES.Usability, UNITS.Int, "1$$5", "Greeting", "9", @"\ConfigVariables.xml", "How loud the greeter greets", true, PATHTYPES.Relative)]

namespace PRIRETIA.ACE.Example
{
    /// <summary>
    /// What a program of the framework does at start: it connects to the log manager, reads the settings it
    /// declares, then hosts or joins a communication domain.
    ///   Example.exe DOMAIN NAME        hosts DOMAIN and publishes a named object as NAME until Enter is pressed
    ///   Example.exe join DOMAIN NAME   joins DOMAIN and prints the InstanceName of the object published as NAME
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The named object that the host publishes.
        /// </summary>
        private class Greeter : NamedMBRO
        {
            public Greeter(string instanceName) : base(instanceName) { }
        }

        public static int Main(string[] args)
        {
            bool join = args.Length == 3 && args[0] == "join";
            if (args.Length != (join ? 3 : 2))
            {
                Console.Error.WriteLine("usage: Example.exe DOMAIN NAME | Example.exe join DOMAIN NAME");
                return 2;
            }
            string domain = args[join ? 1 : 0], name = args[join ? 2 : 1];

            LogMessages.ConnectToLogManager();
            LogMessages.LogError("Example " + string.Join(" ", args) + " started");
            Console.WriteLine("Logged the start to " + Path.Combine(Services.LocalAppDataPath, "ACE.log"));

            SettingAttribute setting = typeof(Program).Assembly.GetCustomAttribute<SettingAttribute>();
            Console.WriteLine("Setting " + setting.Name + ": range " + setting.Range + ", default " + setting.Default);

            Communications.Initialize(!join, domain);
            if (join)
            {
                INamed found = Communications.ConnectToObject(name) as INamed;
                Console.WriteLine(null == found ? "Found nothing published as " + name + " in " + domain
                    : "Found " + found.InstanceName + " published as " + name + " in " + domain);
            }
            else
            {
                Communications.PublishObject(new Greeter("greeter of process " + Communications.ProcessID), name);
                Console.WriteLine("Hosting " + domain + " with " + name + " published; press Enter to stop");
                Console.ReadLine();
            }
            Communications.Destroy();
            LogMessages.DisconnectToLogManager();
            return 0;
        }
    }
}
