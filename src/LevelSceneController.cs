/*
 * Drives the level-select scene's two pages: a world grid built by `panelMaker[0]` and a level
 * grid built by `panelMaker[1]`. Start assigns each maker a draw callback and builds the world
 * page. `TogglePanelMaker` redraws the target page from `World`/`WorldMax` prefs and
 * `LevelDataRead`, then slides the two pages into place. `Update` turns a horizontal drag beyond
 * 400 UI units into a toggle, and the scene also shows the coin count and message pop-ups.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class LevelSceneController : MonoBehaviour
{
    public Color bgColor;
    public Image bgImage;
    public Text coinText;
    public Text levelText;
    public Color currentItemColor;
    /// <summary>
    /// Horizontal drag accumulated in screen pixels since the button went down.
    /// </summary>
    private float mouseMovedX = 0;
    /// <summary>
    /// 0 while the world page is showing, 1 for the level page; `Update` toggles to the other one.
    /// </summary>
    private int showObjectId;

    public GameObject worldPanelBtnPrefab;
    public GameObject worldBtnPointPrefab;
    public Color[] worldBtnColors;
    public GameObject levelPanelBtnPrefab;
    public LineRenderer linePrefab;
    public Image lineImagePrefab;

    public static int worldMax;

    public static int world = 0;
    /// <summary>
    /// Set by `DrawPanelMaker(1)`: `level` is the world's current level and `levelMax` the highest
    /// playable one.
    /// </summary>
    public static int level;
    public static int levelMax;
    public static int levelMaxPlayTimes;
    /// <summary>
    /// 0 on a first visit; it makes the world 1 button blink.
    /// </summary>
    private int levelHelpIsUsed;

    public static LevelSceneController instance;

    /// <summary>
    /// Counts pending slide completions; while it is above zero, toggles are ignored.
    /// </summary>
    private int togglePanelRunningStatus;

    public List<LuckyPanelMaker> panelMaker = new List<LuckyPanelMaker>();
    public List<GameObject> panelMakerUIMainPanel = new List<GameObject>();
    private float lastFrameMousePositonX = 100000f;

    public GameObject msgMainPanel;
    public List<GameObject> msgPanels = new List<GameObject>();

    /// <summary>
    /// Price is 100 per world, except world 1 costs 1, and it is capped at 1000. For example, world
    /// 3 costs 300 and world 12 costs 1000.
    /// </summary>
    public static int worldGetPrice(int mWorld){
        int mPrice = mWorld * 100;
        if (mWorld == 1){
            mPrice = 1;
        }
        if(mPrice > 1000){
            mPrice = 1000;
        }
        return mPrice;
    }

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
            // Read before Start stores 1 in prefs, so the field still holds 0 for the rest of this
            // first visit.
            levelHelpIsUsed = PlayerPrefs.GetInt("HelpLevelUsed", 0);
        };
    }

    // Use this for initialization
    void Start()
    {
        GlobalGameHelper.SetCamera();

        GlobalHelper.AdHideBannerTry();

        // Adding zero only refreshes the coin text.
        AddCoin(0);

        msgMainPanel.SetActive(false);

        // Both callbacks are assigned before `DrawPanelMaker(0)` asks the first maker to build.
        panelMaker[0].DrawPanelsOneAt = WorldDrawPanelAt;
        panelMaker[1].DrawPanelsOneAt = LevelDrawPanelAtList;

        DrawPanelMaker(0);

        // Written once, so later visits skip the world 1 blink.
        if (levelHelpIsUsed == 0)
        {
            PlayerPrefs.SetInt("HelpLevelUsed", 1);
        };
    }

    public void DrawPanelMaker(int mType)
    {
        showObjectId = mType;

        if (mType == 0)
        {
            panelMaker[0].DrawPanelClear();
            world = PlayerPrefs.GetInt("World");
            worldMax = PlayerPrefs.GetInt("WorldMax");
            // Worlds 0 through `worldMax` give `worldMax + 1` items, capped at `maxWorld`.
            // `WorldMax` 2 gives 3 items, and 7 gives 5.
            panelMaker[0].itemTotal = worldMax + 1;
            if (panelMaker[0].itemTotal > GlobalGameHelper.maxWorld)
            {
                panelMaker[0].itemTotal = GlobalGameHelper.maxWorld;
            };
            panelMaker[0].itemNowId = world;
            panelMaker[0].updateStatus = true;
            panelMaker[0].MakeMe();
        }
        else if (mType == 1)
        {
            panelMaker[1].DrawPanelClear();
            // The level is raised to at least 1, the max to at least the level and cut to
            // `maxLevel`. Stored {0, 0, n} becomes level 1, max 1.
            int[] mData = GlobalHelper.LevelDataRead(world);
            if(mData[0] < 1){
                mData[0] = 1;
            }
            if (mData[1] < mData[0])
            {
                mData[1] = mData[0];
            };
            if(mData[1] > GlobalGameHelper.maxLevel)
            {
                mData[1] = GlobalGameHelper.maxLevel;
            }
            level = mData[0];
            levelMax = mData[1];
            levelMaxPlayTimes = mData[2];

            // World 2, level 7 shows as "02-007".
            levelText.text = string.Format("{0:D2}-{1:D3}", world, level);

            panelMaker[1].itemTotal = mData[1] + 1;
            if (panelMaker[1].itemTotal > GlobalGameHelper.maxLevel)
            {
                panelMaker[1].itemTotal = GlobalGameHelper.maxLevel;
            };
            panelMaker[1].itemNowId = mData[0];
            panelMaker[1].updateStatus = true;
            panelMaker[1].MakeMe();
        }
    }

    /// <summary>
    /// Each finished slide lowers the count, stopping at 0. A toggle starts four slides but sets
    /// the count to 2, so input reopens after two completions and the clamp absorbs the rest.
    /// </summary>
    private void TogglePanelCompleted(){
        togglePanelRunningStatus --;
        if(togglePanelRunningStatus < 0){
            togglePanelRunningStatus = 0;
        }
    }

    public void  TogglePanelMaker(int mType){
        if(togglePanelRunningStatus > 0)
        {
            return;
        };
        // Blocks further toggles until the slides report completion.
        togglePanelRunningStatus = 2;

        if (mType == 0)
        {
            panelMaker[0].updateStatus = true;
            panelMaker[1].updateStatus = false;
            world = PlayerPrefs.GetInt("World");
            DrawPanelMaker(0);
        }
        else if (mType == 1)
        {
            world = PlayerPrefs.GetInt("World");
            DrawPanelMaker(1);
            panelMaker[0].updateStatus = false;
        }

        showObjectId = mType;

        // A zero duration makes the slides and the background fade finish without visible motion.
        float duration = 0;

        // The page being shown is handled first (i == 0) and the other page second.
        int[] mlist = new int[] { 0, 1 };
        if (mType == 1)
        {
            mlist[0] = 1;
            mlist[1] = 0;
        }
        for (int i = 0; i < 2; i++)
        {
            LuckyPanelMaker mPanelMaker = panelMaker[mlist[i]];

            mPanelMaker.mainPanel.transform.DOKill();

            GameObject mMainPanel = panelMakerUIMainPanel[mlist[i]];

            mMainPanel.transform.DOKill();

            Vector3 newPos = new Vector3(1536, 0, 0);

            // The incoming page is reset to x 1536 before moving 1024 left. The outgoing page just
            // moves 1024 left from wherever it is.
            if (i == 0)
            {
                mPanelMaker.mainPanel.GetComponent<RectTransform>().anchoredPosition = newPos;
                mPanelMaker.mainPanel.transform.DOLocalMoveX(-1024, duration).SetRelative(true)
                .OnComplete(TogglePanelCompleted);
                mMainPanel.GetComponent<RectTransform>().anchoredPosition = newPos;
                mMainPanel.transform.DOLocalMoveX(-1024, duration).SetRelative(true)
                .OnComplete(TogglePanelCompleted);
            }
            else
            {
                mPanelMaker.mainPanel.transform.DOLocalMoveX(-1024, duration).SetRelative(true)
                .OnComplete(TogglePanelCompleted);
                mMainPanel.transform.DOLocalMoveX(-1024, duration).SetRelative(true)
                .OnComplete(TogglePanelCompleted);
            }
        };

        // Kills any running colour tween before fading to the target maker's `bgColor`.
        this.bgImage.DOKill();
        bgImage.DOColor(panelMaker[mType].bgColor, duration);
    }

    /// <summary>
    /// The page index times `areaItemTotal` gives the first world id. Buttons sit in two columns at
    /// x ±180, with rows 350 apart starting 150 below the top. Slot 3, for example, lands at x 180,
    /// y = height / 2 − 500.
    /// </summary>
    public void WorldDrawPanelAt(int mPageId, GameObject[] mPanels){
        LuckyPanelMaker mPanelMaker = panelMaker[0];
        GameObject mPanel = mPanels[0];
        int mItemTotal = mPanelMaker.areaItemTotal;
        int mEachAreaStartIndex = (mPageId) * mItemTotal;
        for (int i = 0; i < mItemTotal; i++)
        {
            int mArrayId = i + mEachAreaStartIndex;
            // World ids run from 0 to maxWorld - 1.
            if (mArrayId >= GlobalGameHelper.maxWorld){
                break;
            };

            Vector3 mItemPos = new Vector3((i % 2 == 0) ? -180 : 180, 0);
            mItemPos.y = mPanelMaker.areaPanelHeight / 2 - 150 - Mathf.Floor(i / 2) * 350;

            GameObject mWorldBtn = Instantiate(worldPanelBtnPrefab, mItemPos, Quaternion.identity);
            mWorldBtn.transform.SetParent(mPanel.transform, false);

            BtnManager mBtnM = mWorldBtn.GetComponent<BtnManager>();

            // Colours cycle every six by slot on the page, not by world id.
            Color mColor = worldBtnColors[i % 6];

            Text mWorldIdText = mWorldBtn.transform.Find("Text").GetComponent<Text>();
            Text mWorldPriceText = mWorldBtn.transform.Find("Unlock").GetComponent<Text>();
            Image mWorldPassed = mWorldBtn.transform.Find("Unlocked").GetComponent<Image>();

            mWorldIdText.color = mColor;
            mWorldPassed.color = mColor;

            // World 0 shows the arcade image instead of a number.
            if (mArrayId == 0){
                mWorldIdText.text = "";
                mWorldPassed.transform.localScale = new Vector3(1f, 1f);
                mWorldPassed.sprite = Resources.Load<Sprite>("Images/Btn/Btn_Arcade");
            }else{
                mWorldIdText.text = string.Format("{0:D2}", mArrayId);
            };

            if (mArrayId == 1 && levelHelpIsUsed == 0)
            {
                // A loop count of -1 repeats the fade forever, so world 1 blinks for the whole
                // first visit.
                mWorldBtn.GetComponent<Image>().DOFade(0.2f, 0.5f).SetLoops(-1);
            };

            // Each button falls into one of three states. With `worldMax` 2, worlds 0–2 are
            // playable, world 3 shows its price of 300 under button id 49, and world 4 is locked
            // and disabled.
            if (mArrayId <= worldMax)
            {
                mBtnM.btnSubId = mArrayId;
                if (mArrayId == world)
                {
                    // Darkens the currently selected world.
                    mWorldBtn.GetComponent<Image>().color = new Color(0, 0, 0, 0.3f);
                };
                if(mArrayId == 0)
                {
                    // World 0 gets button id 51; other playable worlds keep the prefab's button
                    // id.
                    mBtnM.btnId = 51;
                }
                else
                {
                    mWorldPassed.transform.localScale = new Vector3(1f, 1f);
                };
            }
            else if (mArrayId == worldMax + 1)
            {
                mBtnM.btnId = 49;
                mBtnM.btnSubId = mArrayId;
                mWorldPriceText.transform.localScale = new Vector3(1f, 1f);
                mWorldPriceText.text = worldGetPrice(mArrayId).ToString();
            }
            else
            {
                mBtnM.btnId = 0;
                mBtnM.btnSelf.enabled = false;
                mWorldBtn.transform.Find("Locked").localScale = new Vector3(1f, 1f);
            }

        }
    }

    /// <summary>
    /// Lays out a page of level buttons in rows of 4, with 160-unit buttons and 20-unit gaps. Ids
    /// start at 1: with 20 items per page, page 1 holds levels 21–40.
    /// </summary>
    public void LevelDrawPanelAtList(int mPageId, GameObject[] mPanels)
    {
        LuckyPanelMaker mPanelMaker = panelMaker[1];
        GameObject mPanel = mPanels[0];

        float mHeight = mPanelMaker.areaPanelHeight;
        float mHeight2 = mHeight / 2;

        int mItemTotal = mPanelMaker.areaItemTotal;
        int mEachAreaStartIndex = (mPageId) * mItemTotal;



        int mRowPanelTotal = 4;
        float mItemMargin = 20;
        float mItemSize = 160;
        // The row spans 4 × 160 + 3 × 20 = 700, so column centres fall at −270, −90, 90 and 270.
        float posLeft = -(mItemSize * mRowPanelTotal + (mRowPanelTotal - 1) * mItemMargin) / 2 + mItemSize / 2;

        int mColumnPanelTotal = 5;
        float mLineMargin = 20;
        // The first row's centre sits half a button plus 50 below the top: height / 2 − 130.
        float posTop = mHeight2 - mItemSize / 2 - 50;

        for (int i = 0; i < mItemTotal; i++)
        {
            int mArrayId = i + mEachAreaStartIndex + 1;
            if (mArrayId > GlobalGameHelper.maxLevel){
                break;
            };
            
            int iW = i % mRowPanelTotal;
            int iH = Mathf.FloorToInt(i / mRowPanelTotal);
            float xPos = posLeft + (mItemSize + mItemMargin) * iW;
            float yPos = posTop - (mItemSize + mLineMargin) * iH;
            Vector3 mItemPos = new Vector3(xPos, yPos);

            
            GameObject mLevelBtn = Instantiate(levelPanelBtnPrefab, mItemPos, Quaternion.identity);
            mLevelBtn.transform.SetParent(mPanel.transform, false);

            BtnManager mBtnM = mLevelBtn.GetComponent<BtnManager>();

            // Levels past `levelMax` are disabled, with their number shrunk to zero scale and the
            // lock shown.
            if (mArrayId <= levelMax)
            {
                mBtnM.btnSubId = mArrayId;
                mLevelBtn.transform.Find("Text").GetComponent<Text>().text = mArrayId.ToString();

                if (mArrayId == level)
                {
                    mLevelBtn.GetComponent<Image>().color = currentItemColor;
                }
            }
            else
            {
                mBtnM.btnId = 0;
                mBtnM.btnSelf.enabled = false;
                mLevelBtn.transform.Find("Text").localScale = new Vector3(0f, 0f);
                mLevelBtn.transform.Find("Locked").localScale = new Vector3(1f, 1f);
            }

        }
    }

    /// <summary>
    /// Builds a path layout. A four-point polyline runs from y −100 up to −100 + height, with two
    /// middle points taken from XXHash codes of a name made of the world, the page and `luckyHash`.
    /// The same world and page therefore always give the same path. Buttons are then spaced evenly
    /// along its total length.
    /// </summary>
    public void LevelDrawPanelAt(int mPageId, GameObject[] mPanels)
    {
        LuckyPanelMaker mPanelMaker = panelMaker[1];
        GameObject mPanel = mPanels[0];

        float mHeight = mPanelMaker.areaPanelHeight;
        float mHeight2 = mHeight / 2;

        string mHashName = string.Format("LevelDrawPanelAt World {0}, Page {1}, Hash {2}", world, mPageId, GlobalGameHelper.luckyHash);
        Color mLevelLineColor = Color.white;
        // The parity of the hash picks whether the first middle point goes left (-1) or right (1).
        int mLineDirection = (int)(GlobalHelper.RandomXXHashGetCode(mHashName + " direction") % 2);
        if (mLineDirection == 0)
        {
            mLineDirection = -1;
        };
        int mPosTotal = 4;
        float mPosX = 0;
        float mPosY = -100;
        Vector2[] mPosList = new Vector2[mPosTotal];
        mPosList[0] = new Vector2(mPosX, mPosY);
        mPosList[mPosTotal - 1] = new Vector2(mPosX, mPosY + mHeight);
        int mWeight = 400;
        int mRange = 0;
        // The loop places the two middle points, flipping sides for the second so the path
        // zigzags. The first x offset is 0–399. If it is under 200, the second offset's floor
        // becomes 200 minus it: a first offset of 150 gives a second in 50–399. The y values fall
        // in 100–399 and 400–699. Each point's x and y come from the same hash code.
        for (int i = 0; i < mPosTotal - 2; i++)
        {
            if (i % 2 == 1)
            {
                mLineDirection *= -1;
            }
            string mInnerHashTitle = mHashName + "Pos " + i.ToString();
            int mRandX = (int)(GlobalHelper.RandomXXHashGetCode(mInnerHashTitle) % (mWeight - mRange) + mRange);
            int mRandY = (int)(GlobalHelper.RandomXXHashGetCode(mInnerHashTitle) % 300 + mPosY) + 200 + i * 300;
            if (i % 2 == 0)
            {
                if (mRandX < mWeight/2)
                {
                    mRange = mWeight/2 - mRandX;
                }
            }
            mPosList[i + 1] = new Vector2(mPosX + mRandX * mLineDirection, mRandY);
        }

        Color mColor = mLevelLineColor;
        float[] mLineLength = new float[mPosTotal - 1];
        float mLineLengthTotal = 0;
        float[] mLineAngle = new float[mPosTotal - 1];
        float[] mLineAngleSin = new float[mPosTotal - 1];
        float[] mLineAngleCos = new float[mPosTotal - 1];

        // Each segment is an Image stretched to its length, pivoted at its left middle, placed at
        // its start point and turned by its `atan2` angle. The sine and cosine are kept for
        // placing buttons.
        for (int i = 0; i < mPosTotal - 1; i++)
        {
            Image mLine = Instantiate(lineImagePrefab);
            mLine.transform.SetParent(mPanels[1].transform, false);
            RectTransform mRectTransform = mLine.GetComponent<RectTransform>();
            Vector3 mVector = mPosList[i + 1] - mPosList[i];

            mLineLength[i] = mVector.magnitude;
            mLineLengthTotal += mLineLength[i];
            Debug.Log("mRectTransform.sizeDelta " + mRectTransform.sizeDelta.ToString());
            mRectTransform.sizeDelta = new Vector2(mLineLength[i], mRectTransform.sizeDelta.y);
            mRectTransform.pivot = new Vector2(0, 0.5f);
            mRectTransform.localPosition = mPosList[i];
            mLineAngle[i] = Mathf.Atan2(mVector.y, mVector.x);
            mRectTransform.localRotation = Quaternion.Euler(0, 0, mLineAngle[i] * Mathf.Rad2Deg);

            mLineAngleSin[i] = Mathf.Sin(mLineAngle[i]);
            mLineAngleCos[i] = Mathf.Cos(mLineAngle[i]);

            mLine.color = mColor;
        }

        // The spacing is the total path length divided by the items per page. A path of 1500 with
        // 20 items spaces them 75 apart.
        float mItemDistance = mLineLengthTotal / mPanelMaker.areaItemTotal;
        int mPosCursor = 0;
        float mCursorY = 0;
        int mItemTotal = mPanelMaker.areaItemTotal;
        int mEachAreaStartIndex = (mPageId) * mItemTotal;
        // `mPosCursor` is the current segment and `mCursorY` the distance travelled along it.
        for (int i = 0; i < mItemTotal; i++)
        {
            int mArrayId = i + mEachAreaStartIndex + 1;
            float xPos = mCursorY * mLineAngleCos[mPosCursor] + mPosList[mPosCursor ].x;
            float yPos = mCursorY * mLineAngleSin[mPosCursor] + mPosList[mPosCursor ].y;
            // The last button of the last page is pinned to the path's end point.
            if(i == mItemTotal - 1 && mPageId == mPanelMaker.areaTotal - 1)
            {
                mPosCursor = mPosTotal - 2;
                xPos = mPosList[mPosTotal - 1].x;
                yPos = mPosList[mPosTotal - 1].y;
            }
            // Shifts down by half the height to match the button panel's centred coordinates.
            Vector3 mItemPos = new Vector3(xPos, yPos - mHeight2);

            GameObject mLevelBtn = Instantiate(levelPanelBtnPrefab, mItemPos, Quaternion.identity);
            mLevelBtn.transform.SetParent(mPanel.transform, false);
            RectTransform mRoctTransform = mLevelBtn.GetComponent<RectTransform>();
            mRoctTransform.anchoredPosition = mItemPos;
            // Turns each button 90 degrees off its segment's direction.
            mRoctTransform.localRotation = Quaternion.Euler(0, 0, mLineAngle[mPosCursor] * Mathf.Rad2Deg - 90);
            BtnManager mBtnM = mLevelBtn.GetComponent<BtnManager>();

            if (mArrayId <= levelMax)
            {
                mBtnM.btnSubId = mArrayId;
                mLevelBtn.transform.Find("Text").GetComponent<Text>().text = mArrayId.ToString();

                if (mArrayId == level)
                {
                    mLevelBtn.GetComponent<Image>().color = currentItemColor;
                }
            }
            else
            {
                mBtnM.btnId = 0;
                mBtnM.btnSelf.enabled = false;
                mLevelBtn.transform.Find("Text").localScale = new Vector3(0f, 0f);
                mLevelBtn.transform.Find("Locked").localScale = new Vector3(1f, 1f);
            }

            // When a step passes the segment end, the leftover distance carries into the next
            // segment, and the while loop skips any segment shorter than the leftover. With a
            // segment of length 100, the cursor at 60 and a step of 75, the cursor moves to 35 on
            // the next segment.
            if (mCursorY + mItemDistance > mLineLength[mPosCursor])
            {
                mCursorY = mCursorY + mItemDistance - mLineLength[mPosCursor];
                mPosCursor++;
                if (mPosCursor > mPosTotal - 1)
                {
                    mPosCursor = mPosTotal - 1;
                }
                else
                {
                    while (mPosCursor < mPosTotal - 1 && mCursorY > mLineLength[mPosCursor])
                    {
                        mCursorY -= mLineLength[mPosCursor];
                        mPosCursor++;
                        if (mPosCursor >= mPosTotal - 1)
                        {
                            break;
                        }
                    };
                }
            }
            else
            {
                mCursorY = mCursorY + mItemDistance;
            }
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Horizontal movement is summed frame by frame and scaled to UI units. With `_uiScale`
        // 0.948, a 430-pixel drag becomes about 408 and toggles to the other page, after which the
        // sum resets.
        if (Input.GetMouseButton(0))
        {
            if (Input.GetMouseButtonDown(0))
            {
                lastFrameMousePositonX = Input.mousePosition.x;
                mouseMovedX = 0;
            }
            else
            {
                mouseMovedX += Input.mousePosition.x - lastFrameMousePositonX;
                if (Mathf.Abs(mouseMovedX * GlobalGameHelper._uiScale) > 400)
                {
                    int mPanelMakerId;
                    if (showObjectId == 0)
                    {
                        mPanelMakerId = 1;
                    }
                    else
                    {
                        mPanelMakerId = 0;
                    }
                    TogglePanelMaker(mPanelMakerId);

                    mouseMovedX = 0;
                }

                lastFrameMousePositonX = Input.mousePosition.x;
            };
        }
    }

    /// <summary>
    /// Adds the coins, then shows the total as four digits: 75 shows as "0075".
    /// </summary>
    public void AddCoin(int mAddCoinTotal){
        GlobalHelper.AddCoins(mAddCoinTotal);
        coinText.text = string.Format("{0:D4}", GlobalHelper.GetCoins()); 
    }

    /// <summary>
    /// Shows only panel `mType` and hides the rest. On panel 0, the video button is disabled and
    /// dimmed to alpha 0.25 unless a video ad is ready.
    /// </summary>
    public void ShowMsg(int mType){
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
                    Transform mBtnVideo = msgPanels[i].transform.Find("VideoBtn");
                    if(!GlobalHelper.AdVideoReady()){
                        mBtnVideo.GetComponent<Button>().enabled = false;
                        mBtnVideo.Find("Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.25f);
                    }else{
                        mBtnVideo.GetComponent<Button>().enabled = true;
                        mBtnVideo.Find("Image").GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                    }
                }
            }
            else
            {
                msgPanels[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides only the container; child panels keep their state until the next `ShowMsg`.
    /// </summary>
    public void HideMsg()
    {
        msgMainPanel.SetActive(false);
    }
}
