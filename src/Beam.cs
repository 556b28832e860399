/*
 * Spins this object about its forward axis at _fRotationSpeed degrees per second, and can destroy
 * itself together with the beam camera clone.
 */
using UnityEngine;

public class Beam : MonoBehaviour 
{
	public float _fRotationSpeed;
	
	private GameObject moBeamCamera;
		
	void Start () 
	{
		
	}
	
	void Update () 
	{
		transform.Rotate(Vector3.forward, Time.deltaTime * _fRotationSpeed);		
	}
	
	public void DestroySelfWithCamera()
	{
		moBeamCamera = GameObject.Find("BeamCamera(Clone)").gameObject;
		// The method is called by its name, so renaming DestroyObject stops both objects being
		// destroyed two seconds later.
		Invoke("DestroyObject", 2f);
	}
	
	void DestroyObject()
	{
		Destroy(this.gameObject);
		Destroy(moBeamCamera);
	}
}
