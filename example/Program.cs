using System;

// The start: builds the game's scenes and plays the commands read from standard input.
public static class Program
{
    public static void Main(string[] args)
    {
        GameHost host = new GameHost(args.Length > 0 ? args[0] : "save");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
                break;
            host.Execute(line);
        }
    }
}
