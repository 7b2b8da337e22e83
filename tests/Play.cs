using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Drives a session the way a player does: the start's own scenes and commands (example/Host).
// A test process plays many sessions, so the game's static fields are put back as a fresh start has them.
public static class Play
{
	static readonly Dictionary<FieldInfo, object> start = Snapshot();
	public static string DataPath;

	static Dictionary<FieldInfo, object> Snapshot()
	{
		Dictionary<FieldInfo, object> values = new Dictionary<FieldInfo, object>();
		foreach (Type type in typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!field.IsLiteral && !field.IsInitOnly)
					values[field] = Copy(field.GetValue(null));
		return values;
	}

	static object Copy(object value)
	{
		if (value is Array)
			return ((Array)value).Clone();
		if (value is IList)
		{
			IList list = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in (IList)value)
				list.Add(item);
			return list;
		}
		return value;
	}

	/// <summary>A first launch: no saved prefs, then the menu scene.</summary>
	public static void NewGame()
	{
		DataPath = Path.Combine(Path.GetTempPath(), "tiger-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataPath);
		Restart();
	}

	/// <summary>The program started again on the same saved prefs.</summary>
	public static void Restart()
	{
		foreach (KeyValuePair<FieldInfo, object> field in start)
			field.Key.SetValue(null, Copy(field.Value));
		Host.Boot(DataPath);
	}

	/// <summary>Runs the commands; returns everything they printed.</summary>
	public static string Run(params string[] commands)
	{
		return string.Join("\n", commands.Select(Host.Run));
	}

	/// <summary>Exceptions the scripts threw (the engine logs them, as Unity does).</summary>
	public static string[] Exceptions()
	{
		return Engine.Logs.Where(l => l.Contains("Exception")).ToArray();
	}

	/// <summary>From the main menu into the gameplay scene with the saved tiger.</summary>
	public static void EnterGameplay()
	{
		Run("send btn_Play OnClick btn_Play", "wait 0.5", "send btn_Play BtnOnClick", "wait 1");
	}
}
