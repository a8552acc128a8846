// The host's part: builds the scene, then reads one command a line until the end of input.
using System;

Scene.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    Commands.Run(line);
}
