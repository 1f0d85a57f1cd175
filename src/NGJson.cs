using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// The server's JSON lists: an array of records, each read by key as text.
/// </summary>
public class NGJson
{
	List<Dictionary<string, string>> records = new List<Dictionary<string, string>>();

	public NGJson(string text)
	{
		using(JsonDocument document = JsonDocument.Parse(text))
		{
			foreach(JsonElement item in document.RootElement.EnumerateArray())
			{
				Dictionary<string, string> record = new Dictionary<string, string>();
				foreach(JsonProperty p in item.EnumerateObject())
				{
					record[p.Name] = p.Value.ToString();
				}
				records.Add(record);
			}
		}
	}

	public int GetCount()
	{
		return records.Count;
	}

	public string GetData(int index, string key)
	{
		return records[index][key];
	}
}
