/*
 * Fills a paged sticker gallery. Start hands GameDrawPanel to the LuckyPanelMaker as its per-page
 * draw callback, sets the item count and builds the panels. The callback then lays out a 3x3 grid
 * on the page's first panel, with one loaded prefab per row and a different animator controller
 * per column.
 */
using System;
using UnityEngine;

public class AppleStickerController : MonoBehaviour
{
	public RuntimeAnimatorController[] stickActions;

	public GameObject stickPrefab;

	public LuckyPanelMaker stickPanelMaker;

	private void Start()
	{
		this.stickPanelMaker.DrawPanelsOneAt = this.GameDrawPanel;
		this.stickPanelMaker.itemTotal = 93;
		this.stickPanelMaker.MakeMe();
	}

	private void GameDrawPanel(int mPageId, GameObject[] mPanles)
	{
		GameObject panel = mPanles[0];
		// Each page shows three resources, one per row, 333 units apart. For example, page 2 loads
		// indices 6, 7 and 8, formatted as two digits ("06").
		int startIndex = mPageId * 3;
		float[] columnX = new float[]
		{
			-300f,
			0f,
			300f
		};
		float rowY = this.stickPanelMaker.areaPanelHeight - 150f;
		for (int i = 0; i < 3; i++)
		{
			GameObject stickResource = Resources.Load<GameObject>("Stick/Hamsto" + string.Format("{0:D2}", startIndex + i));
			for (int j = 0; j < 3; j++)
			{
				GameObject stickItem = Instantiate(this.stickPrefab);
				stickItem.transform.SetParent(panel.transform, false);
				stickItem.transform.localPosition = new Vector3(columnX[j], rowY);
				GameObject stickObject = Instantiate(stickResource);
				stickObject.transform.SetParent(stickItem.transform, false);
				Animator animator = stickObject.GetComponent<Animator>();
				animator.runtimeAnimatorController = this.stickActions[j];
			}
			rowY -= 333f;
		}
	}

	private void Update()
	{
	}
}
