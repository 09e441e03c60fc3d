using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>The server stand-in in its own process, on a port of its own.</summary>
public sealed class GameServerProcess : IDisposable
{
	readonly Process process;
	public readonly string Url;

	public GameServerProcess(int port)
	{
		Url = "http://127.0.0.1:" + port + "/";
		ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + " " + port) { RedirectStandardOutput = true, UseShellExecute = false };
		process = Process.Start(info);
		process.StandardOutput.ReadLine();
		System.Threading.Tasks.Task.Run(() => process.StandardOutput.ReadToEnd());
	}

	public void Dispose()
	{
		process.Kill();
		process.WaitForExit();
	}
}

/// <summary>Starts the game as a device does: the first scene, the login, the main menu.</summary>
public static class Game
{
	static GameServerProcess server;
	public static readonly int Port = 20000 + Environment.ProcessId % 20000;

	public static string ServerUrl
	{
		get
		{
			if (server == null)
			{
				server = new GameServerProcess(Port);
				AppDomain.CurrentDomain.ProcessExit += delegate { server.Dispose(); };
			}
			return server.Url;
		}
	}

	/// <summary>A new device with its own preferences; returns the screen once the main menu shows.</summary>
	public static string Start(string deviceId = null, string url = null)
	{
		ServerConstants.SERVER_URL = url ?? ServerUrl;
		Player.DeviceId = deviceId ?? "test-" + Guid.NewGuid().ToString("N");
		PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "prefs-" + Player.DeviceId + ".json");
		GameHost.Launch();
		WaitFor("MainMenu");
		return GameHost.Execute("wait 3");
	}

	/// <summary>A new player past both tutorials, so the menu's buttons do what they say.</summary>
	public static string StartPastTutorials()
	{
		Start();
		PreferenceManager.setGameTutorialShown();
		PreferenceManager.setStoreTutorialShown();
		return Restart();
	}

	/// <summary>Starts again on the same device, as after the app was closed.</summary>
	public static string Restart()
	{
		GameHost.Launch();
		WaitFor("MainMenu");
		return GameHost.Execute("wait 3");
	}

	public static bool WaitFor(string level, float seconds = 20f)
	{
		return Player.RunUntil(() => Application.loadedLevelName == level, seconds);
	}

	public static string Do(params string[] lines)
	{
		return string.Concat(lines.Select(GameHost.Execute));
	}

	public static GameObject Find(string name)
	{
		return GameHost.FindActive(name);
	}

	public static string TextOf(string name)
	{
		return Find(name).GetComponent<TextMesh>().text;
	}

	/// <summary>A new player's first fight, the tutorial, played through its three steps to the win.</summary>
	public static string PlayTutorialFight()
	{
		Do("tap PlayButton");
		WaitFor("SlotsGameplay");
		Do("wait 3", "tap IntroContinueButton", "tap SpinButton", "wait 3", "tap PunchButton", "wait 2", "tap SpinButton", "wait 3",
			"tap KickButton", "wait 2", "tap SpinButton", "wait 3", "tap ItemButton1", "wait 5", "tap TutorialCompleteButton", "wait 3");
		return GameHost.Screen();
	}

	/// <summary>Spins and attacks with whatever is lit until one fighter falls; returns the result screen.</summary>
	public static string FightUntilOver(float maxSeconds = 600f)
	{
		WaitFor("SlotsGameplay");
		double end = Time.time + maxSeconds;
		while (Find("ContinueButton") == null && Time.time < end)
		{
			Do("tap SpinButton", "wait 3");
			foreach (string button in new[] { "ItemButton1", "ItemButton2", "ItemButton3", "KickButton", "PunchButton" })
				if (Find(button) != null && Find(button).collider.enabled) Do("tap " + button, "wait 2");
		}
		return Do("wait 2");
	}
}
