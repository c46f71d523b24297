using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Paged list: pages sit one below the other under scrollPanel, which follows a vertical drag and
/// glides on for a moment after release.
/// </summary>
public class LuckyPanelMaker : MonoBehaviour
{
	public int itemTotal;
	public int itemNowId;
	public int areaItemTotal = 1;
	public float areaPanelHeight = 1400;
	[HideInInspector]
	public int areaTotal;
	public bool updateStatus = true;
	public GameObject mainPanel;
	public GameObject scrollPanel;
	public Color bgColor;
	[HideInInspector]
	public float mouseMoveSpeedNow = 0;
	/// <summary>
	/// Fills page n; the array holds its panels, [0] for buttons and [1] for lines.
	/// </summary>
	public Action<int, GameObject[]> DrawPanelsOneAt;

	private List<GameObject> pages = new List<GameObject>();
	private float lastFrameMousePositonY;
	private float mouseMoveDirection = 1;
	// UI units per second lost each second after release.
	private float mouseMoveSlowDown = 8000;

	/// <summary>
	/// Makes the pages, each with its origin at its centre, and shows the page of itemNowId.
	/// </summary>
	public void MakeMe()
	{
		areaTotal = Mathf.Max(1, (itemTotal + areaItemTotal - 1) / areaItemTotal);
		for (int i = 0; i < areaTotal; i++)
		{
			GameObject tmpPage = new GameObject("Page" + i, typeof(RectTransform));
			tmpPage.transform.SetParent(scrollPanel.transform, false);
			tmpPage.transform.localPosition = new Vector3(0, -i * areaPanelHeight);
			// Lines are made first so that the buttons lie over them.
			GameObject tmpLines = new GameObject("Lines", typeof(RectTransform));
			tmpLines.transform.SetParent(tmpPage.transform, false);
			GameObject tmpBtns = new GameObject("Btns", typeof(RectTransform));
			tmpBtns.transform.SetParent(tmpPage.transform, false);
			pages.Add(tmpPage);
			DrawPanelsOneAt(i, new GameObject[] { tmpBtns, tmpLines });
		}
		mouseMoveSpeedNow = 0;
		int tmpPageId = Mathf.Clamp(itemNowId / areaItemTotal, 0, areaTotal - 1);
		Vector3 tmpPos = scrollPanel.transform.localPosition;
		scrollPanel.transform.localPosition = new Vector3(tmpPos.x, tmpPageId * areaPanelHeight, tmpPos.z);
	}

	public void DrawPanelClear()
	{
		for (int i = 0; i < pages.Count; i++)
		{
			Destroy(pages[i]);
		}
		pages.Clear();
	}

	public void DrawPanleMove(float mMoveY)
	{
		Vector3 tmpPos = scrollPanel.transform.localPosition;
		tmpPos.y += mMoveY;
		scrollPanel.transform.localPosition = tmpPos;
	}

	void Update()
	{
		if (!updateStatus)
		{
			mouseMoveSpeedNow = 0;
			return;
		}
		// Mouse pixels times _uiScale give UI units.
		float tmpMouseY = Input.mousePosition.y * GlobalGameHelper._uiScale;
		if (Input.GetMouseButton(0))
		{
			if (!Input.GetMouseButtonDown(0))
			{
				float tmpMoveY = tmpMouseY - lastFrameMousePositonY;
				DrawPanleMove(tmpMoveY);
				mouseMoveSpeedNow = Mathf.Abs(tmpMoveY) / Time.deltaTime;
				mouseMoveDirection = tmpMoveY < 0 ? -1 : 1;
			}
			else
			{
				mouseMoveSpeedNow = 0;
			}
			lastFrameMousePositonY = tmpMouseY;
		}
		else if (mouseMoveSpeedNow > 0)
		{
			DrawPanleMove(mouseMoveDirection * mouseMoveSpeedNow * Time.deltaTime);
			mouseMoveSpeedNow = Mathf.Max(0, mouseMoveSpeedNow - mouseMoveSlowDown * Time.deltaTime);
		}

		// Holds the list between the first and the last page; the glide stops at either end.
		Vector3 tmpPos = scrollPanel.transform.localPosition;
		float tmpMaxY = (areaTotal - 1) * areaPanelHeight;
		if (tmpPos.y < 0 || tmpPos.y > tmpMaxY)
		{
			tmpPos.y = Mathf.Clamp(tmpPos.y, 0, tmpMaxY);
			scrollPanel.transform.localPosition = tmpPos;
			if (!Input.GetMouseButton(0))
			{
				mouseMoveSpeedNow = 0;
			}
		}
	}
}
