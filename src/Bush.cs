/*
 * Drives a bush that sways with a damped wobble when the object named "Ball" hits it, and pushes
 * the ball away. A leaf effect is spawned at every collision. Start caches the physics settings
 * that SwitchToEditMode overrides and SwitchToPlayMode restores. PlayHitAnimation arms the sway,
 * and NormalBehaviour plays it out frame by frame except in edit mode or while paused.
 */
using UnityEngine;

public class Bush : MonoBehaviour, IObject
{
    private PhysicsMaterial2D mpMaterial;
    private float mfDrag;
    private float mfAngularDrag;
    private bool mbIsEditMode;
    private bool mbIsKinematic;

    private bool mbHitAnimation;
    private bool mbPause;

    public GameObject _oLeafEffect;

    public float _fAngle;
    public float _fDamping;

    [Range(0.1f, 10)]
    public float _fSmoothNess = 1f;

    public float _fBallForce;

    /// <summary>
    /// Current sway amplitude in degrees, decaying toward zero.
    /// </summary>
    float mfShift;
    /// <summary>
    /// Sway phase in radians.
    /// </summary>
    float mfX;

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
        IsKinematic = rigidbody2D.isKinematic;
        mpMaterial = collider2D.sharedMaterial;
        mfDrag = rigidbody2D.drag;
        mfAngularDrag = rigidbody2D.angularDrag;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsEditMode == false && mbPause == false) NormalBehaviour();
    }

    void OnCollisionEnter2D(Collision2D pObj)
    {
        if (pObj.transform.name == "Ball")
        {
            PlayHitAnimation();

            Vector2 dir = (transform.position - pObj.gameObject.transform.position).normalized;
            pObj.gameObject.rigidbody2D.AddForce(-dir * _fBallForce);
        }

        // Runs for any colliding object, not only the ball, and needs at least one contact point.
        Instantiate(_oLeafEffect, pObj.contacts[0].point, Quaternion.identity);
    }

    /* Normal mode behaviour */
    void NormalBehaviour()
    {
        if (mbHitAnimation)
        {
            // The amplitude loses the fraction deltaTime*_fDamping of itself each frame. For
            // example, 10 degrees at 0.02 s with damping 5 becomes 9.
            mfShift = Mathf.Lerp(mfShift, 0.0f, Time.deltaTime * _fDamping);
            // The phase step is per frame, not per second. Smoothness 1 gives 0.2 rad per frame, a
            // full swing in about 31 frames, while 10 gives 0.02.
            mfX += 0.2f / _fSmoothNess;
            transform.localEulerAngles = new Vector3(0, 0, Mathf.Sin(mfX) * mfShift);

            // Stops once the amplitude is at most 0.2 degrees and leaves that last small angle in
            // place.
            if (mfShift <= 0.2f)
            {
                mfX = 0;
                mfShift = 0;
                mbHitAnimation = false;
            }
        }
    }

    void PlayHitAnimation()
    {
        // A hit during a sway is ignored, so it neither restarts the phase nor resets the
        // amplitude.
        if (!mbHitAnimation)
        {
            mfX = 0;
            mfShift = _fAngle;
            mbHitAnimation = true;
        }
    }

    #region IObject Interface implementation

    public void SwitchToEditMode()
    {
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
        Vector3 tScale = transform.localScale;

        if (tScale.x >= 0) transform.localScale = new Vector3(-tScale.x, tScale.y, tScale.z);
        else transform.localScale = new Vector3(tScale.x * -1, tScale.y, tScale.z);
    }

    public void OnSelect()
    {
    }

    public void OnUnSelect()
    {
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
