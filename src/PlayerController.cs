/*
 * Runs one round of a stacking game. A stick drops in, slides sideways, and falls on a tap toward
 * a ground platform that swings back and forth along z. Start reads the world and level record and
 * the unlocked sticks. GameStart builds the platform, stones and first stick, and Update drives
 * each stick through states kept in BlockManager.itemType (2 entering, 3 sliding, 4 falling, 0
 * landed). GameOver records wins, animates a missed stick and asks MainController for the continue
 * or result page. MainController.instance.gameIsRunning gates the flow: starts are refused at 1 or
 * more, Update moves things only while it is positive, and 2 means paused until a tap.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing.Security;

using DG.Tweening;

public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Keeps a single instance: a later copy destroys its own GameObject at once, so the first
	/// stays in instance.
	/// </summary>
	void Awake()
	{
		if (instance) {
			DestroyImmediate(gameObject);
			return;
		}
		instance = this;
	}

	// Use this for initialization
	void Start()
	{
		bgPanel0.GetComponent<Image> ().color = GlobalGameHelper.instance.colors [GlobalGameHelper.colorId];

		// The store panel's scale is reset before it is hidden, so it shows at full size when
		// activated later.
		hintStorePanel.transform.localScale = new Vector3(1, 1, 1);
		hintStorePanel.gameObject.SetActive (false);

		// This must run before the save path is built, because it sets world, which the file name
		// uses.
		GameGetLevelData ();
		gameSaveDataPath = Application.persistentDataPath + "/LevelWorld_" + world.ToString() + ".txt";

		// Ids are stored with a leading and trailing comma, so ",0," splits into "", "0", "". Real
		// ids therefore sit at indices 1 to Length-2, and Length is the id count plus two.
		stickUnlocked = PlayerPrefs.GetString("StickUnlocked", ",0,");
		stickIdArray = stickUnlocked.Split(',');

		ScoreManager.ScoreUpdated = GameScoreUpdated;
	}

	/// <summary>
	/// Sets the number of continues from the score, with gameContinueTotalRate and
	/// gameContinueTotalMax as GameStart set them. Example: rate 4.7 and max 3 at score 15 give 1 +
	/// floor(10 / 4.7) = 3. Below score 5 the total is left unchanged.
	/// </summary>
	void GameScoreUpdated(int mScore)
	{
		if (mScore >= 5) {
			this.gameContinueTotal = 1;
			var tmpGameContinueTotalMore = Mathf.FloorToInt( (mScore - 5) / this.gameContinueTotalRate);
			if (tmpGameContinueTotalMore > 0) {
				this.gameContinueTotal += tmpGameContinueTotalMore;
			}
			if (this.gameContinueTotal > this.gameContinueTotalMax) {
				this.gameContinueTotal = this.gameContinueTotalMax;
			}

			//--planet
			if (world == 0 && (mScore % 5 == 0) && (mScore > 0) && planetObject) {
				var tmpScale = 0.5f;
				var tmpMove = tmpScale / 2;
				var tmpScaleVector = planetObject.transform.localScale;
				tmpScaleVector.z += tmpScale;
				planetEdgePos[0] -= tmpMove;
				planetEdgePos[1] = -planetEdgePos[0];
				planetEdgePos[2] -= tmpMove;
				planetEdgePos[3] = -planetEdgePos[2];
				planetObject.transform.DOScale(tmpScaleVector, 0.5f);
				SoundManager.instance.PlaySound(SoundManager.instance.starAudio, false);
			}
		}
	}

	/// <summary>
	/// LevelDataRead returns current level, highest level reached and play count, in that order.
	/// levelSeeds feeds the hashed stone placement, so the same world, level and luckyHash give the
	/// same layout.
	/// </summary>
	public void GameGetLevelData()
	{
		world = PlayerPrefs.GetInt("World");
				var tmpLevelData = GlobalHelper.LevelDataRead (world);
				level = tmpLevelData [0];
				levelMax = tmpLevelData [1];
				levelMaxPlayTimes = tmpLevelData [2];
		if (level < 1) {
			level = 1;
		}
		levelSeeds = string.Format ("world: {0}, level {1}, packId {2} ", world, level, GlobalGameHelper.luckyHash);
	}

	public bool GameContinueCanUseCoin()
	{
		// Length above 3 means at least two unlocked ids, given the comma format read in Start.
		if (stickIdArray.Length > 3 && GlobalHelper.GetCoins() >= GlobalGameHelper.coinUnit()) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// A stored StickId of -1 means a random unlocked stick per drop. stickRandomArray holds
	/// indices into stickIdArray. It is walked one step per call and rebuilt after its last entry
	/// is used. stickRandomId starts at -1, so the first call builds the array before it is read.
	/// </summary>
	public int GameGetStickId()
	{
		stickId = PlayerPrefs.GetInt("StickId", 0);
		if (stickId == -1) {
			if (stickUnlocked != string.Empty) {
				if(stickIdArray.Length < 3) {
					stickNowId = stickId = 0;
					PlayerPrefs.SetInt("StickId", 0);
					PlayerPrefs.Save();
				} else {
					if (stickRandomId < 0 || stickRandomId >= stickRandomArray.Length - 1) {
						stickRandomArray = GlobalHelper.RandomGetArray(1, stickIdArray.Length - 2, stickIdArray.Length - 2);
						stickRandomId = 0;
					} else {
						stickRandomId++;
					}
					stickNowId = int.Parse(stickIdArray[stickRandomArray[stickRandomId]]);
				}
			}
		} else {
			// A fixed choice uses the equipped id as it is.
			stickNowId = stickId;
		}
		return stickNowId;
	}

	GameObject GameDrawOneStick()
	{
		GameObject tmpObject = Instantiate(stickPrefab);
		// Every stick is tracked here so GameStart and GameRestart can destroy or reset it later.
		stickMangerList.Add(tmpObject.GetComponent<BlockManager>());

		var stickNowId = GameGetStickId();
		// The model path uses a two-digit id; id 7 loads "Stick/Hamsto07". Passing false keeps the
		// model's own local transform under the first child.
		GameObject tmpStickObject = Instantiate(Resources.Load<GameObject>("Stick/Hamsto" + string.Format("{0:D2}", stickNowId)));
		tmpStickObject.transform.SetParent(tmpObject.transform.GetChild(0), false);

		return tmpObject;
	}

	/// <summary>
	/// Type 1 is the time for one full ground sweep, and any other type is a float sweep of 1 to 2
	/// s. A longer time means slower movement. Example: world 1, level 8 gives 2 + 8/4*0.1 = 2.2,
	/// so a sweep lasts 2.2 to 4.4 s.
	/// </summary>
	float GameDrawGetMoveTime(int mType)
	{
		if (mType == 1) {
			var tmpTime = 2f;
			if (world == 0) {
				tmpTime += ScoreManager.instance.Score / 100f;
			} else {
				tmpTime += level / 4f * 0.1f;
			}
			return Random.Range(tmpTime, tmpTime * 2);
		}
		return Random.Range(1f, 2f);
	}
	
	/// <summary>
	/// Tries up to 30 candidates and keeps the first one at least 0.4 from every earlier stone;
	/// setting i to 100 ends the outer loop. With no earlier stones the inner loop never runs, so
	/// all 30 tries pass and the last is used. If every try collides, the last candidate is still
	/// added.
	/// </summary>
	Vector3 GameDrawStoneGetPos()
	{
		var tmpPos = new Vector3 (0, 0.168f, 0);
		var i = 0;
		var tmpEdgeXMin = -1.35f;
		var tmpEdgeXMax = 1.35f;
		var tmpEdgeZ = planetEdgeSize / 2 - 0.2f;
		var tmpSeeds = levelSeeds + " Stone Pos " + levelStonePos.Count.ToString() + " Times ";
		for (; i < 30; i++) {
			if (world == 0) {
				tmpPos.x = Random.Range(-tmpEdgeXMax, tmpEdgeXMax);
				tmpPos.z = Random.Range(-tmpEdgeZ, tmpEdgeZ);
			} else {
				// The hash modulo 27000, divided by 10000 and shifted by -1.35, gives x in [-1.35,
				// 1.35). For z, a planet size of 4 gives tmpEdgeZ 1.8, a modulus of about 36000
				// and z in about [-1.8, 1.8).
				tmpPos.x = (GlobalHelper.RandomXXHashGetCode(tmpSeeds + i.ToString() + " X ") % 27000) / 10000f + tmpEdgeXMin;
				tmpPos.z = (GlobalHelper.RandomXXHashGetCode(tmpSeeds + i.ToString() + " Z ") % ((int)(tmpEdgeZ * 2 * 10000))) / 10000f - tmpEdgeZ;
			}
			for(var j = 0; j < levelStonePos.Count; j++) {
				if((tmpPos - levelStonePos[j]).magnitude < 0.4f) {
					break;
				}
				if(j == levelStonePos.Count - 1) {
					i = 100;
				}
			}
		}
		levelStonePos.Add (tmpPos);
		
		return tmpPos;
	}

	void GameDrawOneFloat()
	{
		floatObject = GameDrawOneStick();
		floatObject.transform.SetParent(floatParent.transform, false);

		var tmpAnimator = floatObject.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
		// With the animator cleared, the model holds still while it floats; one is assigned on
		// landing.
		tmpAnimator.runtimeAnimatorController = null;

		//--entering
		floatObject.transform.localPosition = new Vector3(0, floatEdgePos[0], 0);
		// This becomes the active stick that Update moves, and earlier sticks stay in
		// stickMangerList.
		floatObjectBlockManger = floatObject.GetComponent<BlockManager>();
		floatObjectBlockManger.itemType = 2;
	}

	public void GameDrawDead(GameObject mObject)
	{
	}
		
	/// <summary>
	/// Each direction is +1 or -1 and flips at the edges in Update.
	/// </summary>
	float groundMoveDirection = 1f;
	float floatMoveDirection = 1f;
	public void GameStart()
	{
		// Refuses to start while a round is running or paused.
		if (MainController.instance.gameIsRunning >= 1)
			return;
		
		// Reloads the level because GameOver may have stored a new current level.
		GameGetLevelData ();

				MainController.instance.GamePrepareHide ();
				MainController.instance.GamePrepareHide (0);
				MainController.instance.GamePrepareShow (2);
		MainController.instance.gameIsPrepared = 0;
		MainController.instance.gamePageId = -1;
		gameOverType = 0;
		stickNowId = GameGetStickId ();
		if (stickLastId != -1 || stickLastId != stickNowId) {
			for (var i = 0; i < 5; i++) {
				if (blockTexture [i] != null) {
					Resources.UnloadAsset (blockTexture [i]);
				}
			}
		}
		stickLastId = stickNowId;
		ScoreManager.instance.Reset();

		//--new level
		var tmpRecordData = true;

		//--clean old ground
		for (var i = 0;i < groundParent.transform.childCount; i++) {
			// Destroy is deferred to the end of the frame, so childCount stays the same while this
			// index loop runs.
			Destroy(groundParent.transform.GetChild(i).gameObject);
		}

		//--info
		if (world == 0) {
			levelTxt.text = " ";
			scoreTxt.text = "0";

			levelStoneTotal = 4;
			planetEdgeSize = 4;
			
		} else {
			// Example level 6: tmpPlanetUnit 1, planet size 3, target 4 + 4 + 2 = 10, 3 stones,
			// label "01-06" in world 1. scoreTxt then shows points still needed.
			levelTxt.text = string.Format ("{0:D2}-{1:D2}", world, level);
			var tmpLevelJoin = 4;
			var tmpPlanetUnit = Mathf.FloorToInt ((float)level / tmpLevelJoin);
			planetEdgeSize = 2 + tmpPlanetUnit * 1f;
			levelTarget = 4 + tmpPlanetUnit * tmpLevelJoin + level % tmpLevelJoin;
			levelStoneTotal = 2 + tmpPlanetUnit;
			scoreTxt.text = (levelTarget - ScoreManager.instance.Score).ToString();

		}
		//--
		planetEdgePos [0] = -planetEdgeSize / 2 - 0.2f;
		planetEdgePos [1] = -planetEdgePos[0];
		planetEdgePos [2] = -planetEdgeSize / 2 + 0.1f;
		planetEdgePos [3] = -planetEdgePos[2];
		
		// [0] is the entry height and [1] the sliding height; the float falls from 2.2 to 0 before
		// sliding.
		floatEdgePos [0] = 2.2f;
		floatEdgePos [1] = 0f;
		
		// The sliding stick sweeps x between these bounds.
		floatEdgePos [2] = -1.35f;
		floatEdgePos [3] = 1.35f;
		
		//--planet
		planetObject = Instantiate(planetPrefab);
		planetObject.transform.SetParent(groundParent.transform, false);

		planetObject.transform.localScale = new Vector3(3, 0.05f, planetEdgeSize);
		groundParent.transform.localPosition = new Vector3(0, 0, 0);
		groundMoveTimer = 0;
		groundMoveDirection = 1;
		groundMoveNextTime = GameDrawGetMoveTime(1);
		
		//--stone
		levelStonePos.Clear();
		for (var i = 0; i < levelStoneTotal; i++) {
			GameObject tmpObject = Instantiate(stonePrefab);
			tmpObject.transform.SetParent(groundParent.transform, false);

			tmpObject.transform.localPosition = GameDrawStoneGetPos();
		}
		//--float
		for (var i = 0; i < stickMangerList.Count; i++) {
			Destroy(stickMangerList[i].gameObject);
		}
		stickMangerList.Clear();

		GameDrawOneFloat();

		// Update reads taps only while btnClicked is zero or less.
		GlobalGameHelper.btnClicked = 5;
		MainController.instance.gameIsRunning = 1;
		gameContinueTotal = 0;
		gameContinueTotalNow = 0;
		gameContinueTotalMax = 1;
		gameContinueTotalRate = 10000;
		// In worlds above 0 the maximum is 1 plus one per ten levels, plus one per ten plays of
		// this level. The play count comes from the saved count on the frontier level, or from the
		// static retry count when replaying the same level. The rate spreads the extra continues
		// over the score range: level 20 gives target 24 and max 3, so rate = (24*0.6 - 5)/2 =
		// 4.7.
		if (world > 0) {
			gameContinueTotalMax = 1 + Mathf.FloorToInt(level / 10f);

			var tmpAdd = 0;
			if(level == levelMax) {
				tmpAdd = levelMaxPlayTimes;
			} else if(level == gameContinueLastLevel) {		//--same level
				tmpAdd = gameContinueLastLevelPlayTimes;
			} else {
				gameContinueLastLevelPlayTimes = 0;
			}
			gameContinueLastLevel = level;
			gameContinueLastLevelPlayTimes++;
			if(levelTarget >= 5) {
				gameContinueTotalMax += Mathf.FloorToInt(tmpAdd / 10f);
				if(gameContinueTotalMax > 1) {
					var tmpGameContinueRateAdd = levelTarget * 0.6f - 5;
					if(tmpGameContinueRateAdd < 0) {
						gameContinueTotalRate = 1;
					} else {
						gameContinueTotalRate = tmpGameContinueRateAdd / (gameContinueTotalMax - 1);
						if(gameContinueTotalRate < 1) {
							gameContinueTotalRate = 1;
						}
					}
				}
			}
		}

		// Every start counts as a play of this level and is written through LevelDataSet.
		if(tmpRecordData) {
			levelMaxPlayTimes ++;
			GlobalHelper.LevelDataSet (world, level, levelMax, levelMaxPlayTimes);
		}

		//--banner show
		if (GlobalHelper.AdIsDisable() == 0) {
			// The banner shows after more than 12 plays unless playTimesNow is -1.
			if (GlobalHelper.playTimes > 12 && GlobalHelper.playTimesNow != -1) {		//--not a ad free
				GlobalHelper.AdShowBanner ();
			} else {
				GlobalHelper.AdHideBanner ();
			}
		}

		//--help
		if (GlobalHelper.playTimes < 3 || GlobalHelper.playTimesNow == -1 || helpIsShowing) {
			//--show help
			helpFinger.gameObject.SetActive(false);
			MainController.instance.GamePrepareShow(7);
			//--game pause to show the help
			MainController.instance.gameIsRunning = 2;
		}

		// Music type 1 keeps the menu music and starts it only if off; any higher type switches to
		// game music.
		if(SoundManager.instance.soundStatus == 0 && SoundManager.instance.soundMusicType > 0) {
			if(SoundManager.instance.soundMusicType == 1) {
				if(!SoundManager.instance.IsMusicOn()) {
					SoundManager.instance.Stop();
					SoundManager.instance.PlayMusic(SoundManager.instance.beginMusic, true);
				}
			} else {
				SoundManager.instance.Stop();
				SoundManager.instance.PlayMusic(SoundManager.instance.gameMusic, true);
			}
		}
	}

	/// <summary>
	/// Continues the failed round without rebuilding the platform. gameContinueTotalNow counts used
	/// continues, which GameOver compares with gameContinueTotal.
	/// </summary>
	public void GameRestart()
	{
		if (MainController.instance.gameIsRunning >= 1) {
						return;
				}

		gameContinueTotalNow ++; 
		MainController.instance.GamePrepareHide();
		MainController.instance.GamePrepareShow(0);
		MainController.instance.GamePrepareShow(2);
		MainController.instance.gameIsPrepared = 0;
		MainController.instance.gameIsRunning = 1;
		MainController.instance.gamePageId = -1;
		GlobalGameHelper.btnClicked = 5;

		//--destroy game failed object
		var tmpVector3 = new Vector3();
		// Sticks with a negative itemStatus failed and are removed; i is stepped back after
		// RemoveAt so no entry is skipped. The others stop moving and are put back at the landed
		// height of 0.2.
		for(var i = 0; i < stickMangerList.Count; i++) {
			if(stickMangerList[i].itemStatus < 0) {
				Destroy(stickMangerList[i].gameObject);
				stickMangerList.RemoveAt(i);
				i--;
			} else {
				var tmpStickRigidBody = stickMangerList[i].gameObject.GetComponent<Rigidbody>();
				//--reset
				tmpStickRigidBody.velocity = tmpVector3;
				if(stickMangerList[i].transform.localPosition.y != 0.2f) {
					var tmpPos = stickMangerList[i].transform.localPosition;
					tmpPos.y = 0.2f;
					stickMangerList[i].transform.localPosition = tmpPos;
				}
			}
		}

		//--floating
			GameDrawOneFloat();
		if (GlobalHelper.AdIsDisable () == 0) {
			GlobalHelper.AdHideBanner();
		}

		if(SoundManager.instance.soundStatus == 0 && SoundManager.instance.soundMusicType > 0) {
			SoundManager.instance.ResumeMusic();
		}
	}

	/// <summary>
	/// An add of zero only refreshes the label from PlayerPrefs.
	/// </summary>
	public void AddHint(int mAddTotal)
	{
		var tmpTotal = PlayerPrefs.GetInt("HintTotal");
		tmpTotal += mAddTotal;

		if(mAddTotal != 0) {
			PlayerPrefs.SetInt("HintTotal", tmpTotal);
			PlayerPrefs.Save();
		}

		hintTotalText.text = tmpTotal.ToString();
	}
	
	public void ShowHelp(int mStep = 1)
	{
		if (hintIsUsed > 0) {
						GameSaveData ();
				}
		helpIsShowing = true;
		MainController.instance.GamePrepareShow(7);
		ShowHelpStep(mStep);
	}

	/// <summary>
	/// A step of -1 moves to the next step after the current one.
	/// </summary>
	void ShowHelpStep(int mStep)
	{
		if (mStep == -1) {
			helpStep ++;
			mStep = helpStep;
		}
		helpStep = mStep;
	}
	
	void GameSaveData()
	{
	}

	void GameSaveDataClear()
	{
		// Truncates the save file to empty instead of deleting it.
		File.WriteAllText (gameSaveDataPath, string.Empty);
	}

	void Update()
	{
		// Restores instance if it was cleared while this object still lives.
		if (!instance) {
			instance = this;
		}

		if (!MainController.instance || SceneManager.GetActiveScene().name != "MainScene") {		//--not in MainScene
			return;
		}

		//--update game data
		if (MainController.instance.gameIsRunning > 0) {
			// The first tap while paused hides help and resumes. A tap only drops a sliding stick
			// (type 3), so taps during entry are ignored.
			if(GlobalGameHelper.btnClicked <= 0) {
				if (Input.GetMouseButtonDown(0)) {
					if(MainController.instance.gameIsRunning == 2) {		//--game paused
						MainController.instance.GamePrepareHide(7);
						MainController.instance.gameIsRunning = 1;
					}
					if(floatObjectBlockManger.itemType == 3) {
						floatObjectBlockManger.itemType = 4;
						SoundManager.instance.PlaySound(SoundManager.instance.tapAudio, true);
					}
				}
			}
			//--move ground
			Vector3 tmpPos = groundParent.transform.localPosition;
			// Speed is the full swing (2 × planetEdgePos[1]) over groundMoveNextTime, so one
			// edge-to-edge pass takes that time. At an edge the position is clamped, the direction
			// flips and a new time is drawn.
			tmpPos.z += groundMoveDirection * Time.deltaTime * (planetEdgePos[1] * 2 / groundMoveNextTime);
			if(groundMoveDirection > 0 && tmpPos.z >= planetEdgePos [1]) {
				tmpPos.z = planetEdgePos[1];
				groundMoveDirection *= -1;
				groundMoveNextTime = GameDrawGetMoveTime(1);
			} else if(groundMoveDirection < 0 && tmpPos.z <= planetEdgePos [0]) {
				tmpPos.z = planetEdgePos[0];
				groundMoveDirection *= -1;
				groundMoveNextTime = GameDrawGetMoveTime(1);
			}
			groundParent.transform.localPosition = tmpPos;

			//--floating
			var tmpFloatPos = new Vector3(0, 10, 0);
			if (floatObjectBlockManger) {
				tmpFloatPos = floatObject.transform.localPosition;
				// Entry falls at 8 units/s, from 2.2 to 0 in about 0.28 s, then slides in a random
				// direction.
				if(floatObjectBlockManger.itemType == 2) {
					tmpFloatPos.y -= 8f * Time.deltaTime;
					if(tmpFloatPos.y <= 0) {
						tmpFloatPos.y = 0;
						floatObjectBlockManger.itemType = 3;
						floatMoveTimer = 0f;
						floatMoveNextTime = GameDrawGetMoveTime(0);
						floatMoveDirection = Random.Range(0f, 1f) > 0.5f ? 1 : -1;
					}
				} else if(floatObjectBlockManger.itemType == 3) {
						// Same sweep rule as the ground, across ±1.35 on x.
						tmpFloatPos.x += floatMoveDirection * Time.deltaTime * (floatEdgePos [3] * 2 / floatMoveNextTime);
						if(floatMoveDirection > 0 && tmpFloatPos.x >= floatEdgePos [3]) {
							tmpFloatPos.x = floatEdgePos[3];
							floatMoveDirection *= -1;
							floatMoveNextTime = GameDrawGetMoveTime(0);
						} else if(floatMoveDirection < 0 && tmpFloatPos.x <= floatEdgePos [2]) {
							tmpFloatPos.x = floatEdgePos[2];
							floatMoveDirection *= -1;
							floatMoveNextTime = GameDrawGetMoveTime(0);
						}
				} else if(floatObjectBlockManger.itemType == 4) {
					tmpFloatPos.y -= 4 * Time.deltaTime;
					// The landing test runs once at y -1.8; a failed stick gets itemStatus -2,
					// which keeps it from retesting. The landing zone moves with the ground, so
					// its edges are offset by the ground's current z.
					if(tmpFloatPos.y <= -1.8f && floatObjectBlockManger.itemStatus > -1) {
						if(tmpFloatPos.z > planetEdgePos[2] + tmpPos.z && tmpFloatPos.z < planetEdgePos[3] + tmpPos.z) {
							floatObjectBlockManger.itemStatus = 0;
							floatObjectBlockManger.itemType = 0;
							//--score
							floatObject.transform.SetParent(groundParent.transform, false);
						// The landed stick is reparented to the ground and its z made relative to
						// it, so it moves with the platform.
						tmpFloatPos.z -= tmpPos.z;
							tmpFloatPos.y = 0.2f;		//--to avoid z-fighting
							floatObject.transform.localPosition = tmpFloatPos;
							var tmpAnimator = floatObject.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
							// Picks an animation index: 0, or a value mapped into 1 to Length-2.
							// With 5 controllers the draw is 0 to 11 and 7 maps to 7 % 3 + 1 = 2.
							var tmpAnimatorActionId = Random.Range(0, (stickActions.Length - 1) * 3);
							if(tmpAnimatorActionId > 0) {
								tmpAnimatorActionId = tmpAnimatorActionId % (stickActions.Length - 2) + 1;
							}
								tmpAnimator.runtimeAnimatorController = stickActions[tmpAnimatorActionId];
							ScoreManager.instance.AddScore(1);
							SoundManager.instance.PlaySound(SoundManager.instance.scoreAudio, true);
							//--
							var tmpInstatiateNext = true;
							if(world > 0) {
								if(ScoreManager.instance.Score >= levelTarget) {
									// This brings Score back to exactly levelTarget before the win
									// is handled, and no next stick is drawn.
									ScoreManager.instance.AddScore(levelTarget - ScoreManager.instance.Score);
									gameOverType = 1;
									StartCoroutine(GameOver());
									tmpInstatiateNext = false;
								}
								scoreTxt.text = (levelTarget - ScoreManager.instance.Score).ToString();
							} else {
								scoreTxt.text = ScoreManager.instance.Score.ToString();
							}
							if(tmpInstatiateNext) {
								GameDrawOneFloat();
								tmpFloatPos = floatObject.transform.localPosition;
							}
						} else {
							// -2 marks a miss. GameOver uses it to pick the fall animation, and
							// GameRestart removes the stick.
							floatObjectBlockManger.itemStatus = -2;
							GameDrawDead(floatObjectBlockManger.gameObject);
							StartCoroutine(GameOver());
						}
					}
				}
				floatObject.transform.localPosition = tmpFloatPos;
				if(floatObjectBlockManger.itemType == 3 || floatObjectBlockManger.itemType == 4) {
					// Spins at 720°/s while sliding and 2000°/s while falling.
					var speedFloatRotate = floatObjectBlockManger.itemType == 3 ? 720 : 2000;
					var eular = floatObject.transform.localEulerAngles;
					eular.y += speedFloatRotate * Time.deltaTime;
					floatObject.transform.localEulerAngles = eular;
				}
			}
		}

		if (bgColorTime > 20) {
			bgColorTime = 0.0f;
		}
	}
	
	/// <summary>
	/// Runs only while a round is active and sets gameIsRunning to -1 right away, so a second call
	/// in the same round only yields once.
	/// </summary>
	public IEnumerator GameOver() // game ending
	{
		if (MainController.instance.gameIsRunning > 0) {
			//--reset data
			if (helpIsShowing) {		//--tutorial disabled after new game
				helpIsShowing = false;
				MainController.instance.GamePrepareHide(7);
			}
			GameSaveDataClear ();
			if (GlobalHelper.AdIsDisable () == 0) {
				GlobalHelper.AdShowBanner ();
			}
			
			MainController.instance.gameIsPrepared = 0;
			MainController.instance.gameIsRunning = -1;
			if (gameOverType == 1) {
				SoundManager.instance.PlaySound(SoundManager.instance.gameOverSuccess, true);
				//--data record
				var tmpLevel = level + 1;
				if (levelMax < tmpLevel) {
					levelMax = tmpLevel;
					levelMaxPlayTimes = 0;

					//--gamecenter score
					var tmpTotalLevel = PlayerPrefs.GetInt("TotalLevel");
					tmpTotalLevel ++;
					GlobalMarketHelper.SubmitScore(2, tmpTotalLevel);
					PlayerPrefs.SetInt("TotalLevel", tmpTotalLevel);
					PlayerPrefs.Save();
				}
				if (tmpLevel > GlobalGameHelper.maxLevel) {
					tmpLevel = 1;
				}
				// The play count was reset to 0 above when the next level became the new max, because
				// it has not been played yet.
				GlobalHelper.LevelDataSet (world, tmpLevel, levelMax, levelMaxPlayTimes);	//--save after win the level
				GlobalGameHelper.GameDataBackUp(2);		//--save level data

				//--gamecenter score
				if(level > GlobalGameHelper.submitLevel) {
					GlobalMarketHelper.SubmitScore(1, level);
				}
			} else if(floatObjectBlockManger && floatObjectBlockManger.itemStatus == -2) {
					SoundManager.instance.PlaySound(SoundManager.instance.gameOver2, true);
					//--floating falled
					if(floatObject) {
						// The missed stick tumbles away on the side opposite the ground's current
						// offset.
						if(groundParent.transform.localPosition.z > 0) {
							floatObject.transform.DOLocalMove(new Vector3(0, -9, -3), 0.8f).SetRelative();
						} else {
							floatObject.transform.DOLocalMove(new Vector3(0, -9, 5), 0.8f).SetRelative();
						}
						floatObject.transform.DOLocalRotate(new Vector3(0, 0, 3600), 0.8f, RotateMode.Fast).SetRelative();
					}
			} else {
					SoundManager.instance.PlaySound(SoundManager.instance.gameOver, true);
			}
				//--ad video here
				if(gameOverType == 0 && GlobalHelper.GetPlayTimes() > 5 && gameContinueTotal > gameContinueTotalNow) {	//--disable the first 5 times
					if(GlobalHelper.AdVideoReady() || GameContinueCanUseCoin()) {
						if(SoundManager.instance.soundStatus == 0
						   && SoundManager.instance.soundMusicType == 2) {
							SoundManager.instance.PauseMusic();
						}
						yield return new WaitForSeconds(1f);
						MainController.instance.GamePrepare(2);
						yield break;
					}
				}

				if(SoundManager.instance.soundStatus == 0
				   && SoundManager.instance.soundMusicType == 2) {
					SoundManager.instance.Stop();
				}

				yield return new WaitForSeconds(1.5f);

				MainController.instance.GamePrepare(1);
		} else {
			yield return null;
		}
	}

	public Text scoreTxt;
	public Text levelTxt;
	public GameObject floatParent;
	public GameObject stickPrefab;
	public GameObject planetPrefab;
	public GameObject stonePrefab;
	public RuntimeAnimatorController[] stickActions;
	
	/// <summary>
	/// Platform length on z, set per round in GameStart.
	/// </summary>
	float planetEdgeSize = 0;
	List<BlockManager> stickMangerList = new List<BlockManager>();
	/// <summary>
	/// Ten slots, with indices 0 to 3 used as GameStart assigns them.
	/// </summary>
	float[] floatEdgePos = new float[10];
	float[] planetEdgePos = new float[10];
	
	
	float groundMoveTimer;
	float groundMoveNextTime;
	
	GameObject floatObject;
	BlockManager floatObjectBlockManger;
	float floatMoveTimer;
	float floatMoveNextTime;
	
	GameObject planetObject;
	int levelStoneTotal;		//--levelStonePos.Count
	List<Vector3> levelStonePos = new List<Vector3>();
	
	public Color[] blockColors;
	Texture[] blockTexture = new Texture[5];
	int blockTextureType = 0;
	
	/// <summary>
	/// Static fields are shared by all instances.
	/// </summary>
	public static int levelTarget;		//--current level target score
	//--
	public static int level = 0;					//--current level
	public static int levelMax = 0;					//--the max level you have against
	public static int world = 0;					//--current chapter
	public static int levelMaxPlayTimes;			//--current level's total online times
	public int gameOverType;

	//--hint
	public Text hintTotalText;
	public GameObject hintStorePanel;
	public Image hintCoinBar;
	public Image hintVideoBar;
	public Image hintStoreBar;
	public static int hintPrice = 200;
	public static int hintIsUsed = 0;

	//--bgColor
	public GameObject bgPanel0;
	public GameObject bgPanel1;

	public GameObject groundParent;
	float bgColorTime = 0.0f;

	//--help
	bool helpIsShowing;
	int helpStep;
	float helpStepOneMover;
	public Image helpFinger;
	public Text helpText;
	string gameSaveDataPath;
	public static string levelSeeds = string.Empty;

	int stickId = 0;			//--sticks player equipped
	int stickNowId = 0;			//--in  current level
	/// <summary>
	/// Split result of stickUnlocked, with empty first and last entries.
	/// </summary>
	public string[] stickIdArray;
	int[] stickRandomArray;
	/// <summary>
	/// -1 until the first round records its stick id.
	/// </summary>
	int stickLastId = -1;
	public string stickUnlocked = string.Empty;
	/// <summary>
	/// -1 makes the next random pick rebuild stickRandomArray.
	/// </summary>
	int stickRandomId = -1;

	public static PlayerController instance;

	int gameContinueTotalMax = 1;
	float gameContinueTotalRate;
	/// <summary>
	/// Continues earned this round, from GameScoreUpdated.
	/// </summary>
	public float gameContinueTotal { get; private set; }
	public float gameContinueTotalNow { get; private set; }
	/// <summary>
	/// Static, so the retry count for the last level lasts across rounds.
	/// </summary>
	static int gameContinueLastLevel = -1;
	static int gameContinueLastLevelPlayTimes;
}
