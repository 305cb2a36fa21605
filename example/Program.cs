// The start: builds the Main scene as the engine would, then turns each line of standard input
// into the player's input and prints the screen after it. Option --clear-config sets the
// bootstrap's clearConfigDataOnStart.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

Player.Start(args.Contains("--clear-config"));
Console.Write(Player.Screen());

string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    StringBuilder output = new StringBuilder();
    bool goOn = Player.Do(line, output);
    Console.Write(output);

    if (!goOn)
        return;

    Console.Write(Player.Screen());
}

Engine.Quit();
