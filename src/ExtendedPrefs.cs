
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// PlayerPrefs for bools and arrays. An array is kept as one string, so a value set is read back
/// whole.
/// </summary>
public static class ExtendedPrefs {
	public static bool GetBool (string key) {
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	public static void SetBool (string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	/// <summary>
	/// A key never set gives defaultSize copies of defaultValue, so an empty array unless asked.
	/// </summary>
	public static bool[] GetBoolArray (string key, bool defaultValue, int defaultSize = 0) {
		string stored = PlayerPrefs.GetString(key, null);
		if (stored == null) {
			return Filled(defaultValue, defaultSize);
		}
		return System.Array.ConvertAll(stored.ToCharArray(), c => c == '1');
	}

	public static void SetBoolArray (string key, bool[] value) {
		PlayerPrefs.SetString(key, string.Concat(System.Array.ConvertAll(value, b => b ? "1" : "0")));
	}

	public static Color[] GetColorArray (string key, Color defaultValue, int defaultSize = 0) {
		string stored = PlayerPrefs.GetString(key, null);
		if (stored == null) {
			return Filled(defaultValue, defaultSize);
		}

		// Four numbers a colour, r g b a, each followed by ';'.
		string[] values = stored.Split(';');
		Color[] colors = new Color[values.Length / 4];
		for (int i = 0; i < colors.Length; i++) {
			colors[i] = new Color(Parse(values[4 * i]), Parse(values[4 * i + 1]), Parse(values[4 * i + 2]), Parse(values[4 * i + 3]));
		}
		return colors;
	}

	public static void SetColorArray (string key, Color[] value) {
		StringBuilder stored = new StringBuilder();
		foreach (Color c in value) {
			stored.AppendFormat(CultureInfo.InvariantCulture, "{0};{1};{2};{3};", c.r, c.g, c.b, c.a);
		}
		PlayerPrefs.SetString(key, stored.ToString());
	}

	private static float Parse (string value) {
		return float.Parse(value, CultureInfo.InvariantCulture);
	}

	private static T[] Filled<T> (T value, int size) {
		T[] array = new T[size];
		System.Array.Fill(array, value);
		return array;
	}
}
