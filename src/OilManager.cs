/*
 * Keeps a stock of up to five free oil units that regains one unit every 180 seconds, plus a
 * separate stock of bought units, and shows both on a GUI bar. Start rebuilds the free count from
 * the PlayerPrefs timestamp of the last recharge start, builds the frame and loads both counts.
 * Update then counts down in real time and adds a unit each time the countdown reaches zero.
 * UseCount spends free units before bought ones, and each count change and recharge restart is
 * written back to PlayerPrefs.
 */
using UnityEngine;
using System;
using NG;

public class OilManager : MonoBehaviour {
	private const int ChargeTime	= 180;  		// 충전 시간(초)
	private const int MaxCount		= 5;				// 최대 보유량
	private NGElement frame;
	private NGToggleButton[] tgOils;
	private NGTime time;
	private NGNum numOilCount;

	private int count;
	private int cashCount;

	private DateTime lastStartTime;

	/// <summary>
	/// Seconds left before the next free unit, recomputed from realTime at the end of each Update.
	/// </summary>
	private int remainTime;
	
	/// <summary>
	/// False while the free stock is full; Update then does nothing until ChangeCount restarts the
	/// countdown.
	/// </summary>
	private bool countTime = true;

	private float realTime;

	public int GetTotalCount()
	{
		return count + cashCount;
	}

	public NGElement GetFrame()
	{
		if(frame == null)
		{
			MakeFrame();
		}

		return frame;
	}

	void MakeFrame()
	{
		// This guard lets both Start and GetFrame call the method, so the frame is built once
		// until OnDestroy clears it.
		if(frame != null) return;

		tgOils = new NGToggleButton[MaxCount];
		
		frame = new NGButton(NGGUI.LAYOUT.LayoutCT, new Rect(-50, 8, 0, 0), "Main/original-oilbar-oilbar", ClickedShop);
		
		for(int i=0; i<MaxCount; ++i)
		{
			// Icons sit 63 pixels apart starting at x 48, so the fifth icon is at 48 + 4 × 63 =
			// 300.
			tgOils[i] = new NGToggleButton(NGGUI.LAYOUT.LayoutLT, new Rect(48 + i * 63, 9, 0, 0), "Main/original-oilbar-oil", "Main/original-oilbar-greyoil");
			frame.Add(tgOils[i]);
		}
		
		NGElement timeBar = new NGElement(NGGUI.LAYOUT.LayoutLT, new Rect(390, 0, 0, 0), "Main/original-oilbar-timebar-M");
		frame.Add(timeBar);
		
		NGElement smallOil = new NGElement(NGGUI.LAYOUT.LayoutLT, new Rect(14, 16, 0, 0), "Main/original-oilbar-small oil");
		timeBar.Add(smallOil);
		
		NGElement plus = new NGElement(NGGUI.LAYOUT.LayoutLT, new Rect(48, 24, 0, 0), "Main/original-oilbar-Plus");
		timeBar.Add(plus);
		
		numOilCount = new NGNum(NGGUI.LAYOUT.LayoutLT, new Rect(76, 20, 0, 0), "Game/num{0}", 0, -6);
		timeBar.Add(numOilCount);
		
		NGButton shopButton = new NGButton(NGGUI.LAYOUT.LayoutRT, new Rect(-20, -8, 0, 0), "Main/original-oilbar-Plus button", ClickedShop);
		timeBar.Add(shopButton);
		time = new NGTime(NGGUI.LAYOUT.LayoutLT, new Rect(185, 20, 0, 0), "Game/num{0}", 48000, -6);
		timeBar.Add(time);		
	}

	void OnDestroy()
	{
		frame = null;
	}

	/// <summary>
	/// Spends a free unit, else a bought one; false when there is none.
	/// </summary>
	public bool UseCount()
	{
		Debug.Log ("UseCount : " + count);
		if(0 < count)
		{
			ChangeCount(count - 1);
			return true;
		}
		return UseOilCount();
	}
	
	bool UseOilCount()
	{
		if(cashCount < 1)
		{
			return false;
		}
		
		ChangeOilCount(cashCount - 1);
		
		return true;
	}
	
	public void ChangeOilCount(int count)
	{
		cashCount = count;
		// numOilCount is assigned only in MakeFrame, so the frame must be built before this is
		// called.
		numOilCount.ChangeNumber(count);
		PlayerPrefs.SetInt("CashOilCount", count);
	}

	public void ChangeTime(int second)
	{
		// Seconds are multiplied by 100 before they reach NGTime, the same scaling Update uses.
		time.ChangeTime(second * 100);
	}

	public void ClickedShop(NGElement e)
	{
		MainGUI gui = GameObject.Find("Main Camera").GetComponent<MainGUI>();
		
		if (gui != null)
			gui.SetMode(MainGUI.GUIMode.SHOP);
	}
	
	public void ChangeCount(int count)
	{
		// Negative values are ignored and larger ones are clamped, so ChangeCount(7) stores 5.
		if(count < 0) return;

		this.count = Math.Min(count, MaxCount); 
		
		for(int i=0; i<MaxCount; ++i)
		{
			if(i<this.count)
			{
				tgOils[i].On();
			}
			else
			{
				tgOils[i].Off();
			}
		}

		PlayerPrefs.SetInt("OilCount", this.count);

		// The countdown stopped when full runs again from now.
		if(!countTime && this.count < MaxCount)
		{
			countTime = true;
			remainTime = ChargeTime;
			realTime = Time.realtimeSinceStartup + ChargeTime;
			SaveLastStartTime(DateTime.Now);
		}
	}

	// Use this for initialization
	public void Start () {
		// 마지막 setting 값
		int year = PlayerPrefs.GetInt("LastYear");
		int month = PlayerPrefs.GetInt("LastMonth");
		int day = PlayerPrefs.GetInt("LastDay");
		int hour = PlayerPrefs.GetInt("LastHour");
		int minute = PlayerPrefs.GetInt("LastMinute");
		int second = PlayerPrefs.GetInt("LastSecond");

		// A zero year means no recharge time was ever saved, and the stock then starts full.
		if(year == 0)
		{
			lastStartTime = DateTime.Now;
		}
		else
		{
			lastStartTime = new DateTime(year, month, day, hour, minute, second);
		}

		TimeSpan interval = DateTime.Now - lastStartTime;
		// 마지막 설정 이후의 시간(초)
		int totalSec	= (int)interval.TotalSeconds;
	
		// This counts whole recharge periods elapsed. For example, 400 seconds away with 2 units
		// stored gives 400 / 180 = 2 new units, for a total of 4.
		int count		= totalSec / ChargeTime;

		this.count = Math.Min(PlayerPrefs.GetInt("OilCount") + count, MaxCount);

		if(year == 0)
		{
			this.count = MaxCount;
		}

		remainTime = ChargeTime;
		if(this.count < MaxCount)
		{
			// Continuing the example, 400 % 180 = 40 seconds of the current period are already
			// used, leaving 140.
			remainTime		= ChargeTime - (int)interval.TotalSeconds % ChargeTime;			
	
			// The saved start moves forward only by the credited periods, so the 40 partial
			// seconds still count on the next launch.
			lastStartTime = lastStartTime.AddSeconds(ChargeTime * count);
			
			SaveLastStartTime(lastStartTime);
			Debug.Log("lastStartTime.Minute" + lastStartTime.Minute);
			Debug.Log("lastStartTime.Second" + lastStartTime.Second);
		}

		realTime = remainTime + Time.realtimeSinceStartup;

		MakeFrame();		

		ChangeCount(this.count);
	
		// The bought count comes from storage and is shown on the frame built above.
		ChangeOilCount(PlayerPrefs.GetInt("CashOilCount"));
	}
	

	// Update is called once per frame
	void Update () {
		if(!countTime) return;
		// Work happens only when the whole-second remainder changes, so roughly once a second.
		if(remainTime == (int)(realTime - Time.realtimeSinceStartup)) {
			return;	
		}
		 	
		if(remainTime <= 0)
		{	
			ChangeCount(this.count + 1);
			remainTime = ChargeTime;

			realTime = Time.realtimeSinceStartup + ChargeTime; 	// 오일 추가될때 까지 180초
			SaveLastStartTime(DateTime.Now);
		}
		
		time.ChangeTime(remainTime * 100);
		
		// Counting stops once full; ChangeCount sets it going again when a unit is spent.
		if(this.count < MaxCount && 0 < remainTime)
		{
			countTime = true;
		}
		else
		{
			countTime = false;
		}

		remainTime = (int)(realTime - Time.realtimeSinceStartup);
	}
	
	void SaveLastStartTime(DateTime dateTime)
	{
		PlayerPrefs.SetInt("LastYear",		dateTime.Year);
		PlayerPrefs.SetInt("LastMonth",		dateTime.Month);
		PlayerPrefs.SetInt("LastDay",		dateTime.Day);
		PlayerPrefs.SetInt("LastHour",		dateTime.Hour);
		PlayerPrefs.SetInt("LastMinute",	dateTime.Minute);
		PlayerPrefs.SetInt("LastSecond",	dateTime.Second);
	}
}
