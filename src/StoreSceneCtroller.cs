using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// StoreScene: product buttons, restore, and the cloud backup buttons.
/// </summary>
public class StoreSceneCtroller : MonoBehaviour
{
	public static StoreSceneCtroller instance;

	public Text coinText;
	public BtnManager restoreBtn;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		GlobalGameHelper.SetCamera();

		AddCoin(0);
	}

	/// <summary>
	/// Passing 0 only refreshes the coin label, when the scene has one.
	/// </summary>
	public void AddCoin(int mAddCoinTotal)
	{
		GlobalHelper.AddCoins(mAddCoinTotal);
		if (coinText)
		{
			coinText.text = string.Format("{0:D4}", GlobalHelper.GetCoins());
		}
	}

	/// <summary>
	/// Shows or hides the button's "Buyed" mark (a child image).
	/// </summary>
	public static void StoreBuyedImage(GameObject mBtn, bool mShow)
	{
		mBtn.transform.Find("Buyed").gameObject.SetActive(mShow);
	}
}
