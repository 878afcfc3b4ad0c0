// Kraken Land on the console: boots the game, then one command a line on standard input (see Commands).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Game.Boot();
        Host.Log("> scene " + SceneManager.GetActiveScene().name);
        string line;
        while (!Commands.Quit && (line = Console.ReadLine()) != null)
        {
            string answer = Commands.Run(line);
            if (answer != null)
                Host.Log(answer);
        }
        if (!Commands.Quit)
            Application.Quit();
    }
}
