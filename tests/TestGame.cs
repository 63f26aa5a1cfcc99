using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the game keep static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine with its own save folder, for each test.</summary>
public static class TestGame
{
	public static string Fresh()
	{
		PlayerLoop.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "towergame-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		return dir;
	}

	/// <summary>A new active object carrying T (Awake and OnEnable run at once).</summary>
	public static T Make<T>(string name = null) where T : Component => new GameObject(name ?? typeof(T).Name).AddComponent<T>();
}
