using System;

// The host's part: reads commands, one a line, until standard input ends or the game quits.
var game = new Game();
string line;
while (!game.over && (line = Console.ReadLine()) != null)
{
    Console.Write(game.Run(line));
}
