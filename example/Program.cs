using System;

public static class Program
{
    /// <summary>
    /// Starts the game and reads the player's commands, one a line, until the input ends. The
    /// first argument is the address of the ad configuration. Progress is kept in PlayerPrefs.txt
    /// in the working folder.
    /// </summary>
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "", "PlayerPrefs.txt");
        string line;
        while ((line = Console.ReadLine()) != null)
            Host.Execute(line);
    }
}
