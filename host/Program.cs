using System;

// Starts the scene, then runs one host command a line until standard input ends.
Scene scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null)
{
    scene.Run(line);
}
