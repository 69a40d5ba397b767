// Stand-in for the Manager of Managers (MOM), the program that commands the other machines; it is not rebuilt.
// Communications.CallMOM starts it. It records the arguments it was started with, one a line, in MOM.args
// beside itself, where a test can read them.
using System;
using System.IO;

static class Program
{
    static void Main(string[] args)
    {
        string record = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MOM.args");
        // Written whole, then moved into place, so a reader never sees half the arguments.
        File.WriteAllLines(record + ".new", args);
        File.Delete(record);
        File.Move(record + ".new", record);
    }
}
