/*
 * Drives a balloon that bobs up and down around a stored height. When the object named "Ball" hits
 * it, the balloon glides away from the ball and shoves the ball back. Start caches the physics
 * settings that SwitchToEditMode overrides and SwitchToPlayMode restores. A hit sets a target and
 * a flag that NormalBehaviour follows until the balloon arrives, then bobbing resumes around the
 * new height.
 */
using UnityEngine;

public class Balloon : MonoBehaviour, IObject
{
    private PhysicsMaterial2D mpMaterial;
    private float mfDrag;
    private float mfAngularDrag;
    private bool mbIsEditMode;
    private bool mbIsKinematic;

    private GameObject moRope1;
    private GameObject moRope2;
    private bool mbShift;
    private bool mbPause;

    public float _fShiftDistance;
    public float _fSpeed;
    public float _fForce;
    public float _fBallForce;

    /// <summary>
    /// Center height of the bob. It is reset when a shift ends and when play mode starts.
    /// </summary>
    float mfPosY;
    /// <summary>
    /// +1 moves up and -1 moves down. It flips at each end of the bob range.
    /// </summary>
    int miDirection;

    /// <summary>
    /// Unit vector from the ball to the balloon at the last hit. The sign of its x picks which
    /// arrival test ends the shift.
    /// </summary>
    private Vector2 mv2Dir;
    private Vector2 mv2TargetPos;
    private Vector2 mv2VelocityRope1;
    private Vector2 mv2VelocityRope2;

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

        mfPosY = transform.position.y;
        miDirection = 1;

        mv2VelocityRope1 = Vector2.zero;
        mv2VelocityRope2 = Vector2.zero;
        // Only this name gets rope references. For any other balloon moRope1 stays null, so
        // OnPause and OnResume change nothing.
        if (transform.name == "Balloon1")
        {
            moRope1 = transform.Find("Rope1").gameObject;
            moRope2 = transform.Find("Rope2").gameObject;
        }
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
            mv2Dir = (transform.position - pObj.transform.position).normalized;
            // Example: a balloon at (0,0) and a ball at (-1,0) give direction (1,0). With _fForce
            // 2 the target is (2,0).
            mv2TargetPos = new Vector2(transform.position.x + mv2Dir.x * _fForce, transform.position.y + mv2Dir.y * _fForce);
            ShiftBalloon();

            // Pushes the ball along the opposite direction, away from the balloon.
            pObj.gameObject.rigidbody2D.AddForce(-mv2Dir * _fBallForce);
        }
    }

    /* Shifting the balloon */
    void ShiftBalloon()
    {
        mbShift = true;        
    }

    /* Normal mode behaviour */
    void NormalBehaviour()
    {
        if (mbShift == false)
        {
            // Moves along the object's own up axis, so a rotated balloon bobs along its tilt. The
            // step is scaled per second by deltaTime.
            transform.Translate(Vector3.up * Time.deltaTime * _fSpeed * miDirection, Space.Self);

            // Reverses once y leaves the band center ± _fShiftDistance. For example, center 3 and
            // distance 0.5 turn at 3.5 and 2.5.
            if (transform.position.y >= mfPosY + _fShiftDistance || transform.position.y <= mfPosY - _fShiftDistance)
                miDirection = miDirection * -1;
        }
        else
        {
            // Each frame the balloon covers a fraction of the remaining gap, and higher drag slows
            // it. Zero drag is treated as 0.1. Example: drag 2 at 0.02 s per frame moves 10% of
            // the gap. Assigning a Vector2 sets z to 0.
            transform.position = Vector2.Lerp(transform.position, mv2TargetPos, Time.deltaTime * 10 / (rigidbody2D.drag > 0 ? rigidbody2D.drag : 0.1f));
            // Arrival is judged on x alone, within 0.02 of the target on the side being
            // approached. A direction whose x is exactly 0 passes this test on the first frame.
            if (mv2Dir.x >= 0 && transform.position.x >= mv2TargetPos.x - 0.02f) 
            { 
                // The stopping point becomes the new bob center.
                mfPosY = transform.position.y; 
                mbShift = false;
            }
            else if (mv2Dir.x < 0 && transform.position.x <= mv2TargetPos.x + 0.02f) 
            { 
                mfPosY = transform.position.y; 
                mbShift = false;
            }
        }
    }

    /// <summary>
    /// Mirrors the x of both the anchor and the connected anchor of the first two HingeJoint2D
    /// components when the x scale is negative. It needs at least two such joints.
    /// </summary>
    void SetAnchorPoints()
    {
        int tDir = transform.localScale.x >= 0 ? 1 : -1;

        HingeJoint2D[] toJoints = GetComponents<HingeJoint2D>();
        toJoints[0].anchor = new Vector2(toJoints[0].anchor.x * tDir, toJoints[0].anchor.y);
        toJoints[1].anchor = new Vector2(toJoints[1].anchor.x * tDir, toJoints[1].anchor.y);

        toJoints[0].connectedAnchor = new Vector2(toJoints[0].connectedAnchor.x * tDir, toJoints[0].connectedAnchor.y);
        toJoints[1].connectedAnchor = new Vector2(toJoints[1].connectedAnchor.x * tDir, toJoints[1].connectedAnchor.y);
    }

    #region IObject Interface implementation

    /// <summary>
    /// Drops the material, damps motion heavily and makes the body kinematic, so physics leaves it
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
        // Recenters the bob on where the balloon was placed.
        mfPosY = transform.position.y;
        collider2D.sharedMaterial = mpMaterial;
        rigidbody2D.drag = mfDrag;
        rigidbody2D.angularDrag = mfAngularDrag;

        rigidbody2D.isKinematic = IsKinematic;
    }

    public void FlipObject()
    {
        Vector3 tScale = transform.localScale;

        // Either branch negates x, mirroring the balloon horizontally.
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
    /// Saves each rope's velocity and freezes the rope. Setting mbPause also stops NormalBehaviour.
    /// </summary>
    public void OnPause()
    {
        if (moRope1)
        {
            mv2VelocityRope1 = moRope1.rigidbody2D.velocity;
            moRope1.rigidbody2D.isKinematic = true;

            mv2VelocityRope2 = moRope2.rigidbody2D.velocity;
            moRope2.rigidbody2D.isKinematic = true;

            mbPause = true;
        }
    }

    public void OnResume()
    {
        if (moRope1)
        {
            // Each rope becomes dynamic again and gets back the velocity saved by OnPause.
            moRope1.rigidbody2D.isKinematic = false;
            moRope1.rigidbody2D.velocity = mv2VelocityRope1;

            moRope2.rigidbody2D.isKinematic = false;
            moRope2.rigidbody2D.velocity = mv2VelocityRope2;

            mbPause = false;
        }
    }

    #endregion
}
