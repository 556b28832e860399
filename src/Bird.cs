/*
 * Flies the object back and forth like AeroPlane while cycling its sprite through flying frames,
 * and shows a hit frame for a short time after any collision. Update runs NormalBehaviour only
 * outside edit mode and pause. The frame cycle, the horizontal travel with wrap-around and the
 * tilt recovery all halt while the bird waits out the repeat delay after wrapping. Edit and play
 * mode swap physics settings as the other objects do, restoring values captured in Start.
 */
using UnityEngine;

public class Bird : MonoBehaviour , IObject
{
    /////////////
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
    ////////

    SpriteRenderer mSpriteRenderer;
    public Sprite[] _sarrFlyFrames;
    public Sprite _sHitImage;

    int miIndex;

    bool mbStop;

    bool mbAnimation;
    bool mbPause;

    public float _fRepetationDelay;
    public float _fInterval;
    public float _fHitFrameDelay;
    /// <summary>
    /// Time of the last frame change; the next frame is shown once _fInterval seconds have passed
    /// since it.
    /// </summary>
    float mfTime;
    public float _fLeftLimit;
    public float _fRightLimit;
    public float _fSpeed;
    public float _fRotationSpeed;


    Vector3 v3Pos;

    void Start()
    {
        v3Pos = transform.position;
        mSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        mfTime = Time.time;
        miIndex = 0;

        IsKinematic = false;
        mbAnimation = true;

        mpMaterial = collider2D.sharedMaterial;
        mfDrag = rigidbody2D.drag;
        mfAngularDrag = rigidbody2D.angularDrag;
    }

    void Update()
    {
       

        if (!IsEditMode && !mbPause)
        {
            NormalBehaviour();
        }
    }

    /// <summary>
    /// Any collision swaps in the hit sprite and freezes the frame cycle; ResumeAnimation
    /// re-enables it after _fHitFrameDelay seconds, and the next flying frame then replaces the hit
    /// image.
    /// </summary>
    void OnCollisionEnter2D()
    {
        mSpriteRenderer.sprite = _sHitImage;
        Invoke("ResumeAnimation", _fHitFrameDelay);
        mbAnimation = false;
    }

    void NormalBehaviour()
    {
        if (!mbStop)
        {
            // Frames advance at most one per Update, so an interval shorter than a frame runs at
            // the frame rate. The index wraps after the last frame, e.g. with 4 frames it shows 0,
            // 1, 2, 3, 0.
            if (mbAnimation && Time.time - mfTime >= _fInterval)
            {
                mSpriteRenderer.sprite = _sarrFlyFrames[miIndex];
                miIndex++;

                mfTime = Time.time;

                if(miIndex == _sarrFlyFrames.Length)
                {
                    miIndex = 0;
                }
            }

            Vector3 v3Scale = transform.localScale;
            if (v3Scale.x >= 0)
            {
                transform.Translate(Vector3.right * Time.deltaTime * _fSpeed, Space.Self);

                if (transform.position.x >= _fRightLimit)
                {
                    transform.position = new Vector3(_fLeftLimit, v3Pos.y, v3Pos.z);
                    transform.localEulerAngles = Vector3.zero;
                    mbStop = true;
                    Invoke("Resume", _fRepetationDelay);
                }
            }

            else
            {
                transform.Translate(-Vector3.right * Time.deltaTime * _fSpeed, Space.Self);

                if (transform.position.x <= _fLeftLimit)
                {
                    transform.position = new Vector3(_fRightLimit, v3Pos.y, v3Pos.z);
                    transform.localEulerAngles = Vector3.zero;
                    mbStop = true;
                    Invoke("Resume", _fRepetationDelay);
                }
            }

            // Inside the stop check, unlike AeroPlane, so tilt recovery pauses during the repeat
            // delay; wrapping has already reset the angles to zero by then.
            if (transform.localEulerAngles.z != 0)
            {
                float newAngle = Mathf.MoveTowardsAngle(transform.localEulerAngles.z, 0, _fRotationSpeed * Time.deltaTime);
                transform.localEulerAngles = new Vector3(0, 0, newAngle);
            }
        }
    }

    void Resume()
    {
        mbStop = false;
    }

    void ResumeAnimation()
    {
        mbAnimation = true;
    }

    /////// Edit Mode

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
        // Recaptured so the bird's flight height follows where it was placed in edit mode.
        v3Pos = transform.position;

        collider2D.sharedMaterial = mpMaterial;
        rigidbody2D.drag = mfDrag;
        rigidbody2D.angularDrag = mfAngularDrag;

        rigidbody2D.isKinematic = IsKinematic;
    }

    public void FlipObject()
    {
        Vector3 v3Scale = this.transform.localScale;
        if (v3Scale.x >= 0)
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

    }

    public void OnPause()
    {
        mbPause = true;
    }


    public void OnResume()
    {
        mbPause = false;
    }
}
