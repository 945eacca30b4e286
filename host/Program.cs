// The start, doing Unity's part: adds the scenes "menu" (index 0) and "Demo1" (index 1), loads "menu"
// and reads typed commands, one a line, until the end of input or Application.Quit:
// tap X Y (GUI coordinates, top left 0 0), wait S (seconds of frames), look (what the last frame drew).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Add();
		Engine.Load("menu");
		Engine.Frame(null);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			var number = word.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
			if (word[0] == "tap") Engine.Frame(new Vector2(number[0], number[1]));
			else if (word[0] == "wait") for (int i = 0; i < Math.Round(number[0] * 30) && !Engine.quit; i++) Engine.Frame(null);
			else if (word[0] == "look") Look();
			else Console.WriteLine("commands: tap X Y, wait S, look");
		}
	}

	static void Look()
	{
		foreach (var d in Engine.drawn) Console.WriteLine(d);
		foreach (var g in Engine.objects.Where(g => g.Live && g.GetComponent<Animation>() != null))
		{
			var p = g.transform.position;
			Console.WriteLine(FormattableString.Invariant($"object {g.name} {p.x:0.0} {p.z:0.0} {g.GetComponent<Animation>().clip}"));
		}
	}
}
