// Starts the game as the device would and reads the player's commands, one a line (see README).
using System;

public static class Program
{
    public static void Main()
    {
        var host = new Host { RealTime = true };
        host.Start();
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            host.Run(line);
        }
    }
}
