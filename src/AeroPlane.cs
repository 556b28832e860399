/*
 * Moves the object back and forth along a horizontal band in play mode, and swaps its physics
 * settings while it is being edited. Each frame Update calls NormalBehaviour unless edit mode or
 * pause is on. NormalBehaviour moves the object toward the side its x scale faces; past a limit it
 * jumps to the opposite limit, halts, and schedules Resume after the repeat delay.
 * SwitchToEditMode and SwitchToPlayMode toggle collider material, drag and kinematic state, and
 * play mode restores values captured in Start.
 */
using UnityEngine;

public class AeroPlane : MonoBehaviour , IObject
{
    //////////////////////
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
    /////////////

    bool mbStop, mbPause;

    public float _fRepetationDelay;
    public float _fLeftLimit;
    public float _fRightLimit;
    public float _fSpeed;
    public float _fRotationSpeed;

    /// <summary>
    /// Recorded at Start and again on each switch to play mode; its y and z become where the object
    /// reappears after wrapping, so moving it in edit mode changes that height.
    /// </summary>
    Vector3 v3Pos;

    void Start()
    {
        // Play mode copies this flag onto the body, so the object leaves edit mode non-kinematic
        // unless IsKinematic is set afterwards.
        IsKinematic = false;

        // Edit Mode
        mpMaterial = collider2D.sharedMaterial;
        mfDrag = rigidbody2D.drag;
        mfAngularDrag = rigidbody2D.angularDrag;

        v3Pos = transform.position;
        mbStop = false;
    }

    void Update()
    {
       

        if (!IsEditMode && !mbPause)
        {
            NormalBehaviour();
        }
    }

    void NormalBehaviour()
    {
        if (!mbStop)
        {
            Vector3 v3Scale = transform.localScale;
            // A non-negative x scale means facing right. Translate in Self space ignores scale, so
            // the flipped case negates the direction itself. Example: speed 5 at 0.02 s per frame
            // moves 0.1 units per frame.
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
        }

        // Runs even while stopped, easing any tilt back to zero; MoveTowardsAngle takes the
        // shorter way across 0/360, so 350 degrees heads up toward 360.
        if(transform.localEulerAngles.z != 0)
        {
            float newAngle = Mathf.MoveTowardsAngle(transform.localEulerAngles.z, 0, _fRotationSpeed * Time.deltaTime);
            transform.localEulerAngles = new Vector3(0, 0, newAngle);                
        }
    }

    void Resume()
    {
        mbStop = false;
    }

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
