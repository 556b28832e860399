/*
 * Holds a crane whose children named "Hook" and "Box" are looked up in Start. Start also caches
 * the material, drag and kinematic flag that SwitchToEditMode overrides and SwitchToPlayMode
 * restores. Pausing freezes only the hook and the box and keeps their velocities so OnResume can
 * hand them back.
 */
using UnityEngine;

public class Crane : MonoBehaviour, IObject
{
	private PhysicsMaterial2D mpMaterial;
    private float mfDrag;
    private float mfAngularDrag;
    private bool mbIsEditMode;
    private bool mbIsKinematic;

    private GameObject moHook;
    private GameObject moBox;
    private Vector2 mv2VelocityHook;
    private Vector2 mv2VelocityBox;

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
        // Both children must exist, because Transform.Find returns null when no child has the
        // name.
        moHook = transform.Find("Hook").gameObject;
        moBox = transform.Find("Box").gameObject;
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

    #region IObject interface Implementation

    /// <summary>
    /// Clears the material, damps motion heavily and makes the body kinematic, so physics leaves it
    /// where it is placed.
    /// </summary>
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

        // Returns to the kinematic flag read in Start.
        rigidbody2D.isKinematic = IsKinematic;
    }

    public void FlipObject()
    {
        Vector3 tScale = transform.localScale;

        // Either branch negates x, mirroring the crane horizontally.
        if (tScale.x >= 0) transform.localScale = new Vector3(-tScale.x, tScale.y, tScale.z);
        else transform.localScale = new Vector3(tScale.x * -1, tScale.y, tScale.z);
    }

    public void OnSelect()
    {

    }

    public void OnUnSelect()
    {

    }

    /// <summary>
    /// Saves each child's velocity before making it kinematic, which stops it. The crane body
    /// itself is not touched.
    /// </summary>
    public void OnPause()
    {
        mv2VelocityHook = moHook.rigidbody2D.velocity;
        moHook.rigidbody2D.isKinematic = true;

        mv2VelocityBox = moBox.rigidbody2D.velocity;
        moBox.rigidbody2D.isKinematic = true;
    }

    public void OnResume()
    {
        // Each child becomes dynamic again and takes back the velocity saved by OnPause.
        moHook.rigidbody2D.isKinematic = false;
        moHook.rigidbody2D.velocity = mv2VelocityHook;

        moBox.rigidbody2D.isKinematic = false;
        moBox.rigidbody2D.velocity = mv2VelocityBox;
    }

    #endregion
}
