/*
 * A placeable trash bin with no behaviour of its own beyond the shared edit, play, selection and
 * pause handling. SwitchToEditMode swaps in heavy damping and a kinematic body, and
 * SwitchToPlayMode restores the material and drag cached in Start. While selected or paused the
 * body is kinematic, and pausing saves its velocity for OnResume to hand back.
 */
using UnityEngine;

public class TrashBin : MonoBehaviour, IObject
{
    private PhysicsMaterial2D mpMaterial;
    private float mfDrag;
    private float mfAngularDrag;
    private bool mbIsEditMode;
    private bool mbIsKinematic;

    private Vector2 mv2Velocity;
    #region IObject Interface Implementation
    public PhysicsMaterial2D PhysicsMaterial { get { return mpMaterial; } set { mpMaterial = value; } }
    public float Drag { get { return mfDrag; } set { mfDrag = value; } }
    public float AngularDrag { get { return mfAngularDrag; } set { mfAngularDrag = value; } }
    public bool IsEditMode { get { return mbIsEditMode; } set { mbIsEditMode = value; } }
    public bool IsKinematic { get { return mbIsKinematic; } set { mbIsKinematic = value; } }
    #endregion

    // Use this for initialization
    void Start()
    {
        // Always dynamic in play, whatever the body's state at Start.
        IsKinematic = false;
        mpMaterial = collider2D.sharedMaterial;
        mfDrag = rigidbody2D.drag;
        mfAngularDrag = rigidbody2D.angularDrag;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsEditMode == false) NormalBehaviour();
    }

    /* Normal mode behaviour */
    void NormalBehaviour()
    {
    }

    #region IObject Interface implementation

    public void SwitchToEditMode()
    {
        mbIsEditMode = true;

        // Without a material, with drag 10 and a kinematic body, the bin stays still while it is
        // placed.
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

        // Either branch negates x, mirroring the bin horizontally.
        if (tScale.x >= 0) transform.localScale = new Vector3(-tScale.x, tScale.y, tScale.z);
        else transform.localScale = new Vector3(tScale.x * -1, tScale.y, tScale.z);
    }

    public void OnSelect()
    {
        rigidbody2D.isKinematic = true;
    }

    public void OnUnSelect()
    {
        rigidbody2D.isKinematic = IsKinematic;
    }

    public void OnPause()
    {
        // The velocity is saved first, because the body is frozen next.
        mv2Velocity = rigidbody2D.velocity;
        rigidbody2D.isKinematic = true;
    }

    public void OnResume()
    {
        // Back to dynamic, then the saved velocity is restored.
        rigidbody2D.isKinematic = false;
        rigidbody2D.velocity = mv2Velocity;
    }

    #endregion
}
