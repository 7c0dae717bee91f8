// Stand-in for EVSATOR_Meeting_5_Lite_Updater.exe, the outside updater that the helper's Updater
// starts from its own folder, which can't be had. It knows of no newer version: it prints the
// arguments it was given and ends with exit code 0 (2 would mean that an update exists).
// It downloads and installs nothing.
using System;

namespace V5LiteUpdater
{
    static class Program
    {
        static int Main(string[] args)
        {
            foreach (string arg in args)
            {
                Console.WriteLine(arg);
            }

            return 0;
        }
    }
}
