/*
 * Controls the shop popup, switching between a coins panel and a boosts panel, each with its
 * matching title sprite. While enabled it marks a popup as open in two places:
 * Main_Gameplay.m_bShowPopUp and an entry in TheBarTop's m_listShowingPopup. When a TheGameStatus
 * instance exists, it also saves the current game status and switches to WaittingUser. OnDisable
 * undoes each of these.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Screen_IAP : MonoBehaviour {

	public static Screen_IAP 	Instance;

	public Button m_buBack;
	public string m_stBackToScene;

	public TheGameStatus.GAME_STATUS m_eCurrenGameStatus;

	public GameObject m_objCOINS;
	public GameObject m_objBOOSTS;

	public bool m_bShowBoosts;

	public Sprite m_spCoin;
	public Sprite m_spBoosts;
	public Image m_imTitle;

	public Text M_txtSeccess;
	TheGameStatus.GAME_STATUS m_CurrentGameStatus;

	void Awake () {
		Instance = this;
	}

	public void ShowPopup (GameObject pPopup) {
		pPopup.SetActive (true);
	}

	public void HidePopup (GameObject pPopup) {
		pPopup.SetActive (false);
	}

	/// <summary>
	/// False shows the coins panel and true the boosts panel. The two button handlers set the flag
	/// and then call this method.
	/// </summary>
	public void SetShow () {
		if (m_bShowBoosts == false) {
			m_objCOINS.SetActive (true);
			m_objBOOSTS.SetActive (false);
			m_imTitle.sprite = m_spCoin;
		} else {
			m_objCOINS.SetActive (false);
			m_objBOOSTS.SetActive (true);
			m_imTitle.sprite = m_spBoosts;
		}
	}

	void OnEnable () {
		SetShow ();
		this.transform.SetAsLastSibling ();
		Main_Gameplay.m_bShowPopUp = true;
		if (TheGameStatus.Instance) {
			m_CurrentGameStatus = TheGameStatus.Instance.m_eGamestatus;
			TheGameStatus.Instance.m_eGamestatus = TheGameStatus.GAME_STATUS.WaittingUser;
			TheGameStatus.Instance.SetGameStatus ();
		}

		// Each opening adds one true and each closing removes one, so through these calls the list
		// grows and shrinks by one per popup.
		TheBarTop.Instance.m_listShowingPopup.Add (true);
	}

	void OnDisable () {
		TheBarTop.Instance.m_listShowingPopup.Remove (true);
		Main_Gameplay.m_bShowPopUp = false;

		if (TheGameStatus.Instance) {
			// Restores the status saved in OnEnable. If no TheGameStatus instance existed then and
			// none exists now, the status is left untouched.
			TheGameStatus.Instance.m_eGamestatus = m_CurrentGameStatus;
			TheGameStatus.Instance.SetGameStatus ();
		}
	}

	public void Button_ShowBoosts () {
		TheAudio.Instance_So.Click (1f);
		m_bShowBoosts = true;
		SetShow ();
	}

	public void Button_ShowCoins () {
		TheAudio.Instance_So.Click (1f);
		m_bShowBoosts = false;
		SetShow ();
	}
}
