using System;
using UnityEngine;

// plays the host's part: builds the scene, then runs one typed command a line
public static class Program
{
    public static void Main()
    {
        Scene.start();
        Console.WriteLine(Commands.status());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim() != "") Console.WriteLine(Commands.run(line));
        }
        Host.quit();
    }
}
