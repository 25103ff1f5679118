// The start: plays Unity's part for the game's scripts. It builds the Splash scene, then reads the
// player's commands (see README.md) from standard input until input ends or the game quits.
using System;
using UnityEngine;

Host.Start();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    Host.Run(line);
}
