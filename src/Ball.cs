/*
 * Scores a thrown ball's collisions and goal passes, drives an off-screen height indicator, and
 * hands control back to the GameManager when the ball comes to rest. Each collision is matched by
 * the other object's exact name to a public point value. That value is added to the GameManager's
 * Score with a floating text, a hit sound given the impact factor, usually a hit effect, and a
 * score-text refresh. Once the GameManager reports the force applied, a slow contact destroys the
 * ball, and OnDestroy then asks for a decision and a new ball while throws remain.
 */
using UnityEngine;

public class Ball : MonoBehaviour, IObject
{
    // Edit mode
    PhysicsMaterial2D mpMaterial;
    public PhysicsMaterial2D PhysicsMaterial { get { return mpMaterial; } set { mpMaterial = value; } }

    float mfDrag;
    public float Drag { get { return mfDrag; } set { mfDrag = value; } }

    float mfAngularDrag;
    public float AngularDrag { get { return mfAngularDrag; } set { mfAngularDrag = value; } }

    bool mbIsEditMode;
    public bool IsEditMode { get { return mbIsEditMode; } set { mbIsEditMode = value; } }

    bool mbIsKinematic;
    public bool IsKinematic { get { return mbIsKinematic; } set { mbIsKinematic = value; } }
    ///////////

    public GameObject _oEffect;
    /// <summary>
    /// Found by name in Start; every scoring, sound and spawning call goes through it, so Start
    /// throws if no object named GameManager exists.
    /// </summary>
    GameManager mGameManager;
    public GameObject _oHitEffect;
    public GameObject _oIndicator;
    GameObject moIndicator;

    /// <summary>
    /// Progress through the three goal edge triggers; they are set only in order and never reset,
    /// so a ball scores its goal at most once.
    /// </summary>
    bool mbCollider1, mbCollider2, mbCollider3;
    /// <summary>
    /// Set on quit so that OnDestroy, which also runs during shutdown, neither declares a decision
    /// nor spawns a ball.
    /// </summary>
    bool mbOnApplicationQuit;
    /// <summary>
    /// True only when the ball removed itself after coming to rest; OnDestroy uses it to tell that
    /// from other destruction, and OnCollisionStay2D uses it to call Destroy once.
    /// </summary>
    bool mbDestroy;
    bool mbGoalDone;

    /// <summary>
    /// Point values per kind of object hit, set in the inspector; each is added to the score as is.
    /// </summary>
    public int _iGoal;
    public int _iBasketBallPost;
    public int _iLand;
    public int _iMoon;
    public int _iCraneWire;
    public int _iCrane;
    public int _iIronRod;
    public int _iBush;
    public int _iTree;
    public int _iHouse;
    public int _iFence;
    public int _iLightPost;
    public int _iBalloon;
    public int _iTrashBin;
    public int _iIronGate;
    public int _iShedPost;
    public int _iPumpkin;
    public int _iCar;
    public int _iBird;
    public int _iPlane;
    public int _iHangingWire;
    public int _iWoodenBox;

    /// <summary>
    /// Height above which the ball is treated as off screen and the indicator is shown.
    /// </summary>
    public float _fBallHeight;

    /// <summary>
    /// Fixed y at which the indicator is placed; only the ball's x and z are followed.
    /// </summary>
    public float _fIndicator;
    /// <summary>
    /// Unlike the other placeable objects, Start keeps the body's initial kinematic state instead
    /// of forcing false; SwitchToPlayMode and OnUnSelect restore it.
    /// </summary>
    void Start()
    {
        mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // Edit Mode
        IsKinematic = rigidbody2D.isKinematic;

        mpMaterial = collider2D.sharedMaterial;
        mfDrag = rigidbody2D.drag;
        mfAngularDrag = rigidbody2D.angularDrag;
        ////////

        mbOnApplicationQuit = false;
        mbDestroy = false;
    }

    void Update()
    {
        if (!IsEditMode)
        {
            NormalBehaviour();
        }
    }

    void OnCollisionEnter2D(Collision2D obj)
    {
        // Impact speed is normalised against 40 and clamped, e.g. a speed of 20 gives 0.5 and
        // anything at or over 40 gives 1; this factor is what the hit sound methods receive.
        float magnitude = 40;

        float currentVelocity = rigidbody2D.velocity.magnitude;
        float mult = Mathf.Clamp01(currentVelocity / magnitude);
        
        // Ground bases score only on a landing faster than 8.8; a slower base contact falls
        // through to the switch, which has no base case, so it does nothing. The return keeps a
        // scored landing from reaching the switch.
        if ((obj.transform.name == "Base1" || obj.transform.name == "Base2" || obj.transform.name == "Base3" || obj.transform.name == "Base4") && currentVelocity > 8.8f)
        {
            mGameManager.Score += _iLand;
            mGameManager.InstantiateText(obj.contacts[0].point, _iLand);
            mGameManager.UpdateScoreText();

            Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

            mGameManager.PlayGroundHitSound(mult);

            return;
        }

        // Matching is by exact object name, so renaming a scene object removes its scoring. Names
        // sharing a case score the same value.
        switch (obj.gameObject.name)
        {
            case "LeftBoundry":
            // Boundaries give no points but still show the effect, play the sound and refresh the
            // score text.
            case "RightBoundry":
                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);
                mGameManager.PlayGroundHitSound(mult);
                mGameManager.UpdateScoreText();
                break;

            case "BackCollider":
            case "FrontCollider":
            case "PostStand":
                mGameManager.Score += _iBasketBallPost;
                mGameManager.InstantiateText(obj.contacts[0].point, _iBasketBallPost);

                mGameManager.PlayPostStandHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();

                if (obj.gameObject.name == "BackCollider" || obj.gameObject.name == "FrontCollider")
                {
                    mGameManager.PlayPostStandFrontSound(mult);
                }
                break;

            case "AeroPlane":
                mGameManager.Score += _iPlane;
                mGameManager.InstantiateText(obj.contacts[0].point, _iPlane);

                mGameManager.PlayAeroplaneHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();

                break;

            case "Bird":
                mGameManager.Score += _iBird;
                mGameManager.InstantiateText(obj.contacts[0].point, _iBird);
                mGameManager.PlayBirdHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);
                mGameManager.UpdateScoreText();
                break;

            case "Car":
                mGameManager.Score += _iCar;
                mGameManager.InstantiateText(obj.contacts[0].point, _iCar);
                mGameManager.PlayCarHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);
                mGameManager.UpdateScoreText();
                break;

            case "Pumpkin":
                mGameManager.Score += _iPumpkin;
                mGameManager.InstantiateText(obj.contacts[0].point, _iPumpkin);

                // The pumpkin sound gets a fixed 1 instead of the speed factor.
                mGameManager.PlayPumpkinHitSound(1);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();

                break;

            // Trash bin and bush hits spawn no hit effect, unlike the other scoring cases.
            case "TrashBin":
                mGameManager.Score += _iTrashBin;
                mGameManager.InstantiateText(obj.contacts[0].point, _iTrashBin);

                mGameManager.PlayBinHitSound(mult);

                mGameManager.UpdateScoreText();
                break;

            case "WoodBox":
                mGameManager.Score += _iWoodenBox;
                mGameManager.InstantiateText(obj.contacts[0].point, _iWoodenBox);

                mGameManager.PlayWoodBoxHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);
                mGameManager.UpdateScoreText();
                break;

            case "Balloon1":
            case "Balloon2":
                mGameManager.Score += _iBalloon;
                mGameManager.InstantiateText(obj.contacts[0].point, _iBalloon);
                mGameManager.PlayRoofHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();
                break;

            case "Rope1":
            case "Rope2":
            case "Hook":
                mGameManager.Score += _iIronRod;
                mGameManager.InstantiateText(obj.contacts[0].point, _iIronRod);
                mGameManager.PlayBalloonCraneRopeHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();
                break;

            case "Bush":
                mGameManager.Score += _iBush;
                mGameManager.InstantiateText(obj.contacts[0].point, _iBush);
                mGameManager.UpdateScoreText();
                mGameManager.PlayTreeHitSound(mult);
                break;

            case "Crane":
                mGameManager.Score += _iCrane;
                mGameManager.InstantiateText(obj.contacts[0].point, _iCrane);

                mGameManager.PlayCraneHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();

                break;

            // The box and every listed wire segment score as crane wire; a segment whose name is
            // not listed scores nothing.
            case "Box":
            case "WirePiece11":
            case "WirePiece12":
            case "WirePiece13":
            case "WirePiece14":
            case "WirePiece15":
            case "WirePiece16":
            case "WirePiece17":
            case "WirePiece18":
            case "WirePiece19":
            case "WirePiece21":
            case "WirePiece22":
            case "WirePiece23":
            case "WirePiece24":
            case "WirePiece25":
            case "WirePiece31":
            case "WirePiece32":
            case "WirePiece33":
            case "WirePiece34":
            case "WirePiece35":
            case "WirePiece36":
            case "WirePiece37":
            case "WirePiece38":
            case "WirePiece110":
                mGameManager.Score += _iCraneWire;
                mGameManager.InstantiateText(obj.contacts[0].point, _iCraneWire);

                mGameManager.PlayBalloonCraneRopeHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();
                break;

            case "Fence":
                mGameManager.Score += _iFence;
                mGameManager.InstantiateText(obj.contacts[0].point, _iFence);
                mGameManager.PlayFenceHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();
                
                break;

            case "HangingWire":
            case "HangingBase":
                mGameManager.Score += _iHangingWire;
                mGameManager.InstantiateText(obj.contacts[0].point, _iHangingWire);

                mGameManager.PlayHangingWeightHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();

                break;

            case "House":
                mGameManager.Score += _iHouse;
                mGameManager.InstantiateText(obj.contacts[0].point, _iHouse);

                mGameManager.PlayGroundHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();
                break;

            case "IronGate":
                mGameManager.Score += _iIronGate;
                mGameManager.InstantiateText(obj.contacts[0].point, _iIronGate);

                mGameManager.PlayIronGateHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();

                break;

            case "LightPost":
                mGameManager.Score += _iLightPost;
                mGameManager.InstantiateText(obj.contacts[0].point, _iLightPost);

                mGameManager.PlayLightStandHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();
                break;

            case "Moon":
                mGameManager.Score += _iMoon;
                mGameManager.InstantiateText(obj.contacts[0].point, _iMoon);
                mGameManager.PlayMoonHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();
                break;

            case "ShedPost":
            case "Arm1":
            case "Arm2":
            case "ShedPostTop":
                mGameManager.Score += _iShedPost;
                mGameManager.InstantiateText(obj.contacts[0].point, _iShedPost);

                mGameManager.PlayGroundHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();
                break;

            case "Tree1":
            case "Tree2":
                mGameManager.Score += _iTree;
                mGameManager.InstantiateText(obj.contacts[0].point, _iTree);

                mGameManager.PlayTreeHitSound(mult);

                Instantiate(_oHitEffect, obj.contacts[0].point, Quaternion.identity);

                mGameManager.UpdateScoreText();
                break;
        }
    }

    void OnCollisionStay2D(Collision2D obj)
    {
        // Only after the throw's force has been applied can the ball be taken out of play; earlier
        // resting contacts are ignored.
        if(mGameManager.IsForceApplied)
        {
            string szName = obj.transform.name;
            // Contacts with the basket's front and back colliders and the edges never end the
            // ball, so it can rest there without being removed.
            if(szName != "FrontCollider" && szName != "BackCollider" && szName != "LeftEdge" && szName != "RightEdge")
            {
                float velocity = rigidbody2D.velocity.magnitude;

                // A speed of 3 or less counts as at rest. mbDestroy stops repeated Destroy calls
                // when several contacts report before the object is actually removed.
                if (mGameManager.IsForceApplied && !mbDestroy && velocity <= 3)
                {
                    mbDestroy = true;
                    Destroy(gameObject);
                }
            }
        }
    }

    void OnCollisionExit2D(Collision2D obj)
    {

    }

    void OnTriggerEnter2D(Collider2D obj)
    {
        // Once all three flags are set this block is skipped, so the goal bonus and GoalDone count
        // are applied once per ball.
        if(!mbCollider1 || !mbCollider2 || !mbCollider3)
        {
            // EdgeCollider1 counts at any time, 2 only after 1, and 3 only after 1 and 2. Example:
            // entering 2, then 1, then 3 leaves mbCollider2 false and pays nothing.
            if (obj.name == "EdgeCollider1")
            {
                mbCollider1 = true;
            }

            else if (obj.name == "EdgeCollider2" && mbCollider1)
            {
                mbCollider2 = true;
            }

            else if (obj.name == "EdgeCollider3" && mbCollider1 && mbCollider2)
            {
                mbCollider3 = true;
            }

            // Checked on every entry, so it fires on the entry that sets the third flag.
            if (mbCollider1 && mbCollider2 && mbCollider3)
            {
                Instantiate(_oEffect, obj.transform.position, Quaternion.identity);
                mbGoalDone = true;

                mGameManager.Score += _iGoal;

                mGameManager.InstantiateText(obj.transform.position, _iGoal);
                mGameManager.GoalDone++;

                mGameManager.PlayBallThroughPostStandSound(1);
            }
            
        }

        // Independent of the goal checks; every entry into a GoldenBall trigger raises both the
        // level count and the stored total read through DataHandler.
        if (obj.name == "GoldenBall")
        {
            mGameManager.GoldenBallCollected = true;
            mGameManager.PlayGoldenBallSound();

            mGameManager.GoldenBall++;

            int iCurrent = DataHandler.GetGoldenBallCollected();
            DataHandler.SetGoldenBallCollected(iCurrent + 1);
        }
    }

    void NormalBehaviour()
    {
        // Above _fBallHeight the indicator is created once and then moved each frame; below it,
        // the indicator is destroyed and will be created again on the next rise.
        if (transform.position.y >= _fBallHeight)
        {
            // A destroyed Unity object tests false, so this branch creates a fresh indicator after
            // one was removed.
            if (moIndicator)
            {
                moIndicator.transform.position = new Vector3(transform.position.x, _fIndicator, transform.position.z);
            }

            else
            {
                moIndicator = Instantiate(_oIndicator, new Vector3(transform.position.x, _fIndicator, transform.position.z), Quaternion.identity) as GameObject;
            }
        }

        else
        {
            if (moIndicator)
            {
                Destroy(moIndicator);
            }
        }
    }

    void OnDestroy()
    {
        // Runs only on the self-destruction path, not on quit or when more balls have been thrown
        // than the level allows.
        if (mbDestroy && !mbOnApplicationQuit && mGameManager.BallThrown <= mGameManager.NumberOfBalls)
        {
            mGameManager.DeclareDecision();

            // A replacement ball comes only while the level is open and throws remain, e.g. with 3
            // balls and 3 thrown only the decision is declared.
            if (!mGameManager.IsLevelCompleted && (mGameManager.BallThrown < mGameManager.NumberOfBalls))
            {
                mGameManager.InstantiateBallNew();
            }
        }
    }

    void OnApplicationQuit()
    {
        mbOnApplicationQuit = true;
    }

    //////////// Edit Mode

    public void SwitchToEditMode()
    {
        // Edit mode makes the ball inert: no collider material, heavy damping and a kinematic
        // body, so it stays where it is placed.
        mbIsEditMode = true;

        collider2D.sharedMaterial = null;
        rigidbody2D.drag = 10;
        rigidbody2D.angularDrag = 10;
        rigidbody2D.isKinematic = true;
    }

    public void SwitchToPlayMode()
    {
        mbIsEditMode = false;
        
        collider2D.sharedMaterial = mpMaterial;
        rigidbody2D.drag = mfDrag;
        rigidbody2D.angularDrag = mfAngularDrag;

        rigidbody2D.isKinematic = IsKinematic;
    }

    public void FlipObject()
    {
        Vector3 v3Scale = this.transform.localScale;
        // Both branches negate the x scale, so each call mirrors the ball horizontally.
        if(v3Scale.x >= 0)
        {
            this.transform.localScale = new Vector3(-v3Scale.x, v3Scale.y, v3Scale.z);
        }

        else
        {
            this.transform.localScale = new Vector3(v3Scale.x * -1, v3Scale.y, v3Scale.z);
        }
    }


    public void OnSelect()
    {
    }

    public void OnUnSelect()
    {
        // Deselecting puts back the kinematic state recorded in Start.
        rigidbody2D.isKinematic = IsKinematic;
    }

    public void OnPause()
    {

    }

    public void OnResume()
    {

    }
    ////////////
}
