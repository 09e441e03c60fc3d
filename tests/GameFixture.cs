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
		return Player.Objects.LastOrDefault(g => g.activeInHierarchy && g.name == name);
	}

	public static string TextOf(string name)
	{
		return Find(name).GetComponent<TextMesh>().text;
	}
}
