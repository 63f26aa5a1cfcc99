using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

// Reads a data table's rows from Data/<TypeName>.json beside the program.
public static class DataTables
{
	public static T Load<T>() where T : ScriptableObject
	{
		string file = Path.Combine(AppContext.BaseDirectory, "Data", typeof(T).Name + ".json");
		if (!File.Exists(file)) return ScriptableObject.CreateInstance<T>();
		return JsonSerializer.Deserialize<T>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true });
	}
}
