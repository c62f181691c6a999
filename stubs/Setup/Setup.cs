// Stand-in for the recording server's installer, which these machines lack: it installs nothing and
// only leaves a mark that it ran, a line in NAME.ran beside its own file.
using System;
using System.IO;
using System.Reflection;

namespace Setup
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Started by a path with backslashes, Mono reports this file's path with them.
            string self = Assembly.GetEntryAssembly().Location.Replace('\\', Path.DirectorySeparatorChar);
            File.AppendAllText(Path.ChangeExtension(self, ".ran"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + string.Join(" ", args) + Environment.NewLine);
        }
    }
}
