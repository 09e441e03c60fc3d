// The host: does Unity's player part for the game. It loads the first scene, runs the frames,
// turns typed lines into taps, text, the back key, pause and resume, waits, and prints the log
// and what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class GameHost
{
	static int logShown, javaShown;

	/// <summary>Registers the game's scenes and loads the first one.</summary>
	public static void Launch()
	{
		Player.Reset();
		logShown = javaShown = 0;
		GameScenes.Register();
		Player.Start(GameScenes.First);
		Player.Run(1f);
	}

	/// <summary>Carries out one typed line and returns what it printed.</summary>
	public static string Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1] : "";
		StringBuilder output = new StringBuilder();
		switch (words[0])
		{
			case "tap":
				tk2dUIItem item = Player.Objects.Where(g => g.activeInHierarchy && g.name == arg).Select(g => g.GetComponent<tk2dUIItem>()).LastOrDefault(i => i != null);
				if (item == null || !item.Tap()) output.AppendLine("nothing to tap: " + arg);
				Player.Run(1f);
				break;
			case "type":
				string[] field = arg.Split(new[] { ' ' }, 2);
				GameObject input = FindActive(field[0]);
				tk2dUITextInput text = input == null ? null : input.GetComponent<tk2dUITextInput>();
				if (text == null) output.AppendLine("no text field: " + field[0]);
				else text.Text = field.Length > 1 ? field[1] : "";
				break;
			case "back": Player.PressKey(KeyCode.Escape); Player.Run(1f); break;
			case "pause": Player.Pause(true); break;
			case "resume": Player.Pause(false); Player.Run(1f); break;
			case "wait": Player.Run(arg == "" ? 1f : float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
			case "quit": Player.Quit(); break;
			case "screen": break;
			default: output.AppendLine("commands: tap NAME, type NAME TEXT, back, pause, resume, wait SECONDS, screen, quit"); return output.ToString();
		}
		foreach (string l in Player.Log.Skip(logShown)) output.AppendLine("log: " + l);
		logShown = Player.Log.Count;
		foreach (string c in Player.JavaCalls.Skip(javaShown)) output.AppendLine("android: " + c);
		javaShown = Player.JavaCalls.Count;
		output.Append(Screen());
		return output.ToString();
	}

	/// <summary>The newest active object of that name.</summary>
	public static GameObject FindActive(string name)
	{
		return Player.Objects.LastOrDefault(g => g.activeInHierarchy && g.name == name);
	}

	/// <summary>The active texts and sprites, as the screen would show them.</summary>
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder("screen: " + Application.loadedLevelName + "\n");
		foreach (GameObject go in Player.Objects.Where(g => g.activeInHierarchy && OnScreen(g.transform.position)))
		{
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null && text.text != "") screen.AppendLine("  text " + go.name + ": " + text.text.Replace("\n", " "));
			tk2dSprite sprite = go.GetComponent<tk2dSprite>();
			if (sprite != null) screen.AppendLine("  sprite " + go.name + ": " + sprite.CurrentSprite.name + (go.transform.localScale.x == 1f ? "" : " at " + go.transform.localScale.x.ToString("0.00")));
		}
		return screen.ToString();
	}

	/// <summary>Hidden screens wait off to the side; the view spans 15 units each way.</summary>
	static bool OnScreen(Vector3 p)
	{
		return Mathf.Abs(p.x) < 15 && Mathf.Abs(p.y) < 15;
	}

	public static void Main(string[] args)
	{
		Launch();
		Console.Write(Execute("screen"));
		string line;
		while (!Player.HasQuit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "") continue;
			Console.Write(Execute(line));
		}
		if (!Player.HasQuit) Player.Quit();
	}
}
