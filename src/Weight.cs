/*
 * Scales the body's mass with the area of its transform scale, using the mass at Start as mass per
 * unit area.
 */
using UnityEngine;

public class Weight : MonoBehaviour
{
    private float mfWeightRatio; //scale ratio vs weight

    void Start()
    {
        mfWeightRatio = rigidbody2D.mass;
        SetWeight();
    }

    public void SetWeight()
    {
        rigidbody2D.mass = mfWeightRatio * Mathf.Abs(transform.localScale.x * transform.localScale.y);
    }
}
