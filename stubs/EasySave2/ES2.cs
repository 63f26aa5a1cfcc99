// Stand-in for the Easy Save 2 plug-in (ES2, ES2Writer, ES2Settings): values are kept by tag in
// files under Application.persistentDataPath ("file?tag=name" is one tagged entry of a file; a path
// with no tag is the whole file). Each entry keeps the type it was saved as, and loading it as
// another type throws, as a missing file or tag does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;

public class ES2Settings { }

public static class ES2
{
	internal static (string file, string tag) Split(string path)
	{
		int q = path.IndexOf("?tag=", StringComparison.Ordinal);
		string file = q < 0 ? path : path.Substring(0, q);
		string tag = q < 0 ? null : path.Substring(q + 5);
		if (!Path.IsPathRooted(file)) file = Path.Combine(Application.persistentDataPath, file);
		return (file, tag);
	}

	internal static string TypeName(Type t) => t.IsGenericType
		? t.Name.Substring(0, t.Name.IndexOf('`')) + "<" + string.Join(",", t.GetGenericArguments().Select(TypeName)) + ">"
		: t.Name;

	/// <summary>The entries of a file; a missing file is empty, a damaged one throws.</summary>
	internal static JsonObject Read(string file)
	{
		if (!File.Exists(file)) return new JsonObject();
		var node = JsonNode.Parse(File.ReadAllText(file, Encoding.UTF8)) as JsonObject;
		return node ?? throw new IOException("ES2: damaged file " + file);
	}

	internal static void Write(string file, JsonObject entries)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		string tmp = file + ".tmp";
		File.WriteAllText(tmp, entries.ToJsonString(), Encoding.UTF8);
		File.Move(tmp, file, true);
	}

	// Easy Save writes doubles as they are: Infinity and NaN too (BigDoubleGALBETIA.load expects them back).
	internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };

	internal static JsonObject Entry(Type t, object value) =>
		new JsonObject { ["type"] = TypeName(t), ["value"] = JsonSerializer.SerializeToNode(value, t, Options) };

	private static void Put(string path, Type t, object value)
	{
		var (file, tag) = Split(path);
		var entries = tag == null ? new JsonObject() : Read(file);
		entries[tag ?? ""] = Entry(t, value);
		Write(file, entries);
	}

	private static T Get<T>(string path)
	{
		var (file, tag) = Split(path);
		if (!File.Exists(file)) throw new FileNotFoundException("ES2: no file " + file);
		var entries = Read(file);
		var e = (tag == null ? entries.FirstOrDefault().Value : entries[tag]) as JsonObject;
		if (e == null) throw new KeyNotFoundException("ES2: no tag " + path);
		if ((string)e["type"] != TypeName(typeof(T)))
			throw new InvalidCastException("ES2: " + path + " holds " + (string)e["type"] + ", not " + TypeName(typeof(T)));
		return e["value"].Deserialize<T>(Options);
	}

	public static void Save<T>(T param, string path) => Put(path, typeof(T), param);
	public static void Save<T>(T[] param, string path) => Put(path, typeof(T[]), param);
	public static void Save<T>(List<T> param, string path) => Put(path, typeof(List<T>), param);
	public static void Save<TKey, TValue>(Dictionary<TKey, TValue> param, string path) => Put(path, typeof(Dictionary<TKey, TValue>), param);

	public static T Load<T>(string path) => Get<T>(path);
	public static T[] LoadArray<T>(string path) => Get<T[]>(path);
	public static List<T> LoadList<T>(string path) => Get<List<T>>(path);
	public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string path) => Get<Dictionary<TKey, TValue>>(path);

	public static bool Exists(string path)
	{
		var (file, tag) = Split(path);
		if (!File.Exists(file)) return false;
		return tag == null || Read(file).ContainsKey(tag);
	}

	public static void Delete(string path)
	{
		var (file, tag) = Split(path);
		if (tag == null) { File.Delete(file); return; }
		if (!File.Exists(file)) return;
		var entries = Read(file);
		if (entries.Remove(tag)) Write(file, entries);
	}

	public static string[] GetTags(string path) => Read(Split(path).file).Select(p => p.Key).ToArray();

	public static byte[] LoadRaw(string path) => File.ReadAllBytes(Split(path).file);

	public static void SaveRaw(byte[] bytes, string path)
	{
		string file = Split(path).file;
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, bytes);
	}
}

/// <summary>Writes several tags of one file at once: the tags written replace theirs, the others stay.</summary>
public class ES2Writer : IDisposable
{
	private readonly string file;
	private readonly List<(string tag, JsonObject entry)> pending = new List<(string, JsonObject)>();

	private ES2Writer(string path) { file = ES2.Split(path).file; }

	public static ES2Writer Create(string path) => new ES2Writer(path);

	public void Write<T>(T param, string tag) => pending.Add((tag, ES2.Entry(typeof(T), param)));
	public void Write<T>(T[] param, string tag) => pending.Add((tag, ES2.Entry(typeof(T[]), param)));
	public void Write<T>(List<T> param, string tag) => pending.Add((tag, ES2.Entry(typeof(List<T>), param)));
	public void Write<TKey, TValue>(Dictionary<TKey, TValue> param, string tag) => pending.Add((tag, ES2.Entry(typeof(Dictionary<TKey, TValue>), param)));

	public void Save()
	{
		var entries = ES2.Read(file);
		foreach (var (tag, entry) in pending) entries[tag] = entry;
		ES2.Write(file, entries);
		pending.Clear();
	}

	public void Dispose() { }
}
