/*
 * Builds the stick shop. Start refreshes the coin label, hides the message overlay, reads the
 * unlocked list and the chosen stick from PlayerPrefs, then hands StickDrawPanelAt to
 * stickPanelMaker, whose MakeMe calls it for every page it creates. Each button's BtnManager
 * carries an id and a price, and ShowMsg and HideMsg toggle the message overlay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stick shop: the random-stick button, then one button for each stick, paged by stickPanelMaker.
/// </summary>
public class StickSceneController : MonoBehaviour
{
	public static StickSceneController instance;

	public LuckyPanelMaker stickPanelMaker;
	public GameObject stickBtnPrefab;
	public Sprite stickStartSprite;
	public Sprite stickUnlockedSprite;
	public Sprite stickLockedSprite;
	public Text coinText;

	/// <summary>
	/// Comma-wrapped unlocked ids, e.g. ",0,3,".
	/// </summary>
	[HideInInspector]
	public string stickUnlocked;

	public GameObject msgMainPanel;
	public List<GameObject> msgPanels = new List<GameObject>();

	// Sticks "Stick/Hamsto00" to "Stick/Hamsto92".
	private int stickTotal = 93;

	void Awake()
	{
		// A later copy destroys its own object, so instance keeps the first one.
		if (instance)
		{
			DestroyImmediate(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		};
	}

	void Start()
	{
		GlobalGameHelper.SetCamera();

		AddCoin(0);

		msgMainPanel.SetActive(false);

		// On a first run the default ",0," leaves stick 0 unlocked.
		stickUnlocked = PlayerPrefs.GetString("StickUnlocked", ",0,");

		// Item 0 is the random stick, item n the stick n - 1; StickId -1 is the random one.
		stickPanelMaker.DrawPanelsOneAt = StickDrawPanelAt;
		stickPanelMaker.itemTotal = stickTotal + 1;
		// A stored StickId of -1 (the random stick) becomes item 0; with 12 items per page,
		// StickId 30 becomes item 31, which opens on page 2.
		stickPanelMaker.itemNowId = PlayerPrefs.GetInt("StickId", 0) + 1;
		// The handler and totals must be set before this call, since MakeMe draws every page at
		// once.
		stickPanelMaker.MakeMe();
	}

	/// <summary>
	/// Draws one page of stick buttons in three columns, 333 units apart per row.
	/// </summary>
	public void StickDrawPanelAt(int mPageId, GameObject[] mPanels)
	{
		GameObject tmpPanel = mPanels[0];
		int tmpItemTotal = stickPanelMaker.areaItemTotal;
		for (int i = 0; i < tmpItemTotal; i++)
		{
			// With 12 per page, page 0 slot 0 gives -1 (the random stick), and page 1 slot 0 gives
			// stick 11.
			int tmpStickId = mPageId * tmpItemTotal + i - 1;
			if (tmpStickId >= stickTotal)
			{
				break;
			};

			GameObject tmpBtn = Instantiate(stickBtnPrefab);
			tmpBtn.transform.SetParent(tmpPanel.transform, false);
			// Columns sit at x -300, 0 and 300; on a 1400-high page, slot 4 lands at (0, 217).
			tmpBtn.transform.localPosition = new Vector3((i % 3 - 1) * 300, stickPanelMaker.areaPanelHeight / 2 - 150 - Mathf.Floor(i / 3) * 333);

			BtnManager tmpBtnM = tmpBtn.GetComponent<BtnManager>();
			// The commas around the id keep ",1," from matching inside ",11,".
			bool tmpUnlocked = tmpStickId < 0 || stickUnlocked.IndexOf("," + tmpStickId + ",") > -1;
			tmpBtnM.btnId = tmpStickId < 0 ? 99 : 100 + tmpStickId;
			// 100 is the price BtnManager reads from btnSubId.
			tmpBtnM.btnSubId = tmpUnlocked ? 1 : 100;
			tmpBtn.transform.Find("StartBtn").GetComponent<Image>().sprite = tmpUnlocked ? stickUnlockedSprite : stickLockedSprite;

			if (tmpStickId >= 0)
			{
				// Stick 7 loads "Stick/Hamsto07".
				GameObject tmpStick = Instantiate(Resources.Load<GameObject>("Stick/Hamsto" + string.Format("{0:D2}", tmpStickId)));
				tmpStick.transform.SetParent(tmpBtn.transform, false);
			};
		}
	}

	public void AddCoin(int mAddCoinTotal)
	{
		GlobalHelper.AddCoins(mAddCoinTotal);
		coinText.text = string.Format("{0:D4}", GlobalHelper.GetCoins());
	}

	/// <summary>
	/// Only the panel at index mType is shown; panel 0 also dims its video button to quarter alpha
	/// and disables it while no ad video is ready.
	/// </summary>
	public void ShowMsg(int mType)
	{
		msgMainPanel.SetActive(true);
		msgMainPanel.transform.localScale = new Vector3(1f, 1f, 1f);
		for (int i = 0; i < msgPanels.Count; i++)
		{
			if (i == mType)
			{
				msgPanels[i].SetActive(true);
				msgPanels[i].transform.localScale = new Vector3(1f, 1f, 1f);
				if (i == 0)
				{
					Transform tmpBtnVideo = msgPanels[i].transform.Find("VideoBtn");
					bool tmpReady = GlobalHelper.AdVideoReady();
					tmpBtnVideo.GetComponent<Button>().enabled = tmpReady;
					tmpBtnVideo.Find("Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, tmpReady ? 1f : 0.25f);
				}
			}
			else
			{
				msgPanels[i].SetActive(false);
			}
		}
	}

	public void HideMsg()
	{
		msgMainPanel.SetActive(false);
	}
}
