using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System;

/// <summary>
/// Level manager.
/// </summary>
public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// The m game manager.
	/// </summary>
	private GameManager mGameManager;

	/// <summary>
	/// The _ arr objects.
	/// </summary>
	public GameObject[] _arrObjects;

	/// <summary>
	/// The al objects.
	/// </summary>
	ArrayList alObjects;

	/// <summary>
	/// The _b asset path.
	/// </summary>
	public bool _bAssetPath;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		alObjects = new ArrayList ();
		mGameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}

	/// <summary>
	/// Loads the level.
	/// </summary>
	/// <returns><c>true</c>, if level was loaded, <c>false</c> otherwise.</returns>
	/// <param name="iLevel">I level.</param>
	public bool LoadLevel (int iLevel)
	{
		// Looked up again so LoadLevel also works when it is called before Start has run.
		mGameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		string LevelName = "Level" + iLevel + "Data";
		//Load data from XML
		bool isLevelXMLValid;
		string prefabName;
		Vector3 positionMeter = new Vector3 (0f, 0f, 0f);
		Quaternion pixelRotation = new Quaternion (0f, 0f, 0f, 0f);
		Vector3 scale = new Vector3 (0f, 0f, 0f);

		try {
			TextAsset textAsset = (TextAsset)Resources.Load ("XML/" + LevelName);
			XmlDocument xmlDoc = new XmlDocument ();
			// With no resolver, DTDs or external entities named in the level file are not fetched.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml (textAsset.text);

			XmlNode xmlNode = xmlDoc.DocumentElement;
			// Root attributes are read by position: index 1 is the ball count and index 2 the
			// target score. A missing or non-numeric value throws, and the level then reports
			// false.
			mGameManager.NumberOfBalls = Convert.ToInt32 (xmlNode.Attributes [1].Value);
			mGameManager.ScoreNeededToCompleteTheLevel = Convert.ToInt32 (xmlNode.Attributes [2].Value);

			XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName ("Object");
			for (int i = 0; i < xmlNodeList.Count; i++) {
				prefabName = xmlNodeList [i].Attributes [0].Value;
				// Object attributes are read by position: name, position x y z, rotation x y z w,
				// scale x y z. A failed parse sets that component to 0 rather than throwing.
				float.TryParse (xmlNodeList [i].Attributes [1].Value, out positionMeter.x);
				float.TryParse (xmlNodeList [i].Attributes [2].Value, out positionMeter.y);
				float.TryParse (xmlNodeList [i].Attributes [3].Value, out positionMeter.z);
				float.TryParse (xmlNodeList [i].Attributes [4].Value, out pixelRotation.x);
				float.TryParse (xmlNodeList [i].Attributes [5].Value, out pixelRotation.y);
				float.TryParse (xmlNodeList [i].Attributes [6].Value, out pixelRotation.z);
				float.TryParse (xmlNodeList [i].Attributes [7].Value, out pixelRotation.w);
				float.TryParse (xmlNodeList [i].Attributes [8].Value, out scale.x);
				float.TryParse (xmlNodeList [i].Attributes [9].Value, out scale.y);
				float.TryParse (xmlNodeList [i].Attributes [10].Value, out scale.z);
				// If an exception occurs part way through, the objects already placed stay in the
				// scene.
				InstantiateObject (positionMeter, pixelRotation, scale, prefabName);
			}
			isLevelXMLValid = true;

		} catch (Exception) {
			isLevelXMLValid = false;
			mGameManager.ResetValues ();
			// Set after ResetValues, so LevelNumber holds iLevel on a false return whatever the
			// reset changes.
			mGameManager.LevelNumber = iLevel;
		}
		return isLevelXMLValid;
	}

	/// <summary>
	/// Writes XML data.
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="filename">Filename.</param>
	/// <param name="GameName">Game name.</param>
	public void WriteXMLData (string data, string filename, string GameName)
	{
		string savePath = Application.dataPath;
		savePath += "/";
		// For example, dataPath "/p/Game/Assets" loses 5 characters to become "/p/Game/As", then
		// everything from the last '/', giving "/p/Game".
		String FilePath = Application.dataPath.Substring (0, Application.dataPath.Length - 5);
		FilePath = FilePath.Substring (0, FilePath.LastIndexOf ('/'));
		if (!_bAssetPath) {
			savePath = FilePath + "/Documents/GameXmlDocuments/" + GameName;
		} else {
			savePath = FilePath + "/Assets/Resources/" + GameName;
		}

		if (Directory.Exists (savePath)) {
		} else
			Directory.CreateDirectory (savePath);

		if (!_bAssetPath) {
			savePath = FilePath + "/Documents/GameXmlDocuments/" + GameName + "/";
		} else {
			savePath = FilePath + "/Assets/Resources/" + GameName + "/";
		}
		// ASCII encoding writes any non-ASCII character as '?', and an existing file of the same
		// name is overwritten.
		File.WriteAllBytes (savePath + filename, System.Text.Encoding.ASCII.GetBytes (data));
	}

	/// <summary>
	/// Gets the file path.
	/// </summary>
	/// <returns>The file path.</returns>
	/// <param name="filename">Filename.</param>
	/// <param name="GameName">Game name.</param>
	public string GetFilePath (string filename, string GameName)
	{
		string savePath = Application.dataPath;
		savePath += "/";
		// This uses the same root and folder rules as WriteXMLData, so files written there are
		// found here.
		string FilePath = Application.dataPath.Substring (0, Application.dataPath.Length - 5);
		FilePath = FilePath.Substring (0, FilePath.LastIndexOf ('/'));
		if (!_bAssetPath) {
			savePath = FilePath + "/Documents/GameXmlDocuments/" + GameName + "/";
		} else {
			savePath = FilePath + "/Assets/Resources/" + GameName + "/";
		}
		return savePath + filename;
	}

	/// <summary>
	/// Instantiates the object.
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="rot">Rot.</param>
	/// <param name="sca">Sca.</param>
	/// <param name="sName">S name.</param>
	private void InstantiateObject (Vector3 pos, Quaternion rot, Vector3 sca, string sName)
	{
		GameObject goObject = null;
		//Search for prefab with same name
		for (int i = 0; i < _arrObjects.Length; i++) {
			if (_arrObjects [i].name == sName) {
				goObject = _arrObjects [i];
				break;
			}
		}
		//Golden ball checking
		if (DataHandler.GetLevelGoldenBallCollected (mGameManager.LevelNumber) && sName == "GoldenBall") {
			return;
		}
		// sName must match a prefab name in _arrObjects; otherwise goObject is still null here.
		GameObject tempObject = (GameObject)Instantiate (goObject, new Vector3 (pos.x, pos.y, pos.z), new Quaternion (rot.x, rot.y, rot.z, rot.w));
		tempObject.transform.localScale = new Vector3 (sca.x, sca.y, sca.z);
		tempObject.name = goObject.name;
		// NumberOfBalls was read from the root attributes before any object was placed.
		if (mGameManager.NumberOfBalls >= 0 && tempObject.name == "Ball") {
			mGameManager.SetBallPosition (new Vector2 (pos.x, pos.y));
			mGameManager.AssignBall (tempObject);
		} else if (tempObject.name == "Player") {
			tempObject.GetComponent<Collider2D> ().enabled = false;
			mGameManager.AssignPlayer (tempObject);
		}
	}

	/// <summary>
	/// Gets the level list.
	/// </summary>
	/// <returns>The level list.</returns>
	public List<int> GetLevelList ()
	{
		List<int> liReturn = new List<int> ();
		string filePath;
		for (int i=1; i <= mGameManager.NumberOfLevels; i++) {
			try {
				// This checks files on disk in the "MyGame" folder, not the Resources "XML/"
				// assets that LoadLevel reads. A missing file or folder is skipped; malformed XML
				// throws out of the method.
				filePath = GetFilePath ("Level" + i + "Data.xml", "MyGame");
				XmlDocument xmlDoc = new XmlDocument ();
				xmlDoc.XmlResolver = null;
				xmlDoc.Load (filePath);
				//if the xml is sucessfully read it is added to the level list
				liReturn.Add (i);
			} catch (FileNotFoundException) {
				//do nothing
			} catch (DirectoryNotFoundException) {
				//do nothing
			}
		}
		return liReturn;
	}
}
