/*
 * Builds the game's two scenes entirely in code and registers them with Engine by name, so that
 * loading a scene runs its build method. Small helpers stack on each other: Make creates a named
 * object with its components, Item adds a texture and entry and exit animations, Button and Toggle
 * add their state textures, and LevelObject and Platform tag an object and turn it into a prefab.
 * Set writes component fields by name through reflection, private ones included, which is how
 * every serialized value is supplied. BuildGameScene creates the scene's objects and prefabs first
 * and fills GameManager last, because its fields point at nearly all of them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's part: builds the game's scenes and prefabs in code, with the names, tags,
/// components and serialized values the scripts look for. Art is blank: named empty textures,
/// sprites and clips.
/// </summary>
public static class SceneBuilder
{
	#region Helpers
	/// <summary>
	/// A new object; under pParent it sits at pv3Local with scale pv3Scale.
	/// </summary>
	public static GameObject Make(string pName, GameObject pParent, Vector3 pv3Local, Vector3 pv3Scale, params Type[] pComponents)
	{
		GameObject lObject = new GameObject(pName);
		if (pParent != null)
		{
			// The parent is set before the local position and scale, so both are read relative to
			// the parent; with no parent the local position is the world position.
			lObject.transform.parent = pParent.transform;
		}
		lObject.transform.localPosition = pv3Local;
		lObject.transform.localScale = pv3Scale;
		foreach (Type lType in pComponents)
		{
			lObject.AddComponent(lType);
		}
		return lObject;
	}

	/// <summary>
	/// Sets serialized fields of the object's component T by name, as a scene file would.
	/// </summary>
	public static T Set<T>(GameObject pObject, params object[] pNamesAndValues) where T : Component
	{
		// An existing component is reused and only missing ones are added, so a second Set on the
		// same object and type changes just the fields it names and keeps the rest.
		T lComponent = pObject.GetComponent<T>() ?? pObject.AddComponent<T>();
		for (int li = 0; li < pNamesAndValues.Length; li += 2)
		{
			FieldInfo lField = null;
			// GetField does not return private fields that are declared on a base class, so the
			// search climbs from the runtime type through its bases until the name is found. The
			// name must exist somewhere in that chain.
			for (Type lType = lComponent.GetType(); lField == null; lType = lType.BaseType)
			{
				lField = lType.GetField((string)pNamesAndValues[li], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			// The boxed value must fit the field's type exactly, which is why float fields are
			// always given values such as 2f and never a bare 2.
			lField.SetValue(lComponent, pNamesAndValues[li + 1]);
		}
		return lComponent;
	}

	private static GameObject Prefab(GameObject pObject)
	{
		return Engine.MakePrefab(pObject);
	}

	private static T Asset<T>(string pName) where T : Object, new()
	{
		// Needs a parameterless constructor; the asset carries nothing but its name.
		T lAsset = new T();
		lAsset.name = pName;
		return lAsset;
	}

	private static Sprite[] Sprites(string pName, int piCount)
	{
		Sprite[] lSprites = new Sprite[piCount];
		for (int li = 0; li < piCount; li++)
		{
			// Names are numbered from 1, so Sprites("Net", 6) yields Net1 up to Net6.
			lSprites[li] = Asset<Sprite>(pName + (li + 1));
		}
		return lSprites;
	}

	private static AudioClip Clip(string pName)
	{
		AudioClip lClip = Asset<AudioClip>(pName);
		// Clips hold no audio data; the only things set are the name and a length of half a
		// second.
		lClip.length = 0.5f;
		return lClip;
	}

	private static Vector3 V(float pfX, float pfY)
	{
		return new Vector3(pfX, pfY, 0f);
	}

	private static Vector3 S(float pfSize)
	{
		// Scales x and y evenly and keeps z at 1.
		return new Vector3(pfSize, pfSize, 1f);
	}

	/// <summary>
	/// A screen item at viewport position pv3Pos and size pv3Size that grows in on entry and
	/// shrinks away on exit.
	/// </summary>
	private static GameObject Item(GameObject pScreen, string pName, Vector3 pv3Pos, Vector3 pv3Size, float pfDelay, params Type[] pComponents)
	{
		GameObject lItem = Make(pName, pScreen, pv3Pos, pv3Size, pComponents);
		Set<GUITexture>(lItem, "texture", Asset<Texture2D>(pName));
		// The entry animation grows the item from zero to full size in place; the exit animation
		// below does the reverse. Both wait for the same delay.
		Set<MenuItemEntryAnim>(lItem, "_StartScale", new Vector3(0f, 0f, 1f), "_EndScale", pv3Size, "_EndPos", pv3Pos, "_InitialStartDelay", pfDelay);
		Set<MenuItemExitAnim>(lItem, "_StartScale", pv3Size, "_EndScale", new Vector3(0f, 0f, 1f), "_EndPos", pv3Pos, "_InitialStartDelay", pfDelay);
		return lItem;
	}

	private static GameObject Button(GameObject pScreen, string pName, float pfX, float pfY, float pfDelay)
	{
		// Every button is 0.1 square, and its pressed texture is its name plus "Tap", so
		// PlayButton gets PlayButtonTap.
		GameObject lButton = Item(pScreen, pName, V(pfX, pfY), new Vector3(0.1f, 0.1f, 1f), pfDelay, typeof(GUIItemButton));
		Set<GUIItemButton>(lButton, "_texSelectedState", Asset<Texture2D>(pName + "Tap"));
		return lButton;
	}

	private static GameObject Toggle(GameObject pScreen, string pName, float pfX, float pfY, float pfDelay)
	{
		GameObject lToggle = Item(pScreen, pName, V(pfX, pfY), new Vector3(0.08f, 0.1f, 1f), pfDelay, typeof(GUIToggleButton));
		// The order is fixed: index 0 is the On texture and index 1 is the Off texture.
		Set<GUIToggleButton>(lToggle, "_TextureForState", new Texture[] { Asset<Texture2D>(pName + "On"), Asset<Texture2D>(pName + "Off") });
		return lToggle;
	}

	private static GameObject Label(GameObject pScreen, string pName, float pfX, float pfY)
	{
		// Unlike Item, a label gets no texture and no animations; the only component is the text.
		return Make(pName, pScreen, V(pfX, pfY), S(1f), typeof(GUIText));
	}

	/// <summary>
	/// A level object: tag Object, a body, a collider, a sprite and its script.
	/// </summary>
	private static GameObject LevelObject(string pName, Type pScript, float pfScale, params object[] pNamesAndValues)
	{
		GameObject lObject = Make(pName, null, Vector3.zero, S(pfScale), typeof(Rigidbody2D), typeof(Collider2D), typeof(SpriteRenderer), pScript);
		lObject.tag = "Object";
		// Bodies are kinematic, so they do not move under physics.
		lObject.rigidbody2D.isKinematic = true;
		// The script type is known only at run time, so Set is made generic by reflection. The
		// values array is passed as the single params argument, which keeps it from being spread
		// out; an empty array just leaves the script's defaults in place.
		typeof(SceneBuilder).GetMethod("Set").MakeGenericMethod(pScript).Invoke(null, new object[] { lObject, pNamesAndValues });
		return Prefab(lObject);
	}

	private static GameObject Part(GameObject pParent, string pName, Vector3 pv3Local, bool pbTrigger, params Type[] pComponents)
	{
		GameObject lPart = Make(pName, pParent, pv3Local, S(1f), pComponents);
		// Set adds a Collider2D and a Rigidbody2D when none were passed in, so every part ends up
		// with a collider and a kinematic body.
		Set<Collider2D>(lPart, "isTrigger", pbTrigger);
		Set<Rigidbody2D>(lPart, "isKinematic", true);
		return lPart;
	}

	private static GameObject Effect(string pName)
	{
		return Prefab(Make(pName, null, Vector3.zero, S(1f), typeof(SpriteRenderer)));
	}

	private static GameObject Platform(string pName, params Type[] pComponents)
	{
		GameObject lObject = Make(pName, null, Vector3.zero, S(1f), pComponents);
		// Host.Rest takes the first Platform-tagged object whose name starts with Base as the
		// ground, so this tag and the Base names built below go together.
		lObject.tag = "Platform";
		return Prefab(lObject);
	}
	#endregion

	#region Scenes
	/// <summary>
	/// Registers the scenes; the first one is SplashScene.
	/// </summary>
	public static void Register()
	{
		// Host.Start loads SplashScene, so that one is built first; GameScene is built only when a
		// load asks for it.
		Engine.RegisterScene("SplashScene", BuildSplashScene);
		Engine.RegisterScene("GameScene", BuildGameScene);
	}

	private static void BuildSplashScene()
	{
		// The splash object gets a blank texture and a two-second delay.
		Set<StartingObject>(Make("StartingObject", null, Vector3.zero, S(1f)), "_tSplash", Asset<Texture2D>("Splash"), "_fDelay", 2f);
	}

	private static void BuildGameScene()
	{
		// The game manager starts first: the camera scripts read the field size it works out.
		GameObject lGameManager = Make("GameManager", null, Vector3.zero, S(1f));
		// The camera sits at (20, 18) with an orthographic half-height of 18; Set adds
		// Zoom_And_Pan because it was not among Make's components.
		GameObject lCamera = Make("Main Camera", null, new Vector3(20f, 18f, -10f), S(1f), typeof(Camera), typeof(FocusPlayer));
		lCamera.tag = "MainCamera";
		Set<Camera>(lCamera, "orthographicSize", 18f);
		Set<Zoom_And_Pan>(lCamera, "_fAutomaticZoomSpeed", 2f);

		GameObject lAudio = Make("AudioManager", null, Vector3.zero, S(1f), typeof(PlayAudio));
		// GetFields() returns only public fields. Each AudioClip field gets a clip named after the
		// field with its first two characters removed, so a field named _aHit would get a clip
		// named Hit.
		foreach (FieldInfo lField in typeof(PlayAudio).GetFields())
		{
			if (lField.FieldType == typeof(AudioClip))
			{
				lField.SetValue(lAudio.GetComponent<PlayAudio>(), Clip(lField.Name.Substring(2)));
			}
		}
		AudioSource lMusic = Make("Music", lAudio, Vector3.zero, S(1f), typeof(AudioSource)).GetComponent<AudioSource>();
		// Only Music gets a clip; SceneMusic starts empty, so Host.Show reports it as none until
		// something assigns one.
		lMusic.clip = Clip("BG");
		AudioSource lSceneMusic = Make("SceneMusic", lAudio, Vector3.zero, S(1f), typeof(AudioSource)).GetComponent<AudioSource>();

		Make("ExternalInitializer", null, Vector3.zero, S(1f), typeof(ExternalInitializer));
		Set<FPS>(Make("FPS", null, Vector3.zero, S(1f)), "rectFPS", new Rect(0f, 0f, 100f, 20f));
		// The LevelManager's array comes from BuildLevelObjects, whose order decides each object's
		// index.
		Set<LevelManager>(Make("LevelManager", null, Vector3.zero, S(1f)), "_arrObjects", BuildLevelObjects());

		GameObject[] lArrBase = new GameObject[4];
		GameObject[] lArrBackGround = new GameObject[4];
		GameObject[] lArrEffects = new GameObject[4];
		GameObject lSparkle = Effect("Sparkle");
		// Builds four numbered sets of ground, background and background effect; all four grounds
		// share the one Sparkle prefab.
		for (int li = 0; li < 4; li++)
		{
			lArrBase[li] = Platform("Base" + (li + 1), typeof(Collider2D), typeof(SpriteRenderer));
			Set<ParticleEffects>(lArrBase[li], "_oSparcleEffect", lSparkle);
			lArrBackGround[li] = Platform("BackGround" + (li + 1), typeof(SpriteRenderer));
			lArrEffects[li] = Platform("BGEffect" + (li + 1), typeof(SpriteRenderer));
		}
		GameObject lCloud1 = Platform("Cloud1", typeof(SpriteRenderer));
		// Only Cloud1 sets _bMoveLeft. Both clouds travel between -20 and 60, at 0.02 and 0.03 per
		// step.
		Set<Cloud>(lCloud1, "_bMoveLeft", true, "_fLeftLimit", -20f, "_fRightLimit", 60f, "_fSpeed", 0.02f);
		GameObject lCloud2 = Platform("Cloud2", typeof(SpriteRenderer));
		Set<Cloud>(lCloud2, "_fLeftLimit", -20f, "_fRightLimit", 60f, "_fSpeed", 0.03f);

		GameObject lPathMaker = Prefab(Make("PathMaker", null, Vector3.zero, S(1.5f), typeof(SpriteRenderer)));
		// The tags go on the prefab that is returned, so every instance made from it carries the
		// tag.
		lPathMaker.tag = "PathMaker";
		GameObject lPathMakerStay = Prefab(Make("PathMakerStay", null, Vector3.zero, S(1.5f), typeof(SpriteRenderer)));
		lPathMakerStay.tag = "PathMakerStay";
		GameObject lScoreText = Prefab(Make("ScoreText", null, Vector3.zero, S(1f), typeof(TextMesh)));
		lScoreText.tag = "ScoreText";
		Set<ScoreAnimation>(lScoreText, "_fVerticalDistance", 2f, "_fSpeed", 2f, "_fFadeSpeed", 1f, "_fScale", 1f, "_fScaleSpeed", 5f);

		GameObject lMainScreens = Prefab(Make("ScreenManager", null, Vector3.zero, S(1f)));
		// Two screen managers: the main one starts on MainMenuScreen and holds six screens, while
		// the gameplay one holds only GamePlayScreen.
		Set<ScreenManager>(lMainScreens, "_strStartScreen", "MainMenuScreen", "_oArrScreens", new GameObject[] { BuildMainMenuScreen(), BuildTutorialScreen(), BuildPausedScreen(), BuildLevelCompleteScreen(), BuildLevelFailedScreen(), BuildCharacterScreen() });
		GameObject lGamePlayScreens = Prefab(Make("GamePlayScreenManager", null, Vector3.zero, S(1f)));
		Set<ScreenManager>(lGamePlayScreens, "_strStartScreen", "GamePlayScreen", "_oArrScreens", new GameObject[] { BuildGamePlayScreen() });

		// Forty levels matches the 4 pages of 10 buttons built in BuildLevelSelection. _aBG is the
		// Music clip itself rather than a new clip, and the Boundry platform is built inline here.
		Set<GameManager>(lGameManager,
			"miNumberOfLevels", 40, "miTotalGoldenBall", 10, "mfVerticalSizeofField", 30f, "_iBall2Score", 50, "_iBall3Score", 50,
			"rectListBox", new Rect(0f, 0f, 100f, 40f), "_tPauseButton", Asset<Texture2D>("Pause"),
			"_asMusic", lMusic, "_asSceneMusic", lSceneMusic,
			"_aCity", Clip("City"), "_aForest", Clip("Forest"), "_aNight", Clip("Night"), "_aBG", lMusic.clip,
			"_oAudioManager", lAudio, "_oArrBackGround", lArrBackGround, "_oArrBGEffects", lArrEffects,
			"_oCloud1", lCloud1, "_oCloud2", lCloud2, "_oBoundry", Platform("Boundry", typeof(Collider2D)), "_oArrBase", lArrBase,
			"_oPathMaker", lPathMaker, "_oPathMakerStay", lPathMakerStay,
			"_oScreenManager", lMainScreens, "_oGamePlayScreenManager", lGamePlayScreens,
			"_oScoreText", lScoreText, "_oHandPointer", Effect("HandPointer"),
			"_oBG", Make("BG", null, Vector3.zero, S(1f), typeof(SpriteRenderer)),
			"_fForceMagnitude", 4f, "_fHandSpeed", 2f, "_fHandFadeSpeed", 2f, "_fFullScreenAdsDelay", 1f,
			"mv2HandStart", new Vector2(8f, 8f), "mv2HandEnd", new Vector2(5f, 6f));
	}
	#endregion

	#region Level_Objects
	/// <summary>
	/// One prefab a level object, the ball at 19 and the player at 20.
	/// </summary>
	private static GameObject[] BuildLevelObjects()
	{
		// The leaf effect is shared by Tree1, Tree2 and Bush; the hit effect goes only to the
		// ball.
		GameObject lLeaves = Effect("LeafEffect");
		GameObject lHit = Effect("HitEffect");
		// The order of the list is the index order stated above, so inserting or moving an entry
		// shifts the ball and the player away from 19 and 20.
		List<GameObject> lList = new List<GameObject>();

		GameObject lPost = LevelObject("PostStand", typeof(PostStand), 1f, "_sArrFrames", Sprites("Net", 6), "_fAnimationInterval", 0.05f, "_fAngle", 9f, "_fDamping", 5f, "_fSmoothNess", 1f);
		// Four of the post's parts carry NetFront. Only NetFront itself is a trigger; the edges
		// and the front and back colliders are solid.
		Set<NetFront>(Part(lPost, "NetFront", V(0f, 2f), true));
		Set<NetFront>(Part(lPost, "LeftEdge", V(-1f, 3f), false));
		Set<NetFront>(Part(lPost, "RightEdge", V(1f, 3f), false));
		Set<NetFront>(Part(lPost, "BackCollider", V(1.2f, 2f), false));
		Set<NetFront>(Part(lPost, "FrontCollider", V(-1.2f, 2f), false));
		for (int li = 1; li <= 3; li++)
		{
			// Three trigger parts, EdgeCollider1 to 3, at heights 3, 2 and 1.
			Part(lPost, "EdgeCollider" + li, V(0f, 4f - li), true);
		}
		lList.Add(lPost);

		GameObject lTree1 = LevelObject("Tree1", typeof(Tree1), 1f, "_oLeafEffect", lLeaves, "_fAngle", 6f, "_fDamping", 3f, "_fSmoothNess", 1f, "_fBallForce", 50f);
		// Each tree gets a Pivot child 3 units above its origin.
		Make("Pivot", lTree1, V(0f, 3f), S(1f));
		lList.Add(lTree1);
		GameObject lTree2 = LevelObject("Tree2", typeof(Tree2), 1f, "_oLeafEffect", lLeaves, "_fAngle", 6f, "_fDamping", 3f, "_fSmoothNess", 1f, "_fBallForce", 50f);
		Make("Pivot", lTree2, V(0f, 3f), S(1f));
		lList.Add(lTree2);
		lList.Add(LevelObject("Bush", typeof(Bush), 1f, "_oLeafEffect", lLeaves, "_fAngle", 6f, "_fDamping", 3f, "_fSmoothNess", 1f, "_fBallForce", 50f));
		lList.Add(LevelObject("House", typeof(House), 1f, "_oSmokeParticle", Effect("Smoke"), "_fBallForce", 50f));
		lList.Add(LevelObject("Fence", typeof(Fence), 1f, "_fBallForce", 50f));
		lList.Add(LevelObject("LightPost", typeof(LIghtPost), 1f, "_fAngle", 6f, "_fDamping", 3f, "_fSmoothNess", 1f, "_fBallForce", 50f));

		GameObject lBalloon1 = LevelObject("Balloon1", typeof(Balloon), 1f, "_fShiftDistance", 0.5f, "_fSpeed", 0.5f, "_fForce", 2f, "_fBallForce", 50f);
		Part(lBalloon1, "Rope1", V(-0.3f, -1.5f), false);
		Part(lBalloon1, "Rope2", V(0.3f, -1.5f), false);
		// Only Balloon1 gets ropes and two hinge joints; Balloon2 has neither.
		lBalloon1.AddComponent<HingeJoint2D>();
		lBalloon1.AddComponent<HingeJoint2D>();
		lList.Add(lBalloon1);
		lList.Add(LevelObject("Balloon2", typeof(Balloon), 1f, "_fShiftDistance", 0.5f, "_fSpeed", 0.5f, "_fForce", 2f, "_fBallForce", 50f));
		lList.Add(LevelObject("TrashBin", typeof(TrashBin), 1f));
		lList.Add(LevelObject("IronGate", typeof(IronGate), 1f, "_fBallForce", 50f));

		GameObject lShedPost = LevelObject("ShedPost", typeof(ShedPost), 1f);
		// The top part carries its own ball force, while the ShedPost script gets no values at
		// all.
		Set<ShedPostTop>(Part(lShedPost, "ShedPostTop", V(0f, 3f), false), "_fBallForce", 50f);
		lList.Add(lShedPost);
		lList.Add(LevelObject("Pumpkin", typeof(Pumpkin), 1f, "_oParticleEffect", Effect("PumpkinEffect")));
		lList.Add(LevelObject("Car", typeof(Car), 1f));
		lList.Add(LevelObject("Bird", typeof(Bird), 1f, "_sarrFlyFrames", Sprites("BirdFly", 4), "_sHitImage", Asset<Sprite>("BirdHit"), "_fRepetationDelay", 3f, "_fInterval", 0.1f, "_fHitFrameDelay", 0.5f, "_fLeftLimit", -5f, "_fRightLimit", 45f, "_fSpeed", 3f, "_fRotationSpeed", 90f));
		lList.Add(LevelObject("AeroPlane", typeof(AeroPlane), 1f, "_fRepetationDelay", 5f, "_fLeftLimit", -5f, "_fRightLimit", 45f, "_fSpeed", 4f, "_fRotationSpeed", 90f));
		lList.Add(LevelObject("Moon", typeof(Moon), 1f, "_fShift", 0.5f, "_fDamping", 5f, "_fSmoothNess", 1f, "_fBallForce", 50f));

		GameObject lCrane = LevelObject("Crane", typeof(Crane), 1f);
		Part(lCrane, "Hook", V(2f, 2f), false);
		Part(lCrane, "Box", V(2f, 0.5f), false);
		lList.Add(lCrane);
		GameObject lHangingWire = LevelObject("HangingWire", typeof(HangingWire), 1f);
		// The parts are nested: HangingBase is a child of a part named HangingWire, which is
		// itself a child of the HangingWire root, so that name is used twice.
		Part(Part(lHangingWire, "HangingWire", V(0f, -1f), false), "HangingBase", V(0f, -2f), false);
		lList.Add(lHangingWire);

		// Points per object are given here: 100 for a goal, 20 for the moon, bird and plane, 15
		// for balloons and pumpkins, 5 for landing, and 10 for most others.
		GameObject lBall = LevelObject("Ball", typeof(Ball), 1f, "_oEffect", Effect("GoalEffect"), "_oHitEffect", lHit,
			"_oIndicator", Prefab(Make("Indicator", null, Vector3.zero, S(1f), typeof(SpriteRenderer), typeof(Indicator))),
			"_iGoal", 100, "_iBasketBallPost", 10, "_iLand", 5, "_iMoon", 20, "_iCraneWire", 10, "_iCrane", 10, "_iIronRod", 10,
			"_iBush", 10, "_iTree", 10, "_iHouse", 10, "_iFence", 10, "_iLightPost", 10, "_iBalloon", 15, "_iTrashBin", 10,
			"_iIronGate", 10, "_iShedPost", 10, "_iPumpkin", 15, "_iCar", 10, "_iBird", 20, "_iPlane", 20, "_iHangingWire", 10,
			"_iWoodenBox", 10, "_fBallHeight", 30f, "_fIndicator", 28.5f);
		lList.Add(lBall);
		lList.Add(LevelObject("Player", typeof(Player), 1f, "_sarrThrow", Sprites("Throw", 6), "_sarrIdle", Sprites("Idle", 4), "_sarrHoldIdle", Sprites("HoldIdle", 4), "_sarrHappy", Sprites("Happy", 4), "_sarrSad", Sprites("Sad", 4), "_fIdleInterval", 0.15f, "_fHoldIdleSpeed", 0.15f, "_fHappyInterval", 0.15f, "_fSadInterval", 0.15f, "_fHeight", 0.5f));
		lList.Add(LevelObject("WoodBox", typeof(WoodBox), 1f));
		// The last entry at this point is WoodBox, which gets a Weight as well.
		lList[lList.Count - 1].AddComponent<Weight>();
		GameObject lGoldenBall = LevelObject("GoldenBall", typeof(GoldenBall), 1f, "_oEffect", Effect("GoldenEffect"), "_fSpeed", 0.1f, "_fDX", 0.1f);
		// The golden ball's collider is a trigger, so the ball enters it, as Host.Pass does,
		// rather than colliding with it.
		lGoldenBall.collider2D.isTrigger = true;
		lList.Add(lGoldenBall);
		return lList.ToArray();
	}
	#endregion

	#region Screens
	private static GameObject ScreenPrefab(string pName, Type pHandler)
	{
		// A screen is a prefab that holds only its handler script; its items are added as children
		// afterwards.
		return Prefab(Make(pName, null, Vector3.zero, S(1f), pHandler));
	}

	private static GameObject BuildMainMenuScreen()
	{
		GameObject lScreen = ScreenPrefab("MainMenuScreen", typeof(MainMenuHandler));
		// Besides the level selection, the menu handler gets a Beam prefab that rotates at 10 and
		// a Beam camera taken from its own prefab.
		Set<MainMenuHandler>(lScreen, "_oLevelSelectionmanager", BuildLevelSelection(), "_fFadeInTime", 0.5f, "_fFadeOutTime", 0.5f,
			"_oBeam", Prefab(Set<Beam>(Make("Beam", null, Vector3.zero, S(1f), typeof(SpriteRenderer)), "_fRotationSpeed", 10f).gameObject),
			"_cBeamCamera", Prefab(Make("BeamCamera", null, Vector3.zero, S(1f), typeof(Camera))).GetComponent<Camera>());
		Item(lScreen, "PlayImage", V(0.5f, 0.75f), new Vector3(0.4f, 0.15f, 1f), 0.2f);
		Item(lScreen, "PlayerImage", V(0.2f, 0.5f), new Vector3(0.2f, 0.4f, 1f), 0.3f);
		Button(lScreen, "PlayButton", 0.5f, 0.45f, 0.4f);
		Button(lScreen, "ShopButton", 0.8f, 0.1f, 0.5f);
		Button(lScreen, "HelpButton", 0.93f, 0.1f, 0.5f);
		Button(lScreen, "SettingButton", 0.07f, 0.1f, 0.5f);
		// The holder and the two toggles sit on the settings button. Their exit animation is
		// redirected to x -0.07, off the left edge, while the values Item set are kept. The holder
		// starts with zero height.
		GameObject lHolder = Item(lScreen, "ButtonHolderBG", V(0.07f, 0.1f), new Vector3(0.1f, 0f, 1f), 0.5f);
		Set<MenuItemExitAnim>(lHolder, "_EndPos", V(-0.07f, 0.1f));
		Set<MenuItemExitAnim>(Toggle(lScreen, "MusicButton", 0.07f, 0.1f, 0.5f), "_EndPos", V(-0.07f, 0.1f));
		Set<MenuItemExitAnim>(Toggle(lScreen, "SoundButton", 0.07f, 0.1f, 0.5f), "_EndPos", V(-0.07f, 0.1f));
		return lScreen;
	}

	private static GameObject BuildTutorialScreen()
	{
		// The tutorial is a single image that covers most of the screen.
		GameObject lScreen = ScreenPrefab("TutorialScreen", typeof(GUIItemsManager));
		Item(lScreen, "TutorialImage", V(0.5f, 0.5f), new Vector3(0.8f, 0.8f, 1f), 0.1f);
		return lScreen;
	}

	private static GameObject BuildPausedScreen()
	{
		GameObject lScreen = ScreenPrefab("PausedScreen", typeof(PausedSceneHandler));
		Set<PausedSceneHandler>(lScreen, "_fTextDScale", 0.2f, "_fTextSmooth", 5f, "_fTextDumping", 5f);
		Label(lScreen, "TargetText", 0.6f, 0.45f);
		Item(lScreen, "PausedTextImage", V(0.5f, 0.8f), new Vector3(0.4f, 0.12f, 1f), 0.1f);
		Item(lScreen, "SoundTextImage", V(0.4f, 0.65f), new Vector3(0.2f, 0.08f, 1f), 0.2f);
		Item(lScreen, "MusicTextImage", V(0.4f, 0.55f), new Vector3(0.2f, 0.08f, 1f), 0.3f);
		Item(lScreen, "TargetTextImage", V(0.4f, 0.45f), new Vector3(0.2f, 0.08f, 1f), 0.4f);
		// Each toggle sits to the right of its text image, at the same height, and enters with the
		// same delay.
		Toggle(lScreen, "SoundButton", 0.6f, 0.65f, 0.2f);
		Toggle(lScreen, "MusicButton", 0.6f, 0.55f, 0.3f);
		Button(lScreen, "MenuButton", 0.35f, 0.25f, 0.5f);
		Button(lScreen, "RetryButton", 0.5f, 0.25f, 0.5f);
		Button(lScreen, "PlayButton", 0.65f, 0.25f, 0.5f);
		return lScreen;
	}

	private static GameObject BuildLevelCompleteScreen()
	{
		GameObject lScreen = ScreenPrefab("LevelCompleteScreen", typeof(LevelCompleteSceneHandler));
		// Star delays rise by half a second, 1, 1.5 and 2, and the golden ball follows at 2.5.
		Set<LevelCompleteSceneHandler>(lScreen, "_oStarEffect", Effect("StarEffect"),
			"_cStarCamera", Prefab(Set<StarEffectCamera>(Make("StarCamera", null, Vector3.zero, S(1f), typeof(Camera)), "_fDelay", 1f).gameObject).GetComponent<Camera>(),
			"_fTextDScale", 0.2f, "_fTextSmooth", 5f, "_fTextDumping", 5f, "_fStarDScale", 0.2f, "_fStarSmooth", 5f, "_fStarDumping", 5f,
			"_fStar1Delay", 1f, "_fStar2Delay", 1.5f, "_fStar3Delay", 2f, "_fGoldenBallDelay", 2.5f, "_fStarEffectSpeed", 20f);
		Label(lScreen, "LevelNumberText", 0.6f, 0.85f);
		Label(lScreen, "BestText", 0.6f, 0.4f);
		Label(lScreen, "GoldenBallText", 0.6f, 0.3f);
		Label(lScreen, "GoldenBallTextTotal", 0.7f, 0.3f);
		// ScoreText is an Item with a GUIText added, so it animates like the images, unlike the
		// plain labels above it.
		Item(lScreen, "ScoreText", V(0.6f, 0.5f), S(1f), 0.4f, typeof(GUIText));
		Item(lScreen, "LevelTextImage", V(0.45f, 0.85f), new Vector3(0.2f, 0.08f, 1f), 0.1f);
		Item(lScreen, "CompleteTextImage", V(0.5f, 0.75f), new Vector3(0.4f, 0.1f, 1f), 0.2f);
		Item(lScreen, "Star1BG", V(0.5f, 0.6f), new Vector3(0.3f, 0.1f, 1f), 0.3f);
		Item(lScreen, "BallBG", V(0.45f, 0.3f), new Vector3(0.1f, 0.08f, 1f), 0.4f);
		Item(lScreen, "BallGained", V(0.55f, 0.3f), new Vector3(0.1f, 0.08f, 1f), 0.4f);
		for (int li = 1; li <= 3; li++)
		{
			// Star1 to 3 sit at x 0.5, 0.6 and 0.7; they are plain textures with no animation.
			Make("Star" + li, lScreen, V(0.4f + 0.1f * li, 0.6f), new Vector3(0.08f, 0.1f, 1f), typeof(GUITexture));
		}
		Make("Ball", lScreen, V(0.45f, 0.3f), new Vector3(0.06f, 0.08f, 1f), typeof(GUITexture));
		Button(lScreen, "MenuButton", 0.35f, 0.15f, 0.5f);
		Button(lScreen, "RetryButton", 0.5f, 0.15f, 0.5f);
		Button(lScreen, "NextButton", 0.65f, 0.15f, 0.5f);
		return lScreen;
	}

	private static GameObject BuildLevelFailedScreen()
	{
		GameObject lScreen = ScreenPrefab("LevelFailedScreen", typeof(LevelFailedSceneHandler));
		Set<LevelFailedSceneHandler>(lScreen, "_fTextDScale", 0.2f, "_fTextSmooth", 5f, "_fTextDumping", 5f);
		Label(lScreen, "LevelText", 0.6f, 0.85f);
		Label(lScreen, "TargetText", 0.6f, 0.55f);
		Label(lScreen, "YourText", 0.6f, 0.45f);
		Label(lScreen, "BestText", 0.6f, 0.35f);
		Item(lScreen, "LevelTextImage", V(0.45f, 0.85f), new Vector3(0.2f, 0.08f, 1f), 0.1f);
		Item(lScreen, "FailedTextImage", V(0.5f, 0.72f), new Vector3(0.4f, 0.1f, 1f), 0.2f);
		Item(lScreen, "TargetTextImage", V(0.4f, 0.55f), new Vector3(0.2f, 0.08f, 1f), 0.3f);
		Item(lScreen, "YourTextImage", V(0.4f, 0.45f), new Vector3(0.2f, 0.08f, 1f), 0.4f);
		Button(lScreen, "MenuButton", 0.4f, 0.15f, 0.5f);
		Button(lScreen, "RetryButton", 0.6f, 0.15f, 0.5f);
		return lScreen;
	}

	private static GameObject BuildCharacterScreen()
	{
		GameObject lScreen = ScreenPrefab("CharacterScreen", typeof(CharacterSceneHandler));
		Button(lScreen, "Char1Button", 0.3f, 0.5f, 0.1f);
		Button(lScreen, "Char2Button", 0.5f, 0.5f, 0.2f);
		Button(lScreen, "Char3Button", 0.7f, 0.5f, 0.3f);
		Button(lScreen, "BackButton", 0.1f, 0.1f, 0.4f);
		return lScreen;
	}

	/// <summary>
	/// The pause and retry buttons sit on the rects GameManager keeps free of throws.
	/// </summary>
	private static GameObject BuildGamePlayScreen()
	{
		GameObject lScreen = ScreenPrefab("GamePlayScreen", typeof(GamePlayHandler));
		Set<GamePlayHandler>(lScreen, "_tBallDisable", Asset<Texture2D>("BallDisable"), "_tBallEnabled", Asset<Texture2D>("BallEnabled"),
			"_tPauseBtnNormal", Asset<Texture2D>("PauseButton"), "_tPauseBtnTap", Asset<Texture2D>("PauseButtonTap"),
			"_tRetryBtnNormal", Asset<Texture2D>("RetryButton"), "_tRetryBtnTap", Asset<Texture2D>("RetryButtonTap"),
			"_fFadeInSpeed", 2f, "_fFadeOutSpeed", 0.5f, "_fShift", 0.02f, "_fSpeed", 0.1f,
			"_fFailedFadeInSpeed", 2f, "_fFailedFadeOutSpeed", 1f, "_fFailedShift", 0.05f, "_fFailedSpeed", 0.1f, "_fButtonDSize", 0.01f);
		Label(lScreen, "LevelText", 0.3f, 0.95f);
		Label(lScreen, "ScoreText", 0.5f, 0.95f);
		Label(lScreen, "TargetScoreText", 0.7f, 0.95f);
		for (int li = 1; li <= 3; li++)
		{
			// Ball1 to 3 sit at x 0.9, 0.95 and 1.0.
			Make("Ball" + li, lScreen, V(0.85f + 0.05f * li, 0.93f), new Vector3(0.04f, 0.05f, 1f), typeof(GUITexture));
		}
		// Positions are pixels over an 848 by 636 layout: the pause centre is at 52/848 ≈ 0.061
		// across and 1 - 44.5/636 ≈ 0.930 up, and both buttons are 50 by 55 pixels.
		GameObject lPause = Item(lScreen, "PauseButton", V(52f / 848f, 1f - 44.5f / 636f), new Vector3(50f / 848f, 55f / 636f, 1f), 0.2f, typeof(GUIItemButton));
		GameObject lRetry = Item(lScreen, "RetryButton", V(115f / 848f, 1f - 44.5f / 636f), new Vector3(50f / 848f, 55f / 636f, 1f), 0.2f, typeof(GUIItemButton));
		Make("ArrowText", lScreen, V(0.7f, 0.85f), new Vector3(0.2f, 0.06f, 1f), typeof(GUITexture));
		Make("Arrow", lScreen, V(0.7f, 0.9f), new Vector3(0.04f, 0.05f, 1f), typeof(GUITexture));
		Make("FailedText", lScreen, V(0.5f, 0.6f), new Vector3(0.3f, 0.1f, 1f), typeof(GUITexture));
		return lScreen;
	}

	/// <summary>
	/// The level wheel: 4 pages of 10 level buttons, each with its text, lock and star glows.
	/// </summary>
	private static GameObject BuildLevelSelection()
	{
		GameObject lDot = Prefab(Make("Dot", null, Vector3.zero, S(0.5f), typeof(SpriteRenderer)));
		// These two buttons use the 3D Collider type, and so do the level buttons below, unlike
		// the Collider2D on level objects.
		GameObject lBack = Prefab(Make("BackButton", null, Vector3.zero, S(1f), typeof(SpriteRenderer), typeof(Collider)));
		GameObject lUnlock = Prefab(Make("UnlockLevels", null, Vector3.zero, S(1f), typeof(SpriteRenderer), typeof(Collider)));
		GameObject[] lArrPages = new GameObject[4];
		for (int liPage = 0; liPage < 4; liPage++)
		{
			lArrPages[liPage] = Prefab(Make("LevelPage" + (liPage + 1), null, Vector3.zero, S(1f)));
			Make("Holder", lArrPages[liPage], Vector3.zero, new Vector3(12f, 6f, 1f), typeof(SpriteRenderer));
			for (int li = 0; li < 10; li++)
			{
				// Levels are numbered across pages: page index 1 with button index 7 is level 18.
				int liLevel = liPage * 10 + li + 1;
				// Five columns from x -4 to 4 in steps of 2; the first five buttons sit in the row
				// at y 1.2 and the rest at y -1.2, so button index 7 lands at (0, -1.2).
				GameObject lButton = Make("Button" + liLevel, lArrPages[liPage], V(-4f + 2f * (li % 5), li < 5 ? 1.2f : -1.2f), S(1.6f), typeof(SpriteRenderer), typeof(Collider));
				Make("Text", lButton, Vector3.zero, S(1f), typeof(TextMesh)).GetComponent<TextMesh>().text = "" + liLevel;
				Make("Lock", lButton, Vector3.zero, S(1f), typeof(SpriteRenderer));
				for (int liGlow = 1; liGlow <= 3; liGlow++)
				{
					// The three glows sit under the number at x -0.4, 0 and 0.4.
					Make("StartGlow" + liGlow, lButton, V(-0.4f + 0.4f * (liGlow - 1), -0.5f), S(0.3f), typeof(SpriteRenderer));
				}
			}
		}
		GameObject lSelection = Prefab(Make("LevelSelectionManager", null, Vector3.zero, S(1f)));
		// All four pages, the back and unlock buttons, the dot prefab and their textures and
		// materials go to one manager. Entering takes 1 second and leaving takes 0.5, both without
		// delay.
		Set<LevelSelectionManager>(lSelection, "_oBackGround", Effect("LevelSelectionBG"), "_oBackbutton", lBack, "_oUnlockLevels", lUnlock, "_oDots", lDot,
			"moLvlSelectionBtnHolder", lArrPages, "_fInActionTime", 1f, "_fInDelay", 0f, "_fOutActionTime", 0.5f, "_fOutDelay", 0f,
			"_fSpeed", 1f, "_fDotHieght", 6f, "_tBackButtonNormal", Asset<Texture2D>("Back"), "_tBackButtonTap", Asset<Texture2D>("BackTap"),
			"_tUnlockButtonNormal", Asset<Texture2D>("Unlock"), "_tUnlockButtonTap", Asset<Texture2D>("UnlockTap"), "_sDotActive", Asset<Sprite>("DotActive"),
			"_mButtonNormal", Asset<Material>("ButtonNormal"), "_mButtonTap", Asset<Material>("ButtonTap"));
		return lSelection;
	}
	#endregion
}
