/*
 * Holds a car with no movement of its own that still takes part in edit mode, selection and pause
 * by toggling its rigidbody. Selecting or pausing makes the body kinematic so physics stops moving
 * it. Pausing also saves the velocity for OnResume to put back.
 */
using UnityEngine;

public class Car : MonoBehaviour , IObject
{
    //////////////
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

    /////////

    void Start ()
    {
        IsKinematic = false;

        mpMaterial = collider2D.sharedMaterial;
        mfDrag = rigidbody2D.drag;
        mfAngularDrag = rigidbody2D.angularDrag;
    }

    void Update ()
    {
        if (!IsEditMode)
        {
            NormalBehaviour();
        }
    }

    void NormalBehaviour()
    { 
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
        // Kinematic while selected, so gravity and collisions do not move the car; OnUnSelect
        // restores the stored state.
        rigidbody2D.isKinematic = true;
    }

    public void OnUnSelect()
    {
        rigidbody2D.isKinematic = IsKinematic;
    }

    /// <summary>
    /// Velocity saved by OnPause and reapplied by OnResume after the body becomes dynamic again.
    /// </summary>
    Vector2 mv2Velocity;
    public void OnPause()
    {
        mv2Velocity = rigidbody2D.velocity;
        rigidbody2D.isKinematic = true;
    }


    public void OnResume()
    {
        // Sets the body non-kinematic directly rather than restoring IsKinematic, which Start
        // forces to false.
        rigidbody2D.isKinematic = false;
        rigidbody2D.velocity = mv2Velocity; 
    }
}
