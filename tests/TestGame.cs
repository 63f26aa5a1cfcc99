using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine and the game keep static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine with its own save folder, for each test; or the whole game from the start.</summary>
public static class TestGame
{
	// The game's statics as they are before any scene: plain values, and which objects are made anew.
	private static readonly List<(FieldInfo field, object value, bool renew)> statics = Snapshot();

	private static List<(FieldInfo, object, bool)> Snapshot()
	{
		var list = new List<(FieldInfo, object, bool)>();
		var types = typeof(FirstLoad).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToList();
		types.AddRange(types.Where(t => t.BaseType is { IsGenericType: true } b && b.GetGenericTypeDefinition() == typeof(PoolObjMana<>)).Select(t => t.BaseType).ToList());
		foreach (var t in types)
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsLiteral || f.IsInitOnly) continue;
				object v = f.GetValue(null);
				bool renew = v != null && !(v is string) && !f.FieldType.IsValueType && !f.FieldType.IsArray && !(v is Delegate) && f.FieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null;
				if (v == null || renew || f.FieldType.IsValueType || v is string) list.Add((f, v, renew));
			}
		}
		return list;
	}

	/// <summary>An earlier game's own thread (ThreedSyori) keeps to its scene: pause it before that scene goes.</summary>
	private static void StopThread()
	{
		if (ThreedSyori.inst == null) return;
		ThreedSyori.inst.threadPause = true;
		System.Threading.Thread.Sleep(250);
	}

	/// <summary>Puts the game's statics back as a new process has them.</summary>
	public static void ResetStatics()
	{
		foreach (var (f, v, renew) in statics) f.SetValue(null, renew ? Activator.CreateInstance(f.FieldType, true) : v);
	}

	public static string Fresh()
	{
		StopThread();
		PlayerLoop.Reset();
		PlayerLoop.speed = 0f;
		string dir = Path.Combine(Path.GetTempPath(), "towergame-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		return dir;
	}

	/// <summary>The game as the start builds it, on its title screen; the saves of an earlier start stay when reusing its folder.
	/// Battles need real time (speed 1): the game's own thread finds who meets whom every 100 ms.</summary>
	public static void Start(string saveDir = null, float speed = 0f)
	{
		Application.persistentDataPath = saveDir ?? Fresh();
		StopThread();
		PlayerLoop.Reset();
		PlayerLoop.speed = speed;
		ResetStatics();
		Scene.Build();
		Program.Run("wait 2");
	}

	/// <summary>From the title screen into the game.</summary>
	public static void Play(string saveDir = null, float speed = 0f)
	{
		Start(saveDir, speed);
		Program.Run("tap");
		Program.Run("wait 1");
	}

	/// <summary>The server stand-in on a free loopback port (with its settings.txt, if given), with GAME_SERVER pointing the game at it until disposed.</summary>
	public sealed class Server : IDisposable
	{
		private readonly string old = Environment.GetEnvironmentVariable("GAME_SERVER");
		public readonly GameServer server;
		public readonly string folder = Path.Combine(Path.GetTempPath(), "towergame-tests", Guid.NewGuid().ToString("N") + "-server");

		public Server(string settings = null)
		{
			var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			l.Start();
			int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			server = new GameServer(folder);
			if (settings != null) { Directory.CreateDirectory(folder); File.WriteAllText(Path.Combine(folder, "settings.txt"), settings); }
			server.Start(port);
			Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		}

		public void Dispose()
		{
			server.Stop();
			Environment.SetEnvironmentVariable("GAME_SERVER", old);
		}
	}

	public static string Screen(string path) => Program.ScreenTexts().FirstOrDefault(t => t.path.EndsWith("/" + path)).text;

	/// <summary>A new active object carrying T (Awake and OnEnable run at once).</summary>
	public static T Make<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();
}
