// Stand-in for the product's install package (installer.exe), which is not part of this project.
// It records the arguments it was started with, one line a run, in installer-args.txt beside
// itself, and exits.
using System;
using System.IO;
using System.Linq;

namespace Installer
{
    static class Program
    {
        static int Main(string[] args)
        {
            string folder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            File.AppendAllText(Path.Combine(folder, "installer-args.txt"), string.Join(" ", args) + Environment.NewLine);
            return 0;
        }
    }
}
