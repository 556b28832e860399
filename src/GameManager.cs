/*
 * Runs a ball-throwing level game: it builds each level's ground, side walls and backdrop, spawns
 * the ball, and turns a touch drag into a throw velocity while drawing a dotted preview of the
 * path. After each throw, DeclareDecision adds bonus points, awards stars, and saves progress or
 * failure through DataHandler; ShowPopUp then opens the result screen. Music, sound effects and ad
 * requests are routed here and gated by the player's stored settings. Calls must come in order:
 * InitializeGamePlaySceneManager must have resumed and set mGamePlayHandler before LoadLevel,
 * InstantiateBallNew must set moBall before touches or pause, and IsForceApplied blocks a second
 * throw until the next ball is spawned.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Per-level state lives in fields that ResetValues clears, while progress that outlives a level is
/// read and written through DataHandler.
/// </summary>
public class GameManager : MonoBehaviour
{
	#region Variable_Declarations

	[SerializeField]
	private int _iNumberOfBalls;
	private int _iScoreNeededToCompleteTheLevel;

	/// <summary>
	/// Bonus points for unused throws: a first-throw success earns both this and _iBall3Score, a
	/// second-throw success earns only _iBall3Score.
	/// </summary>
	public int _iBall2Score;
	public int _iBall3Score;

	/// <summary>
	/// Throws made in the current level. Only the touch-release branch of HandleMouseButton
	/// increments it, and a value of 3 without success ends the level as failed.
	/// </summary>
	private int miBallThrown;
	[SerializeField]
	private int miLevelNumber;
	private int miNumberofGoals;
	[SerializeField]
	private int miNumberOfLevels;
	[SerializeField]
	private int miScore;
	[SerializeField]
	private int miGoldenBall;
	/// <summary>
	/// DeclareDecision treats a value of exactly 1 as a scored goal.
	/// </summary>
	[SerializeField]
	private int miGoalDone;
	[SerializeField]
	private int miTotalGoldenBall;
	/// <summary>
	/// Set to 4 minus the throws used on success, so 1 throw gives 3 and 3 throws give 1.
	/// </summary>
	private int miStarAchieved;
	private int miMainMenuCounter;

	/// <summary>
	/// Field height in world units; Start derives the width as 4/3 of it, so 30 gives 40.
	/// </summary>
	[SerializeField]
	private float mfVerticalSizeofField;
	private float mfHorizontalSizeofField;
	/// <summary>
	/// Offset between the pointer and the selected object's position, taken at grab time so a
	/// dragged object keeps that offset instead of snapping to the pointer.
	/// </summary>
	private float mfOffsetX;
	private float mfOffsetY;
	/// <summary>
	/// Screen size divided by the 848x636 layout size, used to scale every GUI rectangle.
	/// </summary>
	private float mfWidthRatio;
	private float mfHeightratio;
	/// <summary>
	/// Last drag distance that was within _fForceMagnitude; it is reused when a drag goes past that
	/// limit.
	/// </summary>
	private float mfPrevDistance;
	private float mfHandAlpha;

	bool mbIsPlayScene;
	bool mbForceApplied;
	bool mbIsListOpened;
	bool mbLevelCompleted;
	bool mbLevelfailed;
	bool mbLevelDoesNotExist;
	bool mbPause;
	bool mbStartFollowMouse;
	bool mbScaleaAndRot;
	bool mbGoldenBallCollected;
	bool mbIsPlayMode;
	/// <summary>
	/// Kinematic flag of the ball's body, saved when pausing and put back when resuming.
	/// </summary>
	bool mbBallKinematicStatus;
	/// <summary>
	/// Hand-hint state: the instruction is active while the pointer exists, and the fade flag marks
	/// its first phase of fading in.
	/// </summary>
	bool mbIsHandInstruction;
	bool mbFadeInHand;

	private Vector3 posCamera;
	/// <summary>
	/// Ball position and world touch point captured when a touch begins; the throw is measured from
	/// them.
	/// </summary>
	private Vector3 posBallStart;
	private Vector3 posTouchStart;
	private Vector2 force;
	/// <summary>
	/// Spawn point for new balls. ResetValues sets it to (20,20) and SetBallPosition overrides it.
	/// </summary>
	private Vector2 mv2PosBall;
	/// <summary>
	/// Ball position and velocity captured when the pause popup opens.
	/// </summary>
	private Vector2 mv2PosWhilePlaying;
	private Vector2 mv2VelocityWhilePlaying;

	public float fRadius;

	public string[] strList;
	private string mstrLevelNumber = "1";
	private string mstrNumberOfBalls = "0";
	private string mstrScoreNeeded = "0";
	private string mstrListText = "None";
	private string mstrPausePlayButton = "Pasue";
	private string mstrPlayEditMode = "EditMode";

	/// <summary>
	/// Inspector values are scaled in place by DefineRectangles, so each further call would
	/// multiply them again.
	/// </summary>
	public Rect rectListBox;
	private Rect rectRestart;
	private Rect rectPause;
	private Rect rectSave;
	private Rect rectLoadLevel;
	private Rect rectDestroy;
	private Rect rectCreate;
	private Rect rectLevelNumber;
	private Rect rectNumberOfBalls;
	private Rect rectGoalsNeedtoDone;
	private Rect rectRetryOnLevelComplete;
	private Rect rectLoadNextOnLevelComplete;
	private Rect rectRetryOnLevelFailed;
	private Rect rectLevelCompleteLabel;
	private Rect rectLevelFailedLabel;
	private Rect rectNextButton;
	private Rect rectPrevButton;
	private Rect rectLeftArrow;
	private Rect rectRightArrow;
	private Rect rectUpArrow;
	private Rect rectDownArrow;
	private Rect rectRotateLeft;
	private Rect rectRotateRight;
	private Rect rectUnSelect;
	private Rect rectCleanLevel;
	private Rect rectModeButton;
	/// <summary>
	/// GUI-space rectangles (origin top-left) over the pause and retry buttons; touches inside them
	/// are not treated as throws.
	/// </summary>
	private Rect mrectPauseBtn;
	private Rect mrectRetryBtn;

	public Texture _tPauseButton;

	PlayAudio mscrPlayAudio;

	/// <summary>
	/// Prefab list shared with LevelManager; index 19 is spawned as the ball, and InstantiateObject
	/// pairs index 19 with index 20.
	/// </summary>
	GameObject[] objects;

	/// <summary>
	/// Found by name one frame after the gameplay screen is instantiated, so it is null until then
	/// and after DestroyGamePlayScreen.
	/// </summary>
	GamePlayHandler mGamePlayHandler;
	LevelManager mLevelManager;
	FocusPlayer mFocusPlayer;

	public AudioSource _asMusic;
	public AudioSource _asSceneMusic;

	public AudioClip _aCity;
	public AudioClip _aForest;
	public AudioClip _aNight;
	public AudioClip _aBG;

	public PhysicsMaterial2D[] _pm2arr_Objects;

	public GameObject _oAudioManager;
	public GameObject _oPlayer;
	public GameObject[] _oArrBackGround;
	public GameObject[] _oArrBGEffects;
	public GameObject _oCloud1;
	public GameObject _oCloud2;
	public GameObject _oBoundry;
	public GameObject[] _oArrBase;
	public GameObject[] _oArrLeftBoundry;
	public GameObject[] _oArrRightBoundry;
	public GameObject _oCylinder;
	public GameObject _oPathMaker;
	public GameObject _oPathMakerStay;
	public GameObject _oScreenManager;
	public GameObject _oGamePlayScreenManager;
	public GameObject _oScoreText;
	public GameObject _oHandPointer;
	public GameObject _oBG;

	/// <summary>
	/// Current ball, set by InstantiateBallNew or AssignBall; pausing reads its Rigidbody2D, so it
	/// must not be null at that point.
	/// </summary>
	private GameObject moBall;
	/// <summary>
	/// Object picked in edit mode; it is dragged while the button is held.
	/// </summary>
	private GameObject moSlectedObject;
	/// <summary>
	/// Ball taken by the current touch; it is set only when a touch begins before the throw, and
	/// cleared by ResetValues.
	/// </summary>
	private GameObject moSlectedBall;
	private GameObject moScreenManager;
	private GameObject moGamePlayScreenManager;
	private GameObject moPlayer;
	private GameObject moHandPointer;

	/// <summary>
	/// Maximum drag distance, in world units, that still adds throw strength.
	/// </summary>
	public float _fForceMagnitude;
	public float _fScaleSpeed;
	public float _fRotateSpeed;
	public float _fHandSpeed;
	public float _fHandFadeSpeed;
	public float _fFullScreenAdsDelay;

	/// <summary>
	/// World positions the hand hint moves between.
	/// </summary>
	public Vector2 mv2HandStart;
	public Vector2 mv2HandEnd;

	#region Setter_Getter

	public int NumberOfBalls
	{
		get { return _iNumberOfBalls; }
		set { _iNumberOfBalls = value; }
	}

	public int ScoreNeededToCompleteTheLevel
	{
		get { return _iScoreNeededToCompleteTheLevel; }
		set { _iScoreNeededToCompleteTheLevel = value; }
	}
	
	public int BallThrown
	{
		get { return miBallThrown; }
	}

	/// <summary>
	/// The setter also refreshes the string copy of the level number.
	/// </summary>
	public int LevelNumber
	{
		set 
		{
			miLevelNumber = value;
			mstrLevelNumber = miLevelNumber.ToString();
		}
		get { return miLevelNumber; }
	}


	public int NumberOfGoals
	{
		get {return miNumberofGoals; }
	}

	public int NumberOfLevels
	{
		get { return miNumberOfLevels; }
	}

	public int Score
	{
		get { return miScore; }
		set { miScore = value; }
	}

	public int GoldenBall
	{
		get { return miGoldenBall; }
		set { miGoldenBall = value; }
	}

	public int GoalDone
	{
		get { return miGoalDone; }
		set { miGoalDone = value; }
	}

	public int TotalGoldenBall
	{
		get { return miTotalGoldenBall; }
	}

	public int StarAchieved
	{
		get { return miStarAchieved; }
		set { miStarAchieved = value; }
	}

	public int MainMenuCounter
	{
		get { return miMainMenuCounter; }
		set { miMainMenuCounter = value; }
	}

	public float VerticalSize
	{
		get { return mfVerticalSizeofField; }
		set { mfVerticalSizeofField = value; }
	}

	public float HorizontalSize
	{
		get { return mfHorizontalSizeofField; }
		set { mfHorizontalSizeofField = value; }
	}

	public float WidthRatio
	{
		get { return mfWidthRatio; }
		set { mfWidthRatio = value; }
	}

	public float HeightRatio
	{
		get { return mfHeightratio; }
		set { mfHeightratio = value; }
	}

	public bool IsPlayScene
	{
		get { return mbIsPlayScene; }
		set { mbIsPlayScene = value; }
	}

	public bool IsForceApplied
	{
		get { return mbForceApplied; }
		set { mbForceApplied = value; }
	}

	public bool IsLevelCompleted
	{
		get { return mbLevelCompleted; }
		set { mbLevelCompleted = value; }
	}

	public bool IsLevelFailed
	{
		get { return mbLevelfailed; }
		set { mbLevelfailed = value; }
	}

	public bool IsPaused
	{
		get { return mbPause; }
		set { mbPause = value; }
	}

	public bool GoldenBallCollected
	{
		get { return mbGoldenBallCollected; }
		set { mbGoldenBallCollected = value; }
	}
	#endregion
	#endregion

	#region Unity_Methods

	/// <summary>
	/// The ratios must be set before DefineRectangles, and the field width must be derived from the
	/// height before any platform is built.
	/// </summary>
	void Start ()
	{

		// Only touch 0 is read by the throw code, so extra fingers are turned off.
		Input.multiTouchEnabled = false;
		Application.targetFrameRate = 60;

		// A 1696x1272 screen gives ratios 2.0 and 2.0; a 1280x720 screen gives about 1.509 and
		// 1.132.
		WidthRatio = Screen.width / 848f;
		HeightRatio = Screen.height / 636f;
		mbIsPlayMode = true;

		miMainMenuCounter = 0;
		mfHorizontalSizeofField = mfVerticalSizeofField * 4f / 3f;
		DefineRectangles();
		// Resets stored progress and settings on the first run; NumberOfLevels is a serialized
		// field, so the loop inside already knows the level count here.
		if (DataHandler.GetFirstTimeRuningStatus())
		{
			ResetAllPlayerPrefs();
		}


		mscrPlayAudio = _oAudioManager.GetComponent<PlayAudio>();
		mLevelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		mFocusPlayer = Camera.main.transform.GetComponent<FocusPlayer>();

		// objects refers to the LevelManager's own array rather than a copy.
		objects = mLevelManager._arrObjects;

		_oBG.transform.position = new Vector3(23.993f, 18f, 10f);

		// The x scale follows the camera's half-width in world units divided by 10.24, so the
		// backdrop widens on wider screens.
		_oBG.transform.localScale = new Vector3((Camera.main.orthographicSize * Camera.main.aspect) / 10.24f, 2.34635f, 1f);

		InitializeSceneManager();

		// Layer 9 is the layer CreatePlatform gives the side walls, so layers 8 and 10 pass
		// through them. Layer 8 also ignores itself and layers 10 and 11, and layer 10 ignores
		// itself.
		Physics2D.IgnoreLayerCollision(8, 9);
		Physics2D.IgnoreLayerCollision(8, 8);
		Physics2D.IgnoreLayerCollision(8, 10);
		Physics2D.IgnoreLayerCollision(8, 11);
		Physics2D.IgnoreLayerCollision(9, 10);
		Physics2D.IgnoreLayerCollision(10, 10);

		PlayMusic();

		ShowBottomBannerAds();
	}

	/// <summary>
	/// Reads input only in the play scene while the game is not paused, failed or completed. The
	/// hand hint still animates after a level ends, because it checks only the pause flag.
	/// </summary>
	void Update ()
	{
		if (IsPlayScene)
		{
			if (IsPaused == false && IsLevelFailed == false && IsLevelCompleted == false)
			{
				Vector2 v2MousePos = Input.mousePosition;

				if (mbIsPlayMode == false)
				{
					HandleMouseButtonInEditMode();
				}
				else
				{
					// Input.mousePosition has its origin at the bottom-left and the GUI rectangles
					// have theirs at the top-left, so y is flipped before the hit test.
					if (!mrectPauseBtn.Contains(new Vector2(v2MousePos.x, Screen.height - v2MousePos.y)) && !mrectRetryBtn.Contains(new Vector2(v2MousePos.x, Screen.height - v2MousePos.y)))
					{
						HandleMouseButton();
					}
				}
			}

			// The hand hint runs in three phases: fade in to full alpha, glide toward mv2HandEnd,
			// then fade out and destroy itself.
			if (IsPaused == false && mbIsHandInstruction == true && moHandPointer != null)
			{

				if (mfHandAlpha != 1 && mbFadeInHand == true)
				{
					mfHandAlpha = moHandPointer.GetComponent<SpriteRenderer>().material.color.a;

					// MoveTowards stops exactly on the target, so the equality test below does end
					// the phase. With _fHandFadeSpeed 2 at 60 fps the step is 1/30, which takes 30
					// frames.
					mfHandAlpha = Mathf.MoveTowards(mfHandAlpha, 1f, Time.deltaTime * _fHandFadeSpeed);

					moHandPointer.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, mfHandAlpha);

					if (mfHandAlpha == 1f )
					{
						mbFadeInHand = false;
					}
				}
				else if (Vector2.Distance(moHandPointer.transform.position, mv2HandEnd) >= 0.3f)
				{
					// Lerp covers a fixed fraction of the remaining gap each frame and never fully
					// arrives, so the hand stops moving once it is within 0.3 units.
					moHandPointer.transform.position = Vector2.Lerp(moHandPointer.transform.position, mv2HandEnd, Time.deltaTime * _fHandSpeed);
				}
				else
				{
					mfHandAlpha = moHandPointer.GetComponent<SpriteRenderer>().material.color.a;

					mfHandAlpha = Mathf.MoveTowards(mfHandAlpha, 0f, Time.deltaTime * _fHandFadeSpeed);

					moHandPointer.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, mfHandAlpha);

					if (mfHandAlpha == 0f)
					{
						Destroy(moHandPointer);
						mbIsHandInstruction = false;
					}
				}
			}
		}

	}

	/// <summary>
	/// Writes default settings and empty progress. Per-level keys are 1-based, so with 40 levels it
	/// writes keys 1 through 40.
	/// </summary>
	private void ResetAllPlayerPrefs()
	{
		DataHandler.SetFirstTimeRunningStatus(false);
		DataHandler.SetLevelCompleted(0);
		DataHandler.SetGoldenBallCollected(0);
		DataHandler.SetSoundStatus(true);
		DataHandler.SetMusicStatus(true);
		DataHandler.SetLevelLocked(true);
		DataHandler.SetAdsRemoved(false);

		for (int li = 0; li < NumberOfLevels; li++)
		{
			DataHandler.SetLevelBestScore(li + 1, 0);
			DataHandler.SetLevelGoldenBallCollected(li + 1, false);
			DataHandler.SetLevelStar(li + 1, 0);
		}
	}

	#endregion

	#region Reset_Values
	/// <summary>
	/// Clears per-level counters and flags before a level loads. LevelNumber and the play/edit mode
	/// are left unchanged.
	/// </summary>
	public void ResetValues()
	{
		miBallThrown = 0;
		miNumberofGoals = 0;

		mfOffsetX = 0;
		mfOffsetY = 0;

		NumberOfBalls = 0;

		Score = 0;
		GoldenBall = 0;
		GoalDone = 0;
		StarAchieved = 0;

		ScoreNeededToCompleteTheLevel = 0;

		mstrPausePlayButton = "Pause";

		mv2PosBall = new Vector2(20, 20);
		mstrNumberOfBalls = NumberOfBalls.ToString();
		mstrScoreNeeded = ScoreNeededToCompleteTheLevel.ToString();
		IsLevelCompleted = false;
		IsLevelFailed = false;
		mbLevelDoesNotExist = false;
		IsPlayScene = true;
		IsPaused = false;
		moSlectedBall = null;
		IsForceApplied = false;
		GoldenBallCollected = false;
	}
	#endregion

	#region Helper_Methods
	/// <summary>
	/// Rectangles are laid out in 848x636 pixels and scaled by the ratios; the ones measured from
	/// Screen.width stay aligned to the right edge. At 1696x1272 the pause button becomes
	/// (54,34,100,110).
	/// </summary>
	private void DefineRectangles()
	{


		mrectPauseBtn = new Rect(new Vector2((27 * mfWidthRatio), (17 * mfHeightratio)), new Vector2((50 * mfWidthRatio), (55 * mfHeightratio)));

		mrectRetryBtn = new Rect(new Vector2((90 * mfWidthRatio), (17 * mfHeightratio)), new Vector2((50 * mfWidthRatio), (55 * mfHeightratio)));

		rectListBox = new Rect(rectListBox.x * WidthRatio, rectListBox.y * HeightRatio, rectListBox.width * WidthRatio, rectListBox.height * HeightRatio);

		rectRestart = new Rect(new Vector2(Screen.width - (85f * WidthRatio), 0), new Vector2(85f * WidthRatio, 60f * HeightRatio));

		rectPause = new Rect(new Vector2(Screen.width - (85f * WidthRatio), (60f * HeightRatio))
		                     , new Vector2(85f * WidthRatio, 60f * HeightRatio));

		rectSave = new Rect(new Vector2(Screen.width - (157f * WidthRatio), 0), new Vector2(70f * WidthRatio, 60f * HeightRatio));

		rectLoadLevel = new Rect(new Vector2(Screen.width - (260f * WidthRatio), 0), new Vector2(100f * WidthRatio, 60f * HeightRatio));

		rectDestroy = new Rect(new Vector2(Screen.width - (80f * WidthRatio), Screen.height - (60f * HeightRatio)), new Vector2(80f * WidthRatio, 60f * HeightRatio));

		// Uses rectListBox after it has been scaled above, so it sits directly to the right of the
		// list box.
		rectCreate = new Rect(new Vector2(rectListBox.x + rectListBox.width, rectListBox.y), new Vector2(rectListBox.width, rectListBox.height));

		rectNumberOfBalls = new Rect(new Vector2(100f * WidthRatio, 0f), new Vector2(30f * WidthRatio, 30f * HeightRatio));

		rectGoalsNeedtoDone = new Rect(new Vector2(150f * WidthRatio, 20f), new Vector2(55f * WidthRatio, 30f * HeightRatio));

		rectLevelNumber = new Rect(new Vector2(Screen.width - (295f * WidthRatio), 10f), new Vector2(30f * WidthRatio, 30f * HeightRatio));

		rectRetryOnLevelComplete = new Rect(new Vector2((Screen.width / 2) - (150f * WidthRatio), (Screen.height / 2)), new Vector2(150f * WidthRatio, 70f * HeightRatio));

		rectLoadNextOnLevelComplete = new Rect(new Vector2((Screen.width / 2), Screen.height / 2), new Vector2(150f * WidthRatio, 70f * HeightRatio));

		rectRetryOnLevelFailed = new Rect((new Vector2((Screen.width / 2) - (150f * WidthRatio), (Screen.height / 2))), new Vector2(300f * WidthRatio, 70f * HeightRatio));

		rectLevelCompleteLabel = new Rect(new Vector2((Screen.width / 2) - (100f * WidthRatio), (Screen.height / 2) - (50)), new Vector2(200f * WidthRatio, 50f * HeightRatio));

		rectLevelFailedLabel = new Rect(new Vector2((Screen.width / 2) - (100f * WidthRatio), (Screen.height / 2) - (50)), new Vector2(200f * WidthRatio, 50f * HeightRatio));

		rectNextButton = new Rect(new Vector2(Screen.width - (350f * WidthRatio), 10f * HeightRatio), new Vector2(50f * WidthRatio, 40f * HeightRatio));

		rectPrevButton = new Rect(new Vector2(Screen.width - (400f * WidthRatio), 10f * HeightRatio), new Vector2(50f * WidthRatio, 40f * HeightRatio));

		rectLeftArrow = new Rect(new Vector2(0f, Screen.height - (70f * HeightRatio)), new Vector2(70f * WidthRatio, 70f * HeightRatio));

		rectRightArrow = new Rect(new Vector2(140f * WidthRatio, Screen.height - (70f * HeightRatio)), new Vector2(70f * WidthRatio, 70f * HeightRatio));

		rectUpArrow = new Rect(new Vector2(70f * WidthRatio, Screen.height - (140f * HeightRatio)), new Vector2(70f * WidthRatio, 70f * HeightRatio));

		rectDownArrow = new Rect(new Vector2(0f * WidthRatio, Screen.height - (70f * HeightRatio)), new Vector2(70f * WidthRatio, 70f * HeightRatio));

		rectRotateLeft = new Rect(new Vector2(215f * WidthRatio, Screen.height - (50f * HeightRatio)), new Vector2(50f * WidthRatio, 50f * HeightRatio));

		rectRotateRight = new Rect(new Vector2(270f * WidthRatio, Screen.height - (50f * HeightRatio)), new Vector2(50f * WidthRatio, 50f * HeightRatio));

		rectUnSelect = new Rect(new Vector2(Screen.width - (140f * WidthRatio), (Screen.height - 60f * HeightRatio)), new Vector2(60f * WidthRatio, 60f * HeightRatio));

		rectCleanLevel = new Rect(new Vector2(Screen.width - (170f * WidthRatio), (60f * (HeightRatio))), new Vector2(85 * WidthRatio, 60f * HeightRatio));

		rectModeButton = new Rect(new Vector2(Screen.width - (255f * WidthRatio), (60f * (HeightRatio))), new Vector2(85 * WidthRatio, 60f * HeightRatio));

	}


	/// <summary>
	/// Returns false without touching the scene when piLevel is above NumberOfLevels; otherwise the
	/// result comes from LevelManager. Level 15, for example, plays the forest music and builds
	/// platform 1.
	/// </summary>
	public bool LoadLevel(int piLevel)
	{
		bool isLevelLoaded = false;

		// Levels of 0 or below pass this test, change no music, and still build platform 0.
		if (piLevel <= NumberOfLevels)
		{
			if (piLevel >= 1 && piLevel <= 10)
			{
				PlayCityMusic();
			}
			else if (piLevel >= 11 && piLevel <= 20)
			{
				PlayForestMusic();
			}
			else if (piLevel >= 21 && piLevel <= 30)
			{
				PlayNightMusic();
			}
			else if (piLevel >= 31 && piLevel <= NumberOfLevels)
			{
				PlayCityMusic();
			}

			// The old platform is looked up before the new one is created; in the other order, new
			// pieces tagged Platform would be found and destroyed too.
			DestroyPlatform();

			CreatePlatform(piLevel);

			DestroyAllObjects();

			// Called after the objects are cleared and before LevelNumber is set, because it also
			// zeroes the ball count and the target score.
			ResetValues();

			LevelNumber = piLevel;

			// These calls come before the null check, so the gameplay screen must already be set
			// up.
			mGamePlayHandler.UpdateLevelText(LevelNumber);

			mGamePlayHandler.UpdateScoreText(Score);

			mGamePlayHandler.EnableBalls();

			if (mGamePlayHandler != null)
			{
				mGamePlayHandler.SetOriginalImage();
				mGamePlayHandler.EnablePauseRetryButton();
				mGamePlayHandler.DisableTextAndHelp();
			}
			isLevelLoaded = mLevelManager.LoadLevel(LevelNumber);

			// Runs after LevelManager.LoadLevel returns, so it shows whatever target score that
			// call leaves; ResetValues had set it to 0.
			mGamePlayHandler.UpdateTargetScoreText(ScoreNeededToCompleteTheLevel);
		
		
		}

		return isLevelLoaded;
	}
	#endregion


	#region Audio_Controls

	/// <summary>
	/// Does nothing when music is disabled. Otherwise it swaps from the scene track to the main
	/// track and restarts the main track only if it is stopped.
	/// </summary>
	public void PlayMusic()
	{
		if (DataHandler.GetMusicStatus() == true)
		{
			_asSceneMusic.mute = true;
			_asMusic.mute = false;

			if (_asMusic.isPlaying == false)
			{
				_asMusic.Play();
			}
		}
	}

	public void PlaySceneMusic()
	{
		if (DataHandler.GetMusicStatus() == true)
		{
			_asSceneMusic.mute = false;
		
			if (_asSceneMusic.isPlaying == false)
			{
				_asSceneMusic.Play();
			}
		}
	}

	/// <summary>
	/// The level-band tracks each set their clip and restart the scene source every time, even if
	/// it is already playing.
	/// </summary>
	public void PlayCityMusic()
	{
		if (DataHandler.GetMusicStatus() == true)
		{
			_asMusic.mute = true;
			_asSceneMusic.clip = _aCity;
			_asSceneMusic.mute = false;
			_asSceneMusic.Play();
		}
	}

	public void PlayForestMusic()
	{
		if (DataHandler.GetMusicStatus() == true)
		{
			_asMusic.mute = true;
			_asSceneMusic.clip = _aForest;
			_asSceneMusic.mute = false;
			_asSceneMusic.Play();
		}
	}

	public void PlayNightMusic()
	{
		if (DataHandler.GetMusicStatus() == true)
		{
			_asMusic.mute = true;
			_asSceneMusic.clip = _aNight;
			_asSceneMusic.mute = false;
			_asSceneMusic.Play();
		}
	}

	/// <summary>
	/// Each sound wrapper below checks the sound setting and, if sound is on, forwards to
	/// PlayAudio.
	/// </summary>
	public void PlayThrowSound()
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayThrowSound();
		}
	}

	/// <summary>
	/// Mutes both sources whatever the music setting is.
	/// </summary>
	public void PauseMusic()
	{
		_asMusic.mute = true;
		_asSceneMusic.mute = true;
	}

	public void PlayClickSound()
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayClickSound();
		}
	}

	public void PlayGoldenBallSound()
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayGoldenBallSound();
		}
	}

	public void PlayPostStandFrontSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayPostStandFrontSound(pfVolume);
		}
	}

	public void PlayBallThroughPostStandSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayBallThroughPostStandSound(pfVolume);
		}
	}

	public void PlayWoodBoxHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayWoodBoxHitSound(pfVolume);
		}
	}

	public void PlayLightStandHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayLightStandHitSound(pfVolume);
		}
	}

	public void PlayGroundHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayGroundHitSound(pfVolume);
		}
	}

	public void PlayPostStandHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayPostStandHitSound(pfVolume);
		}
	}

	public void PlayAeroplaneHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayAeroplaneHitSound(pfVolume);
		}
	}

	public void PlayBalloonCraneRopeHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayBalloonCraneRopeHitSound(pfVolume);
		}
	}

	public void PlayBirdHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayBirdHitSound(pfVolume);
		}
	}

	/// <summary>
	/// Plays the post stand hit clip.
	/// </summary>
	public void PlayHangingWeightHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayPostStandHitSound(pfVolume);
		}
	}

	public void PlayMoonHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayMoonHitSound(pfVolume);
		}
	}

	public void PlayTreeHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayTreeHitSound(pfVolume);
		}
	}

	/// <summary>
	/// Plays the tree hit clip.
	/// </summary>
	public void PlayBalloonHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayTreeHitSound(pfVolume);
		}
	}

	public void PlayGoldenBallHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayGoldenBallHitSound(pfVolume);
		}
	}

	public void PlayRoofHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayRoofHitSound(pfVolume);
		}
	}

	public void PlaySideBoundryHitSound(float pfVolume)
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlaySideBoundryHitSound(pfVolume);
		}
	}

	public void PlayCarHitSound(float pfVolume)
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayCarHitSound(pfVolume);
		}
	}

	public void PlayCraneHitSound(float pfVolume)
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayCraneHitSound(pfVolume);
		}
	}

	public void PlayBinHitSound(float pfVolume)
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayBinHitSound(pfVolume);
		}
	}

	public void PlayPumpkinHitSound(float pfVolume)
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayPumpkinHitSound(pfVolume);
		}
	}

	public void PlayFenceHitSound(float pfVolume)
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayFenceHitSound(pfVolume);
		}
	}

	public void PlayHappySound(float pfVolume)
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayHappySound(pfVolume);
		}
	}

	public void PlaySadSound(float pfVolume)
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlaySadSound(pfVolume);
		}
	}

	public void PlayIronGateHitSound(float pfVolume)
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayIronGateHitSound(pfVolume);
		}
	}

	public void PlayStar1Sound()
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayStar1Sound();
		}
	}

	public void PlayStar2Sound()
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayStar2Sound();
		}
	}

	public void PlayStar3Sound()
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayStar3Sound();
		}
	}

	public void PlayTitleSound() 
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayTitleSound();
		}
	}

	public void PlayCharacterSound() 
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayCharacterSound();
		}
	}

	public void PlayPlayTextSound() 
	{
		if(DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayPlayTextSound();
		}
	}

	public void PlayPopupSound()
	{
		if (DataHandler.GetSoundStatus() == true)
		{
			mscrPlayAudio.PlayPopupSound();
		}
	}
	#endregion

	#region Advertisement_Controls

	/// <summary>
	/// Ad requests go through the ExternalInterfaceHandler singleton only while ads have not been
	/// removed.
	/// </summary>
	public void ShowBottomBannerAds()
	{
		if(DataHandler.GetAdsRemoved() == false)
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null) ;
	}

	public void ShowTopBannerAds()
	{
		if(DataHandler.GetAdsRemoved() == false)
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null) ;
	}

	public void InvokeFullScreenAds()
	{
		// Invoke looks the method up by its name string, so renaming ShowFullScreenAds stops this
		// silently; nothing shown here cancels it.
		Invoke ("ShowFullScreenAds", _fFullScreenAdsDelay);
	}

	public void ShowFullScreenAds()
	{
		if(DataHandler.GetAdsRemoved() == false)
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, string.Empty, null);
	}

	public void HideBannerAds()
	{
		if(DataHandler.GetAdsRemoved() == false)
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
	}

	public void HideFullScreenAds()
	{
		if(DataHandler.GetAdsRemoved() == false)
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_FullScreen_Ads, string.Empty, null);
	}
	#endregion

	#region Prefabs_Handling
	public void InitializeSceneManager()
	{
		moScreenManager = (GameObject)Instantiate(_oScreenManager, Vector3.zero, Quaternion.identity);
	}

	public void InitializeGamePlaySceneManagerMethod()
	{
		StartCoroutine(InitializeGamePlaySceneManager());
	}

	/// <summary>
	/// WaitForSeconds resumes on a later frame, so the new screen gets a frame to set itself up.
	/// Instantiate adds "(Clone)" to the name, so the prefab must be named GamePlayScreen for Find
	/// to succeed.
	/// </summary>
	public IEnumerator InitializeGamePlaySceneManager()
	{
		moGamePlayScreenManager = (GameObject)Instantiate(_oGamePlayScreenManager, Vector3.zero, Quaternion.identity);
		yield return new WaitForSeconds(0.000001f);

		mGamePlayHandler = GameObject.Find("GamePlayScreen(Clone)").GetComponent<GamePlayHandler>();
	}

	/// <summary>
	/// Only acts if a gameplay screen exists. It clears the level, closes the screen, and drops
	/// both references, so the screen must be set up again before the next LoadLevel.
	/// </summary>
	public void DestroyGamePlayScreen()
	{
		if(moGamePlayScreenManager)
		{
			DestroyAllObjects();
			DestroyPlatform();
			moGamePlayScreenManager.GetComponent<ScreenManager>().closeScreenManager();
			mGamePlayHandler = null;
			moGamePlayScreenManager = null;
		}
	}

	/// <summary>
	/// Saves the ball's state first, which needs moBall. Setting IsPaused stops Update's input
	/// handling, and the existing screen manager is replaced with one showing the paused screen.
	/// </summary>
	public void InitializePausedPopUp()
	{
		SaveBallVelocityAndPosition();
		if (moScreenManager)
		{
			Destroy(moScreenManager);
		}
		IsPaused = true;
		moScreenManager = (GameObject)Instantiate(_oScreenManager, Vector3.zero, Quaternion.identity);
		moScreenManager.GetComponent<ScreenManager>().LoadScreen("PausedScreen");

		InvokeFullScreenAds();
	}

	private void InitializeAcievementPopUp()
	{
		
	}

	/// <summary>
	/// The state is read before the body is made kinematic, so resuming can put back the real flag
	/// and velocity.
	/// </summary>
	private void SaveBallVelocityAndPosition()
	{
		mbBallKinematicStatus = moBall.GetComponent<Rigidbody2D>().isKinematic;
		mv2PosWhilePlaying = moBall.transform.position;
		mv2VelocityWhilePlaying = moBall.GetComponent<Rigidbody2D>().velocity;
		moBall.GetComponent<Rigidbody2D>().isKinematic = true;
	}

	/// <summary>
	/// Restores the kinematic flag and the velocity and clears the pause; Play calls it one second
	/// after resuming.
	/// </summary>
	private void SetBallVelocityAndPosition()
	{
		IsPaused = false;
		moBall.GetComponent<Rigidbody2D>().isKinematic = mbBallKinematicStatus;
		moBall.GetComponent<Rigidbody2D>().velocity = mv2VelocityWhilePlaying;
	}

	public void InitializeLevelCompletedPopUp()
	{
		moScreenManager = (GameObject)Instantiate(_oScreenManager, Vector3.zero, Quaternion.identity);
		moScreenManager.GetComponent<ScreenManager>().LoadScreen("LevelCompleteScreen");
	}

	public void InitializeLevelFailedPopUp()
	{
		moScreenManager = (GameObject)Instantiate(_oScreenManager, Vector3.zero, Quaternion.identity);
		moScreenManager.GetComponent<ScreenManager>().LoadScreen("LevelFailedScreen");
	}
	#endregion


	#region GamePlay_Handling
	/// <summary>
	/// Levels map to platforms in bands of ten: 1 to 10 give 0, 11 to 20 give 1, 21 to 30 give 2,
	/// and 31 up to NumberOfLevels give 3. Any other value keeps 0.
	/// </summary>
	private void CreatePlatform(int piLevel)
	{
		int liPlatform = 0;
		if (piLevel >= 1 && piLevel <= 10)
		{
			liPlatform = 0;
		}

		else if (piLevel >= 11 && piLevel <= 20)
		{
			liPlatform = 1;
		}

		else if (piLevel >= 21 && piLevel <= 30)
		{
			liPlatform = 2;
		}

		else if (piLevel >= 31 && piLevel <= NumberOfLevels)
		{
			liPlatform = 3;
		}

		Vector3 v3BaseScale = _oArrBase[liPlatform].transform.localScale;

		//Ground
		GameObject oObjCreate = (GameObject)Instantiate(_oArrBase[liPlatform], new Vector3(0, 0, 0), Quaternion.AngleAxis(180, Vector3.up));
		float lfScaleCamera = (Camera.main.orthographicSize * Camera.main.aspect) / 10.24f;
		// The ground is stretched to the camera's half-width divided by 10.24 and centred on the
		// field.
		oObjCreate.transform.localScale = new Vector3(lfScaleCamera, 2.36f, v3BaseScale.z);
		oObjCreate.transform.position = new Vector3(HorizontalSize / 2f, 2.81f, 0f);
		oObjCreate.name = _oArrBase[liPlatform].name;

		//Boundry Left
		oObjCreate = (GameObject)Instantiate(_oBoundry, new Vector3(0, 0, 0), Quaternion.identity);
		oObjCreate.transform.localScale = new Vector3(1f, VerticalSize * 6f, 1f);
		// Each wall sits just outside the camera's view, with its bottom on y 0. With
		// HorizontalSize 40, a half-width of 20 and VerticalSize 30, the left wall is at x -0.5,
		// the right wall at x 40.5, and both are 180 tall with y 90.
		oObjCreate.transform.position = new Vector3(HorizontalSize / 2f - Camera.main.orthographicSize * Camera.main.aspect - oObjCreate.transform.localScale.x / 2f, oObjCreate.transform.localScale.y / 2f, 0f);
		// Layer 9 is one of the layers Start tells to ignore certain collisions.
		oObjCreate.layer = 9;
		oObjCreate.name = "LeftBoundry";

		//Boundry right
		oObjCreate = (GameObject)Instantiate(_oBoundry, new Vector3(0, 0, 0), Quaternion.identity);
		oObjCreate.transform.localScale = new Vector3(1f, VerticalSize * 6f, 1f);
		oObjCreate.transform.position = new Vector3(HorizontalSize / 2f + Camera.main.orthographicSize * Camera.main.aspect + oObjCreate.transform.localScale.x / 2f, oObjCreate.transform.localScale.y / 2f, 0f);
		oObjCreate.layer = 9;
		oObjCreate.name = "RightBoundry";

		//BackGround
		GameObject oBackGround = (GameObject)Instantiate(_oArrBackGround[liPlatform], new Vector3(HorizontalSize / 2f, VerticalSize / 2f, 2f), Quaternion.AngleAxis(180, Vector3.up));
		lfScaleCamera = (Camera.main.orthographicSize * Camera.main.aspect) / 10.24f;
		oBackGround.transform.localScale = new Vector3(lfScaleCamera, 2.34635f, 1f);
		oBackGround.name = _oArrBackGround[liPlatform].name;

		//Cloud
		if (liPlatform == 0 || liPlatform == 1)
		{
			//Single Cloud
			Instantiate(_oCloud1, new Vector3(HorizontalSize / 2f - HorizontalSize, 27.8f), Quaternion.identity);
			Instantiate(_oCloud2, new Vector3(HorizontalSize / 2f, 27.8f), Quaternion.identity);
			// Three clouds are placed one field-width apart, at -HS/2, HS/2 and 3HS/2, for
			// platforms 0 and 1 only.
			Instantiate(_oCloud1, new Vector3(HorizontalSize / 2f + HorizontalSize, 27.8f), Quaternion.identity);
		}


		//Background Effcts
		switch (liPlatform)
		{
			case 0:
				oBackGround = (GameObject)Instantiate(_oArrBGEffects[liPlatform], new Vector3(HorizontalSize / 2f, VerticalSize, -1f), Quaternion.AngleAxis(180, Vector3.up));
				// Each effect strip spans the camera's full width. Platform 2's effect is centred
				// and as tall as the field; the other platforms get a strip one unit tall at the
				// top.
				oBackGround.transform.localScale = new Vector3((Camera.main.orthographicSize * Camera.main.aspect) * 2, 1f, 1f);
				oBackGround.name = _oArrBGEffects[liPlatform].name;
				break;

			case 1:
				oBackGround = (GameObject)Instantiate(_oArrBGEffects[liPlatform], new Vector3(HorizontalSize / 2f, VerticalSize, -1f), Quaternion.AngleAxis(180, Vector3.up));
				oBackGround.transform.localScale = new Vector3((Camera.main.orthographicSize * Camera.main.aspect) * 2, 1f, 1f);
				oBackGround.name = _oArrBGEffects[liPlatform].name;
				break;

			case 2:
				oBackGround = (GameObject)Instantiate(_oArrBGEffects[liPlatform], new Vector3(HorizontalSize / 2f, VerticalSize / 2f, -1), Quaternion.AngleAxis(180, Vector3.up));
				oBackGround.transform.localScale = new Vector3((Camera.main.orthographicSize * Camera.main.aspect) * 2, VerticalSize, 1f);
				oBackGround.name = _oArrBGEffects[liPlatform].name;
				break;

			case 3:
				oBackGround = (GameObject)Instantiate(_oArrBGEffects[liPlatform], new Vector3(HorizontalSize / 2f, VerticalSize + 1f, -1f), Quaternion.AngleAxis(180, Vector3.up));
				oBackGround.transform.localScale = new Vector3((Camera.main.orthographicSize * Camera.main.aspect) * 2, 1f, 1f);
				oBackGround.name = _oArrBGEffects[liPlatform].name;
				break;

			default:
				break;
		}
	}

	public void AssignPlayer(GameObject pObj)
	{
		this.moPlayer = pObj;
	}

	public void AssignBall(GameObject pObj)
	{
		this.moBall = pObj;
	}

	private void HandleMouseButtonInEditMode()
	{			
		// Acts only when no IMGUI control owns the mouse, so clicks on GUI buttons do not select
		// scene objects.
		if (Input.GetMouseButtonDown(0) && GUIUtility.hotControl == 0)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			Collider2D mouseCollider = Physics2D.GetRayIntersection(ray, 100f).collider;
			
			// Unity's bool conversion of a Collider2D is false for both null and destroyed
			// objects.
			if (mouseCollider == true)
			{
				if (mbIsPlayMode == false)
				{
					if (mouseCollider.transform.tag == "Object" || mouseCollider.transform.name == "HangingBase")
					{
						Vector3 v3MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						
						if(mouseCollider.transform.name == "HangingBase")
						{
							// A hit on a part named HangingBase selects the object two levels up
							// its hierarchy.
							moSlectedObject = mouseCollider.transform.parent.parent.gameObject;
						}
						else
						{
							moSlectedObject = mouseCollider.transform.gameObject;
						}
						
						((IObject)moSlectedObject.GetComponent(typeof(IObject))).OnSelect();
						
						mfOffsetX = v3MousePos.x - moSlectedObject.transform.position.x;
						mfOffsetY = v3MousePos.y - moSlectedObject.transform.position.y;
					}


					
				}

			}
			else
			{
				// A click on empty space clears the selection, but only if it is tagged Object; a
				// click on an untagged collider leaves it selected.
				if (moSlectedObject != null && moSlectedObject.tag == "Object")
				{
					((IObject)moSlectedObject.GetComponent(typeof(IObject))).OnUnSelect();
					
					moSlectedObject = null;
				}
			}
		}
		
		
		if (Input.GetMouseButton(0) && GUIUtility.hotControl == 0)
		{
			if(moSlectedObject != null)
			{
				Vector3 v3MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// z is forced to 0 so the object stays on the 2D gameplay plane.
				moSlectedObject.transform.position = new Vector3(v3MousePos.x - mfOffsetX, v3MousePos.y - mfOffsetY,
			                                                0);
			}
		}
	}

	/// <summary>
	/// Needs a ball. A touch begins the aim, movement draws the preview, and lifting the finger
	/// throws, once per ball because of IsForceApplied.
	/// </summary>
	private void HandleMouseButton()
	{
		if(moBall != null)
		{
			if (Input.touchCount >= 1)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					if (IsForceApplied == false)
					{
						moSlectedBall = moBall;
						posBallStart = moSlectedBall.transform.position;
						posTouchStart = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
						// A touch lifted without moving throws with no force, not the last throw's.
						force = Vector2.zero;

					}

				}
				
				if (Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					// Release makes the body non-kinematic, so the preview is drawn only before
					// the throw.
					if (moSlectedBall != null && moSlectedBall.GetComponent<Rigidbody2D>().isKinematic == true)
					{
						Vector3 posTouchMoved = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
						
						// The force points from the current touch back to its start, so pulling
						// back aims forward.
						force = new Vector3(posTouchStart.x - posTouchMoved.x, posTouchStart.y - posTouchMoved.y).normalized;
						
						float fDistance = Vector3.Distance(posTouchStart, posTouchMoved);
						
						// A drag past the limit reuses the last distance within range rather than
						// the limit itself. From (10,5) to (7,1) the direction is (0.6,0.8) and
						// the distance is 5; with a limit of 6 the force becomes (27,36).
						if (fDistance > _fForceMagnitude)
						{
							fDistance = mfPrevDistance;
						}
						else
						{
							mfPrevDistance = fDistance;
						}
						
						force = force * fDistance * 9f;
						
						if (moPlayer != null)
						{
							if (force.x >= 0)
							{
								moPlayer.GetComponent<Player>().ChangePositionAndOrientation(true);
							}
							else
							{
								moPlayer.GetComponent<Player>().ChangePositionAndOrientation(false);
							}
						}
						
						
						// Old dots are destroyed and 10 new ones are drawn, each 1/8 smaller than
						// the last, so the tenth is 1.125 below the prefab scale.
						Vector3[] arrTrajectoryPoints = GetTrajectoryPoints(posBallStart, force);
						
						GameObject[] arrObj = GameObject.FindGameObjectsWithTag("PathMaker");
						
						foreach (GameObject obj in arrObj)
						{
							Destroy(obj);
						}
						
						Vector2 v2LocalScale = _oPathMaker.transform.localScale;
						
						for (int liCounter = 0; liCounter < arrTrajectoryPoints.Length; liCounter++)
						{
							GameObject oDotDown = (GameObject)Instantiate(_oPathMaker, arrTrajectoryPoints[liCounter], Quaternion.identity);
							oDotDown.transform.localScale = new Vector3(v2LocalScale.x - (liCounter / 8f), v2LocalScale.y - (liCounter / 8f), 1f);
						}
						
					}
				}

				if (Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					if (moSlectedBall != null)
					{
						if (IsForceApplied == false)
						{
							// The previous throw's kept path is replaced by the current preview
							// dots, so the last aimed path stays on screen.
							GameObject[] arrObj = GameObject.FindGameObjectsWithTag("PathMakerStay");
							
							foreach (GameObject obj in arrObj)
							{
								Destroy(obj);
							}
							
							arrObj = GameObject.FindGameObjectsWithTag("PathMaker");
							
							foreach (GameObject obj in arrObj)
							{
								GameObject oDotDown = (GameObject)Instantiate(_oPathMakerStay, obj.transform.position, Quaternion.identity);
								oDotDown.transform.localScale = obj.transform.localScale;
								
								Destroy(obj);
							}
							
							
							
							if (moPlayer != null)
							{
								// The animation speed argument is 0.6 divided by the force
								// magnitude; zero force would give infinity, so 0.001 is used
								// instead.
								if (0.6f / Mathf.Sqrt(force.x * force.x + force.y * force.y) != float.PositiveInfinity)
								{
									moPlayer.GetComponent<Player>().PlayThrowAnimation(0.6f / Mathf.Sqrt(force.x * force.x + force.y * force.y));
								}
								else
								{
									moPlayer.GetComponent<Player>().PlayThrowAnimation(0.001f);
								}
							}
							
							moSlectedBall.GetComponent<Rigidbody2D>().isKinematic = false; 
							
							moSlectedBall.GetComponent<Rigidbody2D>().velocity = force; 
							

							
							miBallThrown++;
							
							// The count is raised before the HUD call, so the first throw disables
							// ball 1.
							mGamePlayHandler.DisableBall(miBallThrown);
							
							IsForceApplied = true;
							
						}
						
					}
					
				}
			}
		}
	}



	/// <summary>
	/// With a goal and a low score, the failed text plays; then, unless this was the third throw,
	/// the last branch zeroes Score and GoalDone. With a goal and enough score the level completes.
	/// Three throws without success end it as failed.
	/// </summary>
	public void DeclareDecision()
	{



		if ((GoalDone == 1) && (Score < ScoreNeededToCompleteTheLevel))
		{
			mGamePlayHandler.PlayFailedText();
		}

		if ((GoalDone == 1) && (Score >= ScoreNeededToCompleteTheLevel))
		{
			// Bonus labels are placed at fixed pixel x values (803 and 763) that are not scaled by
			// the screen ratios, 42 pixels from the top.
			Vector3 v3Pos = Camera.main.ScreenToWorldPoint(new Vector2(803f, Screen.height - 42));

			// With _iBall2Score 100, _iBall3Score 200, a score of 500 and one throw, the score
			// becomes 800 and the level earns 3 stars.
			if (BallThrown == 1)
			{
				Vector3 v3Pos2 = Camera.main.ScreenToWorldPoint(new Vector2(763f, Screen.height - 42));
				Score = Score + _iBall2Score;
				InstantiateText(new Vector3(v3Pos2.x, v3Pos2.y, -1), _iBall2Score);

				Score = Score + _iBall3Score;
				InstantiateText(new Vector3(v3Pos.x, v3Pos.y, -1), _iBall3Score);

				UpdateScoreText();
			}
			else if (BallThrown == 2)
			{
				Score = Score + _iBall3Score;
				InstantiateText(new Vector3(v3Pos.x, v3Pos.y, -1), _iBall3Score);

				UpdateScoreText();
			}

			StarAchieved = 4 - BallThrown;

			// Stars, the highest completed level and the best score are each saved only when they
			// beat the stored value.
			if (StarAchieved > DataHandler.GetLevelStar(LevelNumber))
			{
				DataHandler.SetLevelStar(LevelNumber, StarAchieved);
			}

			if (moPlayer != null)
			{
				// The completion flag, which ShowPopUp and PlayPlayerEmotion read, is set only
				// when a player exists.
				IsLevelCompleted = true;
			}

			mGamePlayHandler.SetSameImage();
			mGamePlayHandler.DisablePauseRetryButton();

			if (LevelNumber > DataHandler.GetLevelCompleted())
			{
				DataHandler.SetLevelCompleted(LevelNumber);
			}

			if (Score > DataHandler.GetLevelBestScore(LevelNumber))
			{
				DataHandler.SetLevelBestScore(LevelNumber, Score);
			}

			int liGoldenBallCollected = 0;

			if (liGoldenBallCollected > DataHandler.GetLevelStar(LevelNumber))
			{
				DataHandler.SetLevelStar(LevelNumber, liGoldenBallCollected);
			}

			mFocusPlayer.FocusPlayerObject();
		}
		else if (BallThrown == 3)
		{
			Score = 0;
			UpdateScoreText();
			if (moPlayer != null)
			{
				IsLevelFailed = true;
			}
			mGamePlayHandler.DisablePauseRetryButton();
			mGamePlayHandler.SetSameImage();
			mFocusPlayer.FocusPlayerObject();
		}

		else
		{
			Score = 0;
			GoalDone = 0;
			UpdateScoreText();
		}
	}

	/// <summary>
	/// A full-screen ad is scheduled even when neither result flag is set.
	/// </summary>
	public void ShowPopUp()
	{
		if (IsLevelCompleted == true)
		{
			InitializeLevelCompletedPopUp();
		}
		
		else if (IsLevelFailed == true)
		{
			InitializeLevelFailedPopUp();
		}

		InvokeFullScreenAds();
	}

	/// <summary>
	/// Requires moPlayer whenever one of the result flags is set.
	/// </summary>
	public void PlayPlayerEmotion()
	{
		if (IsLevelCompleted == true)
		{
			PlayHappySound(1f);
			moPlayer.GetComponent<Player>().PlayHappyAnimation();
		}
		
		else if (IsLevelFailed == true)
		{
			PlaySadSound(1f);
			moPlayer.GetComponent<Player>().PlaySadAnimation();
		}


	}

	#endregion

	#region Object_ControlHandler

	/// <summary>
	/// Spawns the prefab at the camera's x position, 2 units below the top of the view. The clone
	/// is renamed to the prefab name because the code elsewhere matches on names such as
	/// HangingBase.
	/// </summary>
	public void InstantiateObject(int piIndex)
	{

		Vector3 posCameraCenter = Camera.main.transform.position;

		Vector3 posCamera = new Vector3(posCameraCenter.x, posCameraCenter.y + Camera.main.orthographicSize - 2, posCameraCenter.z);

		GameObject oObjCreate = (GameObject)Instantiate(objects[piIndex], new Vector3(posCamera.x, posCamera.y, 0), Quaternion.identity);
		oObjCreate.name = objects[piIndex].name;
		((IObject)oObjCreate.GetComponent(typeof(IObject))).SwitchToEditMode();

		// Index 19 (the ball prefab) is spawned together with index 20 at the same point.
		if(piIndex == 19)
		{
			oObjCreate = (GameObject)Instantiate(objects[20], new Vector3(posCamera.x, posCamera.y, 0), Quaternion.identity);
			oObjCreate.name = objects[20].name;
			((IObject)oObjCreate.GetComponent(typeof(IObject))).SwitchToEditMode();
		}
	}

	public void InstantiateBallNew()
	{
		if(moPlayer != null)
		{
			moPlayer.GetComponent<Player>().PlayHoldIdleAnimation();
		}

		// Clears the throw lock so the next touch can aim. The previous ball is not destroyed
		// here; moBall just moves to the new one.
		IsForceApplied = false;
		
		GameObject oObjCreate = (GameObject)Instantiate(objects[19], new Vector3(mv2PosBall.x, mv2PosBall.y, 0), Quaternion.identity);
		oObjCreate.name = objects[19].name;
		moBall = oObjCreate;
		
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so destroyed objects can still be found with
	/// tag lookups during this frame. The pending help timers are cancelled so they do not fire
	/// into the next level.
	/// </summary>
	public void DestroyAllObjects()
	{
		GameObject[] objDel = GameObject.FindGameObjectsWithTag("Object");
		
		foreach (GameObject obj in objDel)
		{
			Destroy(obj);
		}

		objDel = GameObject.FindGameObjectsWithTag("ScoreText");
		
		foreach (GameObject obj in objDel)
		{
			Destroy(obj);
		}

		objDel = GameObject.FindGameObjectsWithTag("PathMaker");
		
		foreach (GameObject obj in objDel)
		{
			Destroy(obj);
		}
		
		objDel = GameObject.FindGameObjectsWithTag("PathMakerStay");
		
		foreach (GameObject obj in objDel)
		{
			Destroy(obj);
		}

		if(moHandPointer!= null)
		{
			Destroy(moHandPointer);
		}

		CancelInvoke("ShowTargetTextHelp");
		CancelInvoke("ShowHandPointer");

	}

	public void DestroyPlatform()
	{
		GameObject[] objDel = GameObject.FindGameObjectsWithTag("Platform");
		
		foreach (GameObject obj in objDel)
		{
			Destroy(obj);
		}
	}
	#endregion
	#region Helper_Method_Controller



	/// <summary>
	/// Uses the same field as IsPaused, so it blocks input for half a second and then clears the
	/// pause whatever set it.
	/// </summary>
	IEnumerator PauseMouseHandle()
	{
		mbPause = true;
		yield return new WaitForSeconds(0.5f);
		mbPause = false;
	}

	/// <summary>
	/// Uses the projectile formula at times 0.08, 0.18 and so on up to 0.98. It takes only
	/// Physics2D.gravity's magnitude, with no body gravity scale or drag. For velocity (27,36) with
	/// gravity 9.81, the first point is offset by (2.16, 2.849).
	/// </summary>
	private Vector3[] GetTrajectoryPoints(Vector3 pStartPosition, Vector3 pVelocity)
	{
		float fVelocity = Mathf.Sqrt((pVelocity.x * pVelocity.x) + (pVelocity.y * pVelocity.y));
		float fAngle = Mathf.Rad2Deg * (Mathf.Atan2(pVelocity.y, pVelocity.x));
		float fTime = 0f;

		int liSteps = 10;

		Vector3[] arrPathMakers = new Vector3[liSteps];

		fTime += 0.08f;
		
		for (int i = 0; i < liSteps; i++)
		{
			float fX = fVelocity * fTime * Mathf.Cos(fAngle * Mathf.Deg2Rad);
			float fY = fVelocity * fTime * Mathf.Sin(fAngle * Mathf.Deg2Rad) - (Physics2D.gravity.magnitude * fTime * fTime) / 2.0f;
			
			arrPathMakers[i] = new Vector3(pStartPosition.x + fX, pStartPosition.y + fY, 0);

			fTime += 0.1f;
		}
		
		return arrPathMakers;
	}


	private void Pause()
	{
		mstrPausePlayButton = "Play";
		InitializePausedPopUp();
	}

	/// <summary>
	/// Resumes after one second; IsPaused stays true until then, so input stays blocked meanwhile.
	/// Both Invoke strings must match the method names.
	/// </summary>
	public void Play()
	{
		mstrPausePlayButton = "Pause";
		Invoke ("SetBallVelocityAndPosition", 1);
		Invoke("ResumeObjects", 1);
	}

	/// <summary>
	/// Every object tagged Object must carry an IObject component; otherwise the call on the null
	/// cast throws, here and in the three loops below.
	/// </summary>
	private void SwitchObjectsToPlayMode()
	{
		GameObject[] arrObjects = GameObject.FindGameObjectsWithTag("Object");

		foreach (GameObject obj in arrObjects)
		{
			((IObject)obj.GetComponent(typeof(IObject))).SwitchToPlayMode();
		}
	}

	private void SwitchObjectsToEditMode()
	{
		GameObject[] arrObjects = GameObject.FindGameObjectsWithTag("Object");

		foreach (GameObject obj in arrObjects)
		{
			((IObject)obj.GetComponent(typeof(IObject))).SwitchToEditMode();
		}
	}

	public void PauseObjects()
	{
		GameObject[] arrObjects = GameObject.FindGameObjectsWithTag("Object");

		foreach (GameObject obj in arrObjects)
		{
			((IObject)obj.GetComponent(typeof(IObject))).OnPause();
		}
	}

	public void ResumeObjects()
	{
		GameObject[] arrObjects = GameObject.FindGameObjectsWithTag("Object");

		foreach (GameObject obj in arrObjects)
		{
			((IObject)obj.GetComponent(typeof(IObject))).OnResume();
		}
	}

	public void SetBallPosition(Vector2 pv2Pos)
	{
		this.mv2PosBall = new Vector2(pv2Pos.x, pv2Pos.y);
	}

	public void InstantiateText(Vector2 pPos, int piScore)
	{
		GameObject oScore = (GameObject)Instantiate(_oScoreText, new Vector3(pPos.x, pPos.y, -1f), Quaternion.identity);

		ScoreAnimation scrScoreAnimation = oScore.GetComponent<ScoreAnimation>();

		scrScoreAnimation.Score = piScore;
	}

	public void UpdateScoreText()
	{
		mGamePlayHandler.UpdateScoreText(Score);
	}

	/// <summary>
	/// Update reads the starting alpha from the prefab's material, not from this field.
	/// </summary>
	private void ShowHandPointer()
	{
		mfHandAlpha = 0f;
		moHandPointer = (GameObject)Instantiate(_oHandPointer, mv2HandStart, Quaternion.identity);

		mbFadeInHand = true;
		mbIsHandInstruction = true;

	}


	/// <summary>
	/// The help text plays after 1 second and the hand appears after 4; DestroyAllObjects cancels
	/// both if the level is cleared first.
	/// </summary>
	public void CallShowHandPointer()
	{
		Invoke("ShowTargetTextHelp", 1f);
		Invoke("ShowHandPointer", 4f);
	}

	private void ShowTargetTextHelp()
	{
		mGamePlayHandler.PlayHelpAnimation();
	}
	#endregion
}
