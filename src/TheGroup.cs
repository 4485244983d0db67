/*
 * Numbers the level buttons under this group and labels each button with its number.
 */
using UnityEngine;

public class TheGroup : MonoBehaviour
{

	public int m_iIndexGroup;
	// Use this for initialization
	void Start ()
	{		
		Init ();
	}
	
	//init group level
	void Init ()
	{
		for (int i = 0; i < transform.childCount; i++) {
			// Fifteen levels per group, so in group 2, child 0 gets 0 + 15 + 1 = 16.
			transform.GetChild (i).GetComponent<TheButtonLevel> ().m_iIndexLevel = i + (m_iIndexGroup -1) * 15  +1;
			transform.GetChild (i).GetComponentInChildren<TextMesh> ().text = transform.GetChild (i).GetComponent<TheButtonLevel> ().m_iIndexLevel.ToString();
		}
	}
}
