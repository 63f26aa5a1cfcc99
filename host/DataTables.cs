/*
 * Builds a ScriptableObject table from Data/<type name>.json in this assembly's folder. It creates
 * an empty instance and finds its param list by reflection. Each JSON row then becomes a new row
 * object whose fields are set by position, using the fields name list. T must expose a public
 * field named param that holds a generic list.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

// The game's data tables: Data/<table>.json beside this assembly, {"fields":[names of the Param fields],"param":[[one row's values],...]}.
public static class DataTables
{
	public static T Load<T>() where T : ScriptableObject
	{
		T table = ScriptableObject.CreateInstance<T>();
		IList list = (IList)typeof(T).GetField("param").GetValue(table);
		Type rowType = list.GetType().GetGenericArguments()[0];
		using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Data", typeof(T).Name + ".json")));
		FieldInfo[] fields = doc.RootElement.GetProperty("fields").EnumerateArray().Select(f => rowType.GetField(f.GetString())).ToArray();
		foreach (JsonElement values in doc.RootElement.GetProperty("param").EnumerateArray())
		{
			object row = Activator.CreateInstance(rowType);
			int i = 0;
			foreach (JsonElement v in values.EnumerateArray())
				fields[i].SetValue(row, v.Deserialize(fields[i++].FieldType));
			list.Add(row);
		}
		return table;
	}
}
