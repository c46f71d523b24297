using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Persistent singleton over the billing store: "0" removes ads, "1" and "2" are the coin packs of
/// storeCoinsBuyedTotal, "3" is a hint pack.
/// </summary>
public class GlobalStoreHelper : MonoBehaviour, IStoreListener
{
	public static GlobalStoreHelper instance;

	/// <summary>
	/// 1 once the store is initialised.
	/// </summary>
	public static int initStatus = 0;
	public static StoreController mController;
	public static AppleExtensions mAppleExtensions;

	/// <summary>
	/// Product id to its buy button, filled by BtnManager.Start.
	/// </summary>
	public static Dictionary<string, GameObject> buyBtns = new Dictionary<string, GameObject>();

	public static int hintBuyedTotal = 10;

	void Awake()
	{
		if (instance)
		{
			DestroyImmediate(this.gameObject);
			return;
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		};
	}

	void Start()
	{
		// Store ids are the platform's prefix and the product id, e.g. "f3.p.0".
		string tmpPrefix = GlobalHelper.PlatformIsApple() ? GlobalGameHelper.storeProductApplePrefix : GlobalGameHelper.storeProductGoolePrefix;
		StoreBuilder tmpBuilder = new StoreBuilder();
		for (int i = 0; i < 4; i++)
		{
			tmpBuilder.AddProduct(i.ToString(), tmpPrefix + i);
		}
		StoreStandIn.Initialize(this, tmpBuilder);
	}

	public void OnInitialized(StoreController mStoreController, AppleExtensions mExtensions)
	{
		mController = mStoreController;
		mAppleExtensions = mExtensions;
		initStatus = 1;
	}

	public void ProcessPurchase(Product mProduct)
	{
		string tmpId = mProduct.definition.id;
		GameObject tmpBtn = BuyBtnKillSequence(tmpId);
		if (tmpId == "0")
		{
			PlayerPrefs.SetInt("AdDisable", 1);
			GlobalHelper.AdHideBanner();
			if (tmpBtn)
			{
				StoreSceneCtroller.StoreBuyedImage(tmpBtn, true);
				tmpBtn.GetComponent<Button>().enabled = false;
			}
		}
		else if (tmpId == "1" || tmpId == "2")
		{
			int tmpCoins = GlobalGameHelper.storeCoinsBuyedTotal[int.Parse(tmpId) - 1];
			if (StoreSceneCtroller.instance)
			{
				StoreSceneCtroller.instance.AddCoin(tmpCoins);
			}
			else
			{
				GlobalHelper.AddCoins(tmpCoins);
			}
		}
		else if (tmpId == "3")
		{
			if (PlayerController.instance)
			{
				PlayerController.instance.AddHint(hintBuyedTotal);
			}
			else
			{
				PlayerPrefs.SetInt("HintTotal", PlayerPrefs.GetInt("HintTotal") + hintBuyedTotal);
			}
		}
		PlayerPrefs.Save();
	}

	public void OnPurchaseFailed(Product mProduct, string mReason)
	{
		BuyBtnKillSequence(mProduct.definition.id);
		GlobalHelper.PopMsgWithTitle("Sorry, the purchase did not go through (" + mReason + ").", "Purchase failed", null, 0);
	}

	public void OnTransactionsRestored(bool mSuccess)
	{
		if (StoreSceneCtroller.instance && StoreSceneCtroller.instance.restoreBtn)
		{
			StoreSceneCtroller.instance.restoreBtn.KillBtnSequence();
		}
		GlobalHelper.PopMsgWithTitle(mSuccess ? "Your purchases have been restored." : "Sorry, restore failed.", "Restore", null, 0);
	}

	// Stops the pulse of the product's button; returns the button, or null once it is gone.
	private GameObject BuyBtnKillSequence(string mId)
	{
		GameObject tmpBtn;
		if (buyBtns.TryGetValue(mId, out tmpBtn) && tmpBtn)
		{
			tmpBtn.GetComponent<BtnManager>().KillBtnSequence();
			return tmpBtn;
		}
		return null;
	}
}
