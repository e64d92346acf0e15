// The start: builds the game scene (or, with the argument Test, the test scene) and takes a
// player's touches as typed commands, one a line, until the end of the input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        var player = new Player(args.Length > 0 && args[0] == "Test");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            player.Run(line);
        }
    }
}
