/*
 * Registers the scenes and loads MainMenu. It then runs each stdin line through Host.Execute and
 * prints non-empty replies until end of input, "quit" or application quit.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.RegisterScenes();
        Host.Execute("load MainMenu");
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string output = Host.Execute(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output);
            }
        }
    }
}
