// Stand-in for the phone platform's ad, in-app purchase, rating and exit popup services, which
// can't be had here. Each request is recorded in order and reported; a purchase answers unpaid
// ("false") unless a test's own call sets PurchasesPaid.
using System.Collections.Generic;
using UnityEngine;

public enum eEXTERNAL_REQ_TYPE
{
	Initialize,
	Show_Banner_Bottom_Ads,
	Show_Banner_Top_Ads,
	Show_FullScreen_Ads,
	Hide_Banner_Ads,
	Hide_FullScreen_Ads,
	RateApplication,
	ShowPopup,
	InAppConsumable,
	InAppNonConsumable
}

public enum eEXTERNAL_BackGround_FullAds
{
	Activate,
	Deactivate
}

public enum eEXTERNAL_Build_Type
{
	Standard,
	Premium,
	Custom
}

public delegate void ExternalCallback(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus);

public class ExternalInterfaceHandler
{
	private static ExternalInterfaceHandler msInstance;

	public static ExternalInterfaceHandler Instance
	{
		get { return msInstance ?? (msInstance = new ExternalInterfaceHandler()); }
	}

	public eEXTERNAL_Build_Type BuildType = eEXTERNAL_Build_Type.Standard;
	public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds;
	/// <summary>Only a test sets this: the platform then answers purchases as paid.</summary>
	public bool PurchasesPaid;
	public List<KeyValuePair<eEXTERNAL_REQ_TYPE, string>> Requests = new List<KeyValuePair<eEXTERNAL_REQ_TYPE, string>>();

	public void SendRequest(eEXTERNAL_REQ_TYPE peType, string pId, ExternalCallback pCallback)
	{
		Requests.Add(new KeyValuePair<eEXTERNAL_REQ_TYPE, string>(peType, pId));
		Engine.Report("platform " + peType + (pId == string.Empty ? "" : " " + pId));
		if (pCallback != null && (peType == eEXTERNAL_REQ_TYPE.InAppConsumable || peType == eEXTERNAL_REQ_TYPE.InAppNonConsumable))
		{
			pCallback(peType, pId, PurchasesPaid ? "true" : "false");
		}
	}
}
