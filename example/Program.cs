// Unity's part of a session: loads the placeholder scene, then reads one command a line from
// standard input and prints what the scene shows after each.
using System;

var root = PlaceholderScene.Load();
Console.WriteLine(PlaceholderScene.Describe(root));
string line;
while ((line = Console.ReadLine()) != null)
{
    PlaceholderScene.Act(root, line);
    Console.WriteLine(PlaceholderScene.Describe(root));
}
