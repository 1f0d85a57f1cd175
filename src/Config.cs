using UnityEngine;

/// <summary>
/// Settings set on the object: values[i] is the value of keys[i].
/// </summary>
public class Config : MonoBehaviour {
	public string[] keys = new string[0];
	public string[] values = new string[0];

	public string GetValue(string key, string defaultValue)
	{
		int index = System.Array.IndexOf(keys, key);
		if(index < 0 || values.Length <= index)
		{
			return defaultValue;
		}
		return values[index];
	}
}
