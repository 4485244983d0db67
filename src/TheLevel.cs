/*
 * Singleton that copies the world and level indices in Awake, and LoadLevel rebuilds m_listTheWave
 * from XML.
 */
using System.Collections.Generic;
using UnityEngine;

public class TheLevel : MonoBehaviour
{

	public static TheLevel Instance;
	public List<TheWave> m_listTheWave;
	public int m_iLevel;
	public int m_iWorld;
	public int M_iNumOfWaveOnThisLevel = 0;
	// Use this for initialization
	void Awake(){
		
		Instance = GetComponent<TheLevel> ();
		m_iWorld = TheIndexLevelManager.INDEX_WORKD;
		m_iLevel = TheIndexLevelManager.INDEX_LEVEL;
	}
	public void Init(){		
		m_listTheWave = new List<TheWave> ();
	}
	public void LoadLevel(){
		// Init replaces the list, so repeated loads don't append the waves twice.
		Init();
		TheLoadXmlManager.LoadDataLevelfromXml (this);     
	}
}
