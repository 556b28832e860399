/*
 * Sends an Initialize request to the external interface handler in Awake, then logs.
 */
using UnityEngine;

public class ExternalInitializer : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
	{
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
        Debug.Log("Executed");
	}
	
    void Start()
    {

    }
}
