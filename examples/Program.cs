/*
 * Picks an example by its first argument and passes it the remaining arguments, returning 0 after
 * a run and 2 for an unknown or missing name.
 */
using System;
using System.Linq;

namespace Examples
{
    /// <summary>
    /// Runs the example named by the first argument with the arguments that follow it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Everything after the example name; with no arguments at all, Skip(1) simply yields
            // an empty array.
            string[] rest = args.Skip(1).ToArray();
            // An empty argument list reaches the default branch through the empty string.
            switch (args.Length > 0 ? args[0] : String.Empty)
            {
                case "ftrlib":
                    // rest[0] needs a second argument; without one, indexing the empty array
                    // throws IndexOutOfRangeException.
                    FtrLibExample.Run(rest[0]);
                    return 0;
                case "shadowcopy":
                    ShadowCopyExample.Run(rest[0]);
                    return 0;
                case "menu":
                    // menu takes any number of texts, so it gets the whole array, even an empty
                    // one.
                    MenuExample.Run(rest);
                    return 0;
                case "settings":
                    SettingsExample.Run(rest[0]);
                    return 0;
                default:
                    Console.Error.WriteLine("usage: Examples.exe ftrlib <profile-folder> | shadowcopy <file> | menu <text>... | settings <settings.xml>");
                    return 2;
            }
        }
    }
}
