/*
 * Loads level wave layouts from a per-world XML resource, and reads or rewrites per-world user XML
 * files of star and label values. LoadDataLevelfromXml picks the root child at pLevel.m_iLevel, a
 * zero-based index. It turns each wave child into a TheWave holding one TheRoad per grandchild,
 * read from that grandchild's name, road and number attributes. In the user files, each root child
 * stores the label in its first child and the star count in its second. The save methods rewrite
 * those files for the current INDEX_WORKD only.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class TheLoadXmlManager : MonoBehaviour
{
	public static void LoadDataLevelfromXml (TheLevel pLevel)
	{
		
		TextAsset _textAsset;
		XmlDocument _xmlDoc = new XmlDocument ();
		// With no resolver, the parser fetches no external DTDs or entities.
		_xmlDoc.XmlResolver = null;


		// A load failure is thrown again with the level resource it could not read.
		try {
			_textAsset = Resources.Load<TextAsset> (PathOfDataGame());
			_xmlDoc.LoadXml (_textAsset.text);
		} catch (System.Exception e) {
			throw new System.IO.InvalidDataException ("Level data " + PathOfDataGame () + " could not be read", e);
		}

		//start load
		XmlNode _nodeLevel = _xmlDoc.DocumentElement.ChildNodes [pLevel.m_iLevel];

		//so wave cua level
		pLevel.M_iNumOfWaveOnThisLevel = _nodeLevel.ChildNodes.Count;

		//khoi tao cac wave
		for (int indexWave = 0; indexWave < pLevel.M_iNumOfWaveOnThisLevel; indexWave++) {
			//cac node cua index infor
			XmlNode nodeWave = _nodeLevel.ChildNodes [indexWave];

			TheWave wave = new TheWave ();
			wave.Init ();
			wave.m_iTotalRoad = nodeWave.ChildNodes.Count;
			//cac muc tieu
			for (int indexRoad = 0; indexRoad < wave.m_iTotalRoad; indexRoad++) {
				TheRoad road = new TheRoad ();
				road.Init ();
				road.m_NameEnemy = nodeWave.ChildNodes [indexRoad].Attributes ["name"].InnerText;
				// int.Parse throws FormatException on non-numeric road or number text, and a
				// missing attribute throws NullReferenceException.
				road.m_iIdOfRoad = int.Parse (nodeWave.ChildNodes [indexRoad].Attributes ["road"].InnerText);
				road.m_iNumberEnemy = int.Parse (nodeWave.ChildNodes [indexRoad].Attributes ["number"].InnerText);
				
				wave.m_theRoad.Add (road);
			}
			pLevel.m_listTheWave.Add (wave);


		}
		Debug.Log ("Load Level Done !!!");

	}
	public static void LoadStarWorldfromXml (List<int> pList, int pIndexOfWorld)
	{
		pList.Clear ();

		XmlDocument _xmlDoc = new XmlDocument ();
		_xmlDoc.XmlResolver = null;
		_xmlDoc.Load (ThePathDataManager.GetPath_UserData(pIndexOfWorld));
		XmlElement _root = _xmlDoc.DocumentElement;

		for (int i = 0; i < _root.ChildNodes.Count; i++) {
			
			// Each root child needs at least two children, otherwise ChildNodes[1] is null and
			// InnerText throws.
			pList.Add (int.Parse (_root.ChildNodes [i].ChildNodes [1].InnerText));
		}

	}
	public static void LoadLabelDiffcuftfromXml (List<int> pList, int pIndexOfWorld)//label la dau hieu nhan biet do kho
	{
		pList.Clear ();

		XmlDocument _xmlDoc = new XmlDocument ();
		_xmlDoc.XmlResolver = null;
		_xmlDoc.Load (ThePathDataManager.GetPath_UserData(pIndexOfWorld));
		XmlElement _root = _xmlDoc.DocumentElement;

		for (int i = 0; i < _root.ChildNodes.Count; i++) {
			
			pList.Add (int.Parse (_root.ChildNodes [i].ChildNodes [0].InnerText));
		}

	}

	public static void SaveStarWorldToXml (List<int> pList)
	{
		XmlDocument _xmlDoc = new XmlDocument ();
		_xmlDoc.XmlResolver = null;
		_xmlDoc.Load (ThePathDataManager.GetPath_UserData(TheIndexLevelManager.INDEX_WORKD));
		XmlElement _root = _xmlDoc.DocumentElement;

		for (int i = 0; i < _root.ChildNodes.Count; i++) {

			// pList must hold an entry for every root child. A shorter list throws
			// ArgumentOutOfRangeException, and the file is then not saved.
			_root.ChildNodes [i].ChildNodes [1].InnerText = pList [i].ToString ();
		}

		_xmlDoc.Save (ThePathDataManager.GetPath_UserData(TheIndexLevelManager.INDEX_WORKD));
		Debug.Log("SAVE STAR DONE !");
	}
	public static void SaveLabelDiffcuftToXml (List<int> pList)
	{
		XmlDocument _xmlDoc = new XmlDocument ();
		_xmlDoc.XmlResolver = null;
		_xmlDoc.Load (ThePathDataManager.GetPath_UserData(TheIndexLevelManager.INDEX_WORKD));
		XmlElement _root = _xmlDoc.DocumentElement;

		for (int i = 0; i < _root.ChildNodes.Count; i++) {

			_root.ChildNodes [i].ChildNodes [0].InnerText = pList [i].ToString ();
		}

		_xmlDoc.Save (ThePathDataManager.GetPath_UserData(TheIndexLevelManager.INDEX_WORKD));
		Debug.Log("SAVE STAR DONE !");
	}


	static string PathOfDataGame ()
	{
		
		// World index 0 maps to the resource path Data/GameData/World_1.
		return  ThePathDataManager.GetPathWorld (TheIndexLevelManager.INDEX_WORKD) ;
	}

}
