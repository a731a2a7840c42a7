/*
 * A single in-memory key/value map that carries values across scene loads, for example the level
 * under LOADING_LEVEL_TAG. Get returns a default when a key is missing or holds another type.
 */
using System.Collections.Generic;

public class SceneTransaction {
	public const string LOADING_LEVEL_TAG = "level";
	
	
	private static SceneTransaction instance;
	
	Dictionary<string, object> data = new Dictionary<string, object>();
	
	private SceneTransaction () {}
	
	public static SceneTransaction Instance {
		get {
			if (instance == null) {
				instance = new SceneTransaction();
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Removes any old entry first, so putting the same key again replaces its value and does not
	/// throw.
	/// </summary>
	public void Put (string key, object value) {
		if (data.ContainsKey(key)) { data.Remove(key); }
		
		data.Add(key, value);
	}
	
	public int GetInt (string key, int def=-1) {
		return Get<int>(key, def);
	}
	
	public string GetString (string key, string def=null) {
		return Get<string>(key, def);
	}
	
	public float GetFloat (string key, float def=-1) {
		return Get<float>(key, def);
	}
	
	/// <summary>
	/// The type check must match exactly: after Put("level", 3), GetFloat("level") returns -1
	/// because a boxed int is not a float.
	/// </summary>
	public T Get<T> (string key, T def) {
		if (!data.ContainsKey(key)) {
			return def;
		}
		
		object obj = data[key];
		if (obj is T) {
			return (T)obj;
		}
		
		return def;
	}
	
	public void Clear () {
		data.Clear();
	}
	
	/// <summary>
	/// Returns false if the key was not present.
	/// </summary>
	public bool Remove (string key) {
		return data.Remove(key);
	}
}
