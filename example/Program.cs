using System;

/// <summary>
/// Starts the game in UIScene, prints its screen and runs commands from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        GameHost.Start(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
        GameHost.Print(null, Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            GameHost.Exec(line, Console.Out);
        }
    }
}
