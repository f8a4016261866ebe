// Starts the game: reads commands from standard input, one a line, until the input ends or the game
// quits. The commands are listed in README.md.
using System;

public static class Program {
    public static void Main() {
        GameHost host = new GameHost();
        Console.WriteLine("The scene is loaded. Commands: wait S, look PITCH YAW, gaze [NAME], click, enter NAME, exit NAME, key escape, show [NAME].");
        string line;
        while (!host.hasQuit && (line = Console.ReadLine()) != null) {
            string output = host.Run(line);
            if (output.Length > 0) {
                Console.WriteLine(output);
            }
        }
    }
}
