// Stand-in for the PreviewLabs PlayerPrefs plug-in (a faster PlayerPrefs kept in a file):
// a typed key/value store in prefs.txt under Application.persistentDataPath, one "key type value" a line.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
	/// <summary>
	/// Only int, float and bool values are kept here, while the PreviewLabs class, like Unity's
	/// PlayerPrefs, also stores strings.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		// The store of the current persistentDataPath, read from its file when first used there.
		static Dictionary<string, object> Values {
			get {
				string path = Path.Combine (Application.persistentDataPath, "prefs.txt");
				if (values == null || path != loadedFrom) {
					values = new Dictionary<string, object> ();
					loadedFrom = path;
					if (File.Exists (path)) {
						foreach (string line in File.ReadAllLines (path)) {
							int valueAt = line.LastIndexOf (' ');
							int typeAt = valueAt > 0 ? line.LastIndexOf (' ', valueAt - 1) : -1;
							if (typeAt <= 0)
								continue;
							string key = line.Substring (0, typeAt);
							string type = line.Substring (typeAt + 1, valueAt - typeAt - 1);
							string value = line.Substring (valueAt + 1);
							if (type == "int")
								values [key] = int.Parse (value, CultureInfo.InvariantCulture);
							else if (type == "float")
								values [key] = float.Parse (value, CultureInfo.InvariantCulture);
							else if (type == "bool")
								values [key] = bool.Parse (value);
						}
					}
				}
				return values;
			}
		}

		static T Get<T> (string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt (string key) { return Get (key, 0); }
		public static int GetInt (string key, int defaultValue) { return Get (key, defaultValue); }
		public static float GetFloat (string key) { return Get (key, 0f); }
		public static bool GetBool (string key) { return Get (key, false); }
		public static bool GetBool (string key, bool defaultValue) { return Get (key, defaultValue); }

		public static void SetInt (string key, int value) { Values [key] = value; }
		public static void SetFloat (string key, float value) { Values [key] = value; }
		public static void SetBool (string key, bool value) { Values [key] = value; }

		// Writes every key to the file.
		public static void Flush ()
		{
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, object> pair in Values) {
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "bool";
				string value = pair.Value is float ? ((float)pair.Value).ToString ("R", CultureInfo.InvariantCulture) : System.Convert.ToString (pair.Value, CultureInfo.InvariantCulture);
				lines.Add (pair.Key + " " + type + " " + value);
			}
			Directory.CreateDirectory (Path.GetDirectoryName (loadedFrom));
			File.WriteAllLines (loadedFrom, lines);
		}
	}
}
