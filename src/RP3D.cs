using UnityEngine;

public class RP3D
{
	static public bool useOil = true;

	static public void LoadTextures(Texture[] textures, string format, int count)
	{
		for(int i = 0; i < count; i++)
		{
			textures[i] = (Texture2D)Resources.Load(string.Format(format, i), typeof(Texture2D));
		}
	}

	/// <summary>
	/// The chosen car, 1 to 3, kept in PlayerPrefs.
	/// </summary>
	static public int GetCarIndex()
	{
		return PlayerPrefs.GetInt("Car", 1);
	}

	static public void ChangeCar(int index)
	{
		PlayerPrefs.SetInt("Car", index);
	}
}
