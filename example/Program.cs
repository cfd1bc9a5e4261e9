// Starts the game at its first scene, "loading", and reads commands from standard input, one a line.
using System;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Game.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                Console.Out.Flush();
                Commands.Run(line);
            }
        }
    }
}
