// Plain stand-ins of outside plug-ins the game calls, not the plug-ins themselves: the cross-promotion
// panel, the NGUI label and the ad banner. Each only records what it was asked to do.
using UnityEngine;

static public class CrossPlugin
{
	static public string appId;
	static public bool shown;

	static public void Prepare(string appId)
	{
		CrossPlugin.appId = appId;
	}

	static public void Show()
	{
		shown = true;
		Debug.Log("CrossPlugin.Show");
	}
}

public class UILabel : MonoBehaviour
{
	public string text;
}

static public class AdMob
{
	static public bool shown;

	static public void ShowBanner(bool show)
	{
		shown = show;
		Debug.Log("AdMob.ShowBanner " + show);
	}
}
