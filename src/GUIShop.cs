/*
 * Builds the shop screen of heart and oil packs, starts in-app purchasing, and turns a completed
 * purchase into a server request that grants the goods. Each buy button stores its product index
 * in productIndex and requests the purchase. When the success message arrives,
 * purchaseSucceededEvent reads that same field to grant hearts (indices 0–2) or oil (3–5). Server
 * calls run as RankManager coroutines, and their integer results come back to ResultBuyHeart or
 * ResultOilCount to refresh the counters.
 */
using UnityEngine;

public class GUIShop : MonoBehaviour {

	/// <summary>
	/// Base address of the server pages; BuyHeart, BuyOil and UseOil append a page name plus the
	/// device id and count as query parameters.
	/// </summary>
	private const string functionURL = "http://rp3d.example/ori/";

	public bool backToMain;
	
	private NGElement view;

	private NGNum numHeartCount;
	private NGNum numOilCount;	

	private bool initIAP = false;

	/// <summary>
	/// Oil amounts per oil product, read at productIndex minus 3: product 3 gives 30, 4 gives 70, 5
	/// gives 200.
	/// </summary>
	private int[] oilCounts = new int[] { 30, 70, 200 };
	private int[] heartCounts = new int[] { 30, 70, 200 };

	/// <summary>
	/// Shared between the click handlers and purchaseSucceededEvent, so a second click before the
	/// success message arrives changes what gets granted.
	/// </summary>
	private int productIndex;

	void Start() {
		view = new NGElement(NG.NGGUI.LAYOUT.LayoutCT, new Rect(0, 0, 1280, 800), "Shop/original-shop-back");

		NGElement heart1 = new NGElement (NG.NGGUI.LAYOUT.LayoutCT, new Rect (225, 253, 0, 0), "Shop/heart-30");
		view.Add (heart1);

		NGElement heart2 = new NGElement (NG.NGGUI.LAYOUT.LayoutCT, new Rect (225, 369, 0, 0), "Shop/heart-70");
		view.Add (heart2);

		NGElement heart5 = new NGElement (NG.NGGUI.LAYOUT.LayoutCT, new Rect (225, 485, 0, 0), "Shop/heart-200");
		view.Add (heart5);
      
		NGElement oil30 = new NGElement(NG.NGGUI.LAYOUT.LayoutCT, new Rect(-370, 253, 0, 0), "Shop/oil-30");
		NGElement oil70 = new NGElement(NG.NGGUI.LAYOUT.LayoutCT, new Rect(-370, 369, 0, 0), "Shop/oil-70");
		NGElement oil200 = new NGElement(NG.NGGUI.LAYOUT.LayoutCT, new Rect(-370, 485, 0, 0), "Shop/oil-200");
		view.Add(oil30);
		view.Add(oil70);
		view.Add(oil200);

		NGButton buyHeart1 = new NGButton(NG.NGGUI.LAYOUT.LayoutCT, new Rect(278, 0, 0, 0), "Shop/bttn-buy", ClickedBuyUSD1);
		NGButton buyHeart2 = new NGButton(NG.NGGUI.LAYOUT.LayoutCT, new Rect(278, 0, 0, 0), "Shop/bttn-buy", ClickedBuyUSD2);
		NGButton buyHeart5 = new NGButton(NG.NGGUI.LAYOUT.LayoutCT, new Rect(278, 0, 0, 0), "Shop/bttn-buy", ClickedBuyUSD5);
		heart1.Add (buyHeart1);
		heart2.Add (buyHeart2);
		heart5.Add (buyHeart5);

		NGButton buyOil30 = new NGButton(NG.NGGUI.LAYOUT.LayoutCT, new Rect(280, 0, 0, 0), "Shop/bttn-buy", ClickedOil);
		NGButton buyOil70 = new NGButton(NG.NGGUI.LAYOUT.LayoutCT, new Rect(280, 0, 0, 0), "Shop/bttn-buy", ClickedOil);
		NGButton buyOil200 = new NGButton(NG.NGGUI.LAYOUT.LayoutCT, new Rect(280, 0, 0, 0), "Shop/bttn-buy", ClickedOil);
		// The three oil buttons share ClickedOil and carry their product index as a string tag,
		// numbered after the heart products 0–2.
		buyOil30.tag = "3";
		buyOil70.tag = "4";
		buyOil200.tag = "5";
		oil30.Add(buyOil30);
		oil70.Add(buyOil70);
		oil200.Add(buyOil200);

		NGElement lifePanel = new NGElement (NG.NGGUI.LAYOUT.LayoutCT, new Rect (180, 98, 0, 0), "Shop/possessionheart-new");
		view.Add (lifePanel);
		
		numHeartCount = new NGNum(NG.NGGUI.LAYOUT.LayoutLT, new Rect(110, 12, 106, 53), "Game/original-play-heartNum-{0}");
		lifePanel.Add(numHeartCount);

		NGElement oilPanel = new NGElement (NG.NGGUI.LAYOUT.LayoutCT, new Rect (-436, 98, 0, 0), "Shop/possession-oil");
		view.Add (oilPanel);
		
		numOilCount = new NGNum(NG.NGGUI.LAYOUT.LayoutLT, new Rect(110, 12, 106, 53), "Game/original-play-heartNum-{0}");
		oilPanel.Add(numOilCount);
		// Starts from the saved oil count; PlayerPrefs.GetInt gives 0 when the key is absent, and
		// the heart label is set only through ChangeLife.
		ChangeOil(PlayerPrefs.GetInt("CashOilCount"));

		NGButton backBtn = new NGButton(NG.NGGUI.LAYOUT.LayoutLB, new Rect(150, 20, 91, 91), "Main/back", ClickedBack);
		view.Add(backBtn);
		
		OilManager oilManager = GetComponent<OilManager>();
		if (oilManager != null) {
			NGElement oilFrame = oilManager.GetFrame();
			view.Add(oilFrame);
		}

		// Initialises purchasing once per component; the flag also makes Show skip drawing until
		// Start has built the view.
		if (!initIAP) {
			print("IAPManager.Init()");
			IAPManager.Init();
			initIAP = true;
		}
	}

	public void Show() {
		if (initIAP) {
			view.Draw(false);
		}
	}

	public void ChangeOil(int count) {
		numOilCount.ChangeNumber(count);
	}
	
	public void ChangeLife(int life) {
		numHeartCount.ChangeNumber(life);
	}
	
	public void ClickedBack(NGElement element) {
		MainGUI mainGUI = GetComponent<MainGUI>();
		if(mainGUI != null) {
			mainGUI.BackMode();
		}		
	}

	public void ClickedOil(NGElement e) {
		// An empty tag carries no product index, so the click is logged and nothing is bought.
		if (e.tag.Length < 1) {
			Debug.LogError("ClickedOil : tag = null.");
			return;
		}
		
		productIndex = int.Parse(e.tag);
		// The index is consumed before the request and again in purchaseSucceededEvent after
		// success.
		ConsumeProduct(productIndex);
		IAPManager.RequestPurchase(productIndex);
	}

	public void ClickedBuyUSD1(NGElement element) {
		productIndex = 0;
		ConsumeProduct(productIndex);
		IAPManager.RequestPurchase(productIndex);
	}

	public void ClickedBuyUSD2(NGElement element) {
		productIndex = 1;
		ConsumeProduct(productIndex);
		IAPManager.RequestPurchase(productIndex);
	}

	public void ClickedBuyUSD5(NGElement element) {
		productIndex = 2;
		ConsumeProduct(productIndex);
		IAPManager.RequestPurchase(productIndex);
	}

	public void purchaseSucceededEvent() {
		if (productIndex < 3) {
			// A heart product asks the server for its index plus one: product 0 asks for 1,
			// product 2 for 3; the result goes to ResultBuyHeart.
			StartCoroutine(RankManager.Instance.BuyHeart(productIndex + 1, ResultBuyHeart));
			ConsumeProduct(productIndex);
		} else {
			// For example productIndex 4 reads oilCounts[1], so 70 oil is requested from the
			// server.
			int count = oilCounts[productIndex - 3];

			BuyOil(count, ResultOilCount);
			ConsumeProduct(productIndex);
		}
	}
	
	public void BuyHeart(int count, RankManager.delegateResultUseHeart function) {
		string url = functionURL + "BuyHeart.aspx?id=" + SystemInfo.deviceUniqueIdentifier + "&count=" + count;
		StartCoroutine(RankManager.Instance.SendURL(url, function));
	}
	
	public void BuyOil(int count, RankManager.delegateResultUseHeart function) {
		string url = functionURL + "BuyOil.aspx?id=" + SystemInfo.deviceUniqueIdentifier + "&count=" + count;
		StartCoroutine(RankManager.Instance.SendURL(url, function));
	}
	
	public void UseOil(int count = 1) {
		UseOil(count, ResultOilCount);
	}
	
	public void UseOil(int count, RankManager.delegateResultUseHeart function) {
		string url = functionURL + "UseOil.aspx?id=" + SystemInfo.deviceUniqueIdentifier + "&count=" + count;
		StartCoroutine(RankManager.Instance.SendURL(url, function));
	}
	
	public void ResultOilCount(int count) {
		OilManager oilManager = GetComponent<OilManager>();
		// A negative result is shown as zero, e.g. -1 sets both the oil manager and the label to
		// 0.
		if (0 <= count) {
			if (oilManager != null) {
				oilManager.ChangeOilCount(count);
			}
			ChangeOil(count);
		} else {
			if (oilManager != null) {
				oilManager.ChangeOilCount(0);
			}
			ChangeOil(0);
		}
	}

	public void ConsumeProduct(int index) {
		IAPManager.ConsumeProduct(index);
	}

	public void ResultBuyHeart(int countHeart) {
		// Only a positive heart count is applied; zero or negative results leave the life count
		// unchanged.
		if (0 < countHeart) {
			
			GameController controller = GetComponent<GameController>();
			controller.ChangeLifeCash(countHeart);
			
		}
	}

}
