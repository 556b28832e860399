/*
 * A breakable pumpkin: when the object named "Ball" collides with it, it spawns a particle effect
 * at its position and destroys itself. Start caches the material and drag for SwitchToPlayMode to
 * restore after SwitchToEditMode overrides them. Selection and pause make the body kinematic and
 * later release it, and pause also keeps its velocity.
 */
using UnityEngine;

public class Pumpkin : MonoBehaviour, IObject
{
    private PhysicsMaterial2D mpMaterial;
    private float mfDrag;
    private float mfAngularDrag;
    private bool mbIsEditMode;
    private bool mbIsKinematic;

    public GameObject _oParticleEffect;

    private Vector2 mv2Velocity;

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
        // Set to false whatever the body's starting state, so play mode and unselect always leave
        // a dynamic body.
        IsKinematic = false;
        mpMaterial = collider2D.sharedMaterial;
        mfDrag = rigidbody2D.drag;
        mfAngularDrag = rigidbody2D.angularDrag;
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (IsEditMode == false) NormalBehaviour();	
	}

    void OnCollisionEnter2D(Collision2D pObj)
    {
        if (pObj.gameObject.name == "Ball")
        {
            Instantiate(_oParticleEffect, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    /* Normal mode behaviour */
    void NormalBehaviour()
    {
            
    }

    #region IObject Interface implementation

    public void SwitchToEditMode()
    {
        mbIsEditMode = true;

        // Without a material, with drag 10 and a kinematic body, the pumpkin stays where it is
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

        // Either branch negates x, mirroring the pumpkin horizontally.
        if (tScale.x >= 0) transform.localScale = new Vector3(-tScale.x, tScale.y, tScale.z);
        else transform.localScale = new Vector3(tScale.x * -1, tScale.y, tScale.z);
    }

    public void OnSelect()
    {
        // Kinematic while selected, so physics does not move it.
        rigidbody2D.isKinematic = true;
    }

    public void OnUnSelect()
    {
        rigidbody2D.isKinematic = IsKinematic;
    }

    public void OnPause()
    {
        // The velocity is read before the body goes kinematic, and OnResume writes it back.
        mv2Velocity = rigidbody2D.velocity;
        rigidbody2D.isKinematic = true;
    }

    public void OnResume()
    {
        // Turns dynamic again before the saved velocity is reapplied.
        rigidbody2D.isKinematic = false;
        rigidbody2D.velocity = mv2Velocity;
    }

    #endregion
}
