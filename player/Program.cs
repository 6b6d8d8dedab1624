/*
 * Sets every thread to the invariant culture and the console to UTF-8 without a byte-order mark,
 * reads option pairs from the command line, and hands the chosen folders, platform and language to
 * a Player that reads commands from standard input.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The console player: dotnet run --project player -- [--data DIR] [--server DIR]
/// [--platform Android] [--language English], then commands on standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // The invariant culture keeps numbers printed and parsed the same on any machine, so 0.5
        // never appears as 0,5.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = new UTF8Encoding(false);
        Console.InputEncoding = new UTF8Encoding(false);

        string data = "save", server = null;
        RuntimePlatform platform = RuntimePlatform.Android;
        SystemLanguage language = SystemLanguage.English;
        // Options come in flag-value pairs. A flag left without a value is ignored, a name
        // Enum.Parse does not know throws, and an unknown flag ends the program before the player
        // starts.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data": data = args[i + 1]; break;
                case "--server": server = args[i + 1]; break;
                case "--platform": platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1], true); break;
                case "--language": language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[i + 1], true); break;
                default: Console.Error.WriteLine("Unknown option " + args[i]); return;
            }
        }
        Console.Out.Flush();
        new Player(data, server, platform, language, Console.Out).Run(Console.In);
    }
}
