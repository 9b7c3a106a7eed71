// The start: stands in for the Unity player. It reads one command a line (see README.md) and runs a frame after each.
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Player player = new Player();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            player.Command(line);
        PlayerPrefs.Save();
    }
}
