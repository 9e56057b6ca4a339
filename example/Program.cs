/*
 * Reads commands one line at a time until input ends or Application.Quit sets PlayerLoop.quit, and
 * hands each to PlayerLoop or Scene; a bad verb or a missing or unparsable number prints the usage
 * line and reading goes on.
 */
using System;
using System.Linq;
using UnityEngine;

// The start of the game: builds the scene, then runs the player loop on the commands typed on standard input.
Scene.Build();
string line;
while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
{
	// Dropping empty entries keeps repeated spaces from shifting the arguments; a blank line
	// yields no words, so the switch gets null and falls to default.
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try
	{
		switch (words.FirstOrDefault())
		{
			case "wait":
				PlayerLoop.Run(float.Parse(words[1]));
				break;
			case "mouse":
				PlayerLoop.mouse = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
				break;
			case "click":
				PlayerLoop.Click(new Vector2(float.Parse(words[1]), float.Parse(words[2])));
				break;
			case "touch":
				Scene.Touch();
				break;
			case "look":
				foreach (var o in PlayerLoop.objects)
					Console.WriteLine($"{o.name} at {o.transform.position}, rotation {o.transform.rotation}, enabled: {string.Join(" ", o.components.OfType<Behaviour>().Where(b => b.enabled).Select(b => b.GetType().Name))}");
				Console.WriteLine(Screen.showCursor ? "cursor shown" : "cursor hidden");
				foreach (var (texture, rect, alpha) in PlayerLoop.drawn)
					Console.WriteLine($"drawn {texture.name} at {rect}, alpha {alpha:0.###}");
				break;
			default:
				throw new FormatException();
		}
	}
	catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
	{
		Console.WriteLine("unknown command: " + line + " (wait SECONDS, mouse X Y, click X Y, touch, look)");
	}
}
