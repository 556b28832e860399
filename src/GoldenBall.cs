/*
 * A collectible that pulses in size. When the object named "Ball" enters its trigger, it spawns an
 * effect, records the golden ball as collected for the current level and removes itself. Start
 * finds the GameManager for the level number and stores the rest scale. NormalBehaviour pulses
 * around that scale unless in edit mode or paused. Its edit and play switches change only the
 * flag.
 */
using UnityEngine;

public class GoldenBall : MonoBehaviour, IObject
{
    private PhysicsMaterial2D mpMaterial;
    private float mfDrag;
    private float mfAngularDrag;
    private bool mbIsEditMode;
    private bool mbIsKinematic;

    private GameManager mGameManager;

    private bool mbPause;

    public GameObject _oEffect;

    public float _fSpeed;
    public float _fDX;
    float mfX;
    Vector2 mv2Scale;

    #region IObject interface Implementation
    public PhysicsMaterial2D PhysicsMaterial { get { return mpMaterial; } set { mpMaterial = value; } }
    public float Drag { get { return mfDrag; } set { mfDrag = value; } }
    public float AngularDrag { get { return mfAngularDrag; } set { mfAngularDrag = value; } }
    public bool IsEditMode { get { return mbIsEditMode; } set { mbIsEditMode = value; } }
    public bool IsKinematic { get { return mbIsKinematic; } set { mbIsKinematic = value; } }
    #endregion

    // Use this for initialization
    void Start()
    {
        // Needs an object named "GameManager" with a GameManager component, which is read at
        // pickup for the level number.
        mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        IsKinematic = rigidbody2D.isKinematic;
        
        mv2Scale = transform.localScale;
        // Phase of the pulse, advanced by _fSpeed each frame and not scaled by time.
        mfX = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsEditMode == false && mbPause == false) NormalBehaviour();
    }

    void OnTriggerEnter2D(Collider2D pObj)
    {
        if (pObj.gameObject.name == "Ball")
        {
            Instantiate(_oEffect, transform.position, Quaternion.identity);
            DataHandler.SetLevelGoldenBallCollected(mGameManager.LevelNumber, true);
            Destroy(gameObject);
        }
    }

    /* Normal mode behaviour */
    void NormalBehaviour()
    {
        mfX += _fSpeed;

        float dx = Mathf.Sin(mfX);

        // Both axes use the same offset, away from zero on a flipped x; with rest 1 and _fDX 0.1
        // the scale moves between 0.9 and 1.1.
        transform.localScale = new Vector2(mv2Scale.x + (dx * _fDX * Mathf.Sign(mv2Scale.x)), mv2Scale.y + (dx * _fDX));
    }

    #region IObject interface Implementation

    public void SwitchToEditMode()
    {
        mbIsEditMode = true;
    }

    public void SwitchToPlayMode()
    {
        mbIsEditMode = false;
    }

    public void FlipObject()
    {
        Vector3 tScale = transform.localScale;
        // The rest scale is mirrored too, because NormalBehaviour rebuilds the scale from it each
        // frame and would otherwise undo the flip.
        mv2Scale.x = -mv2Scale.x;

        if (tScale.x >= 0) transform.localScale = new Vector3(-tScale.x, tScale.y, tScale.z);
        else transform.localScale = new Vector3(tScale.x * -1, tScale.y, tScale.z);
    }

    public void OnSelect()
    {
    }

    public void OnUnSelect()
    {
        // Restores the kinematic flag read in Start, and OnSelect does not change it.
        rigidbody2D.isKinematic = IsKinematic;
    }

    public void OnPause()
    {
        mbPause = true;
    }

    public void OnResume()
    {
        mbPause = false;
    }

    #endregion
}
