// The start: plays Unity's part for the game's scripts. Builds the scenes, runs 1/60 s frames and
// takes one command a line from standard input (see README.md).
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while (!Host.Ended && (line = Console.ReadLine()) != null)
            Host.Run(line);
        Host.Quit();
    }
}
