// The start: loads the game's scene on the stand-in engine and reads the player's typed commands
// from standard input, one a line, until "quit" or the end of input.
using System;
using UnityEngine;

Engine.output = Console.WriteLine;
Console.WriteLine(Host.Usage);
Scene.Load();
string line;
while (!Engine.hasQuit && (line = Console.ReadLine()) != null)
{
    Host.Execute(line);
}
Engine.Quit();
