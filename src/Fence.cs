/*
 * A fixed obstacle that shoves the object named "Ball" away from its center when the two collide.
 * Start caches the physics settings that SwitchToEditMode replaces with heavy damping and a
 * kinematic body, and SwitchToPlayMode restores them. Pausing has no effect on it.
 */
using UnityEngine;

public class Fence : MonoBehaviour, IObject
{
	private PhysicsMaterial2D mpMaterial;
    private float mfDrag;
    private float mfAngularDrag;
    private bool mbIsEditMode;
    private bool mbIsKinematic;
    public float _fBallForce;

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
        if (IsEditMode == false) NormalBehaviour();
    }

    void OnCollisionEnter2D(Collision2D pObj)
    {
        if (pObj.transform.name == "Ball")
        {
            // Points from the ball to the fence center. Negating it pushes the ball outward along
            // that line with force _fBallForce.
            Vector2 dir = (transform.position - pObj.gameObject.transform.position ).normalized;
            pObj.gameObject.rigidbody2D.AddForce(-dir * _fBallForce);
        }
    }

    /* Normal mode behaviour */
    void NormalBehaviour()
    {
    }

    #region IObject interface Implementation

    public void SwitchToEditMode()
    {
        mbIsEditMode = true;

        // Without a material, the collider uses no custom bounce or friction while editing.
        collider2D.sharedMaterial = null;
        rigidbody2D.drag = 10;
        rigidbody2D.angularDrag = 10;

        // Kinematic so physics leaves the fence where it is placed.
        rigidbody2D.isKinematic = true;
    }

    public void SwitchToPlayMode()
    {
        mbIsEditMode = false;

        collider2D.sharedMaterial = mpMaterial;
        rigidbody2D.drag = mfDrag;
        rigidbody2D.angularDrag = mfAngularDrag;

        // Returns to the kinematic flag read in Start.
        rigidbody2D.isKinematic = IsKinematic;
    }

    public void FlipObject()
    {
        Vector3 tScale = transform.localScale;

        // Either branch negates x, mirroring the fence horizontally.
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
    }

    public void OnResume()
    {
    }

    #endregion
}
