using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankData
{
	public int rank;
	public string id;
	public int medals;
	public int totalLapTime;

	public RankData(int rank, string id, int medals, int totalLapTime)
	{
		this.rank = rank;
		this.id = id;
		this.medals = medals;
		this.totalLapTime = totalLapTime;
	}
}

public class StageRankData
{
	public int stage;
	public string id;
	public int lapTime;

	public StageRankData(int stage, string id, int lapTime)
	{
		this.stage = stage;
		this.id = id;
		this.lapTime = lapTime;
	}
}

/// <summary>
/// The game's server: accounts, records and rankings. Each call is a coroutine that a screen starts;
/// its answer goes to the screen's function. A failed request hands the ranking screen a null list
/// and a count's caller -1; a text's caller hears nothing and may try again.
/// </summary>
public class RankManager
{
	public const string baseURL = "http://rp3d.example/ori/";

	public delegate void delegateResultCreateID(string text);
	public delegate void delegateResultUseHeart(int count);
	public delegate void delegateResultRank(List<RankData> datas);
	public delegate void delegateResultStageRank(List<StageRankData> datas);

	static RankManager instance;
	int totalUser;

	static public RankManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new RankManager();
			}
			return instance;
		}
	}

	static WWW Get(string query)
	{
		Debug.Log("RankManager : " + query);
		return new WWW(baseURL + query);
	}

	static string Escape(string text)
	{
		return Uri.EscapeDataString(text);
	}

	IEnumerator SendText(string query, delegateResultCreateID function)
	{
		WWW www = Get(query);
		yield return www;
		if(www.error != null)
		{
			Debug.Log("RankManager : " + www.error);
			yield break;
		}
		function(www.text);
	}

	public IEnumerator Login(string id, string pw, delegateResultCreateID function)
	{
		return SendText("Login.aspx?id=" + Escape(id) + "&pw=" + pw, function);
	}

	public IEnumerator GetGuest(delegateResultCreateID function)
	{
		return SendText("Guest.aspx?device=" + Escape(SystemInfo.deviceUniqueIdentifier), function);
	}

	public IEnumerator CreateAccount(string id, string pw, delegateResultCreateID function)
	{
		return SendText("CreateAccount.aspx?id=" + Escape(id) + "&pw=" + pw, function);
	}

	public IEnumerator CreatePassword(string nick, string pw, delegateResultCreateID function)
	{
		return SendText("CreatePassword.aspx?id=" + Escape(nick) + "&pw=" + pw, function);
	}

	/// <summary>
	/// The player's records, then a last row of their totals.
	/// </summary>
	public IEnumerator GetTotalDataWithNick(string nick, delegateResultCreateID function)
	{
		return SendText("TotalData.aspx?nick=" + Escape(nick), function);
	}

	/// <summary>
	/// The total ranking around the player; the count of users is asked first.
	/// </summary>
	public IEnumerator GetRankWithNick(string nick, delegateResultRank function)
	{
		WWW www = Get("TotalUser.aspx");
		yield return www;
		if(www.error == null)
		{
			totalUser = int.Parse(www.text);
		}
		www = Get("RankWithNick.aspx?nick=" + Escape(nick));
		yield return www;
		function(www.error == null ? ToRankData(www.text) : null);
	}

	public IEnumerator GetTopRank(int page, delegateResultRank function)
	{
		WWW www = Get("TopRank.aspx?page=" + page);
		yield return www;
		function(www.error == null ? ToRankData(www.text) : null);
	}

	/// <summary>
	/// The best record of each stage of a theme, by the server's theme number.
	/// </summary>
	public IEnumerator GetStageRank(int theme, delegateResultStageRank function)
	{
		WWW www = Get("StageRank.aspx?theme=" + theme);
		yield return www;
		if(www.error != null)
		{
			function(null);
			yield break;
		}
		NGJson json = new NGJson(www.text);
		List<StageRankData> datas = new List<StageRankData>();
		for(int i = 0; i < json.GetCount(); i++)
		{
			datas.Add(new StageRankData(int.Parse(json.GetData(i, "stage")), json.GetData(i, "nick"), int.Parse(json.GetData(i, "lapTime"))));
		}
		function(datas);
	}

	/// <summary>
	/// The count of users that GetRankWithNick last heard.
	/// </summary>
	public int GetTotalUser()
	{
		return totalUser;
	}

	public IEnumerator BuyHeart(int count, delegateResultUseHeart function)
	{
		return SendURL(baseURL + "BuyHeart.aspx?id=" + Escape(SystemInfo.deviceUniqueIdentifier) + "&count=" + count, function);
	}

	public IEnumerator SendURL(string url, delegateResultUseHeart function)
	{
		Debug.Log("RankManager : " + url);
		WWW www = new WWW(url);
		yield return www;
		function(www.error == null ? int.Parse(www.text) : -1);
	}

	static List<RankData> ToRankData(string text)
	{
		NGJson json = new NGJson(text);
		List<RankData> datas = new List<RankData>();
		for(int i = 0; i < json.GetCount(); i++)
		{
			datas.Add(new RankData(int.Parse(json.GetData(i, "rank")), json.GetData(i, "nick"), int.Parse(json.GetData(i, "medals")), int.Parse(json.GetData(i, "lapTime"))));
		}
		return datas;
	}
}
