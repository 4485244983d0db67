/*
 * Drives the menu scene where the game difficulty is picked. Awake checks whether a daily gift is
 * due, sizes the difficulty labels, restores the saved difficulty into TheGameConfig and ticks the
 * matching button. It then replaces any surviving music and sound objects with fresh copies of the
 * prefabs, and starts the menu music half a second later. The difficulty is kept both in
 * TheGameConfig.GAME_DIFFICULT and under the PlayerPrefs key "GameDiffcult", and WorldSelection
 * writes both. The static Instance lets other scripts, such as the daily gift screen, reach this
 * scene's objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

#pragma warning disable 0219

public class Main_WorldSelection : MonoBehaviour {

	#region khao bao

	public static Main_WorldSelection		Instance;

	public GameObject m_preMusic;
	public GameObject m_preSound;

	public Sprite m_sTick;
	public Sprite m_sNoTick;

	public Button[] m_arrButtonDiffcult;

	public Text txtUserName;
	public Image imaUserIcon;
	public Button buAchevement;
	public Button buLeaderboard;
		
	[Space(20)]
	public List<TheWorldSelec> LIST_WORLD_SELECTION;

	public static int pNumAds;
	[Space(20)]
	public GameObject m_objScreenGiftDaily;

	public Text m_txtEasy;
	public Text m_txtNormal;
	public Text m_txtHard;

	#endregion

	#region ham tinh

	//===========================================
	void Awake () {
		// Keeps the device screen from dimming while this scene runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Instance = this;
		GiftDaily ();
		ResizeFont ();
		// GetInt returns 0 when the key has never been saved, so a first run starts on difficulty
		// 0.
		TheGameConfig.GAME_DIFFICULT = PlayerPrefs.GetInt ("GameDiffcult");
		SetButtonTick ();

		// Audio objects carried over from another scene are found by tag and destroyed, so they
		// are not doubled by the two Instantiate calls below.
		GameObject music_Has = GameObject.FindGameObjectWithTag ("isMusic");
		if (music_Has) {
			Destroy (music_Has);
		}
		GameObject sound_Has = GameObject.FindGameObjectWithTag ("isSound");
		if (sound_Has) {
			Destroy (sound_Has);
		}

		Instantiate (m_preMusic);
		Instantiate (m_preSound);

		StartCoroutine (Delay ());
	}

	// Use this for initialization
	void Start () {

		// Integer division of the screen height: 720 / 30 = 24.
		txtUserName.fontSize = Screen.height / 30;
	}

	/// <summary>
	/// Started from Awake. The half-second wait puts the audio calls after the freshly instantiated
	/// music and sound objects have had frames to run their own startup.
	/// </summary>
	IEnumerator Delay () {
		yield return new WaitForSeconds (0.5f);
		TheAudio.Instance_Mu.PlaySoundMenu ();
		TheAudio.Instance_So.Stop_SoundExtral ();
	}

	/// <summary>
	/// Only values 0 to 2 are saved. Anything outside that range still plays the click but changes
	/// nothing.
	/// </summary>
	public void WorldSelection(int pDIFFICULT) {
		TheAudio.Instance_So.Click (1f);
		if (pDIFFICULT < 3 && pDIFFICULT > -1) {
			TheGameConfig.GAME_DIFFICULT = pDIFFICULT;
			// Saving at once keeps the choice even if the app closes before the scene changes.
			PlayerPrefs.SetInt ("GameDiffcult", pDIFFICULT);
			PlayerPrefs.Save ();

			SetButtonTick ();
		}
	}

	/// <summary>
	/// Reads the value back from PlayerPrefs rather than from TheGameConfig. The button array is
	/// indexed by the E_Difficult values, so its inspector order must follow them. A stored value
	/// that matches no case leaves all three sprites unchanged.
	/// </summary>
	void SetButtonTick () {
		switch (PlayerPrefs.GetInt ("GameDiffcult")) {
		case (int)E_Difficult.EASY:
			m_arrButtonDiffcult [(int)E_Difficult.EASY].GetComponent<Image> ().sprite = m_sTick;
			m_arrButtonDiffcult [(int)E_Difficult.NOMAL].GetComponent<Image> ().sprite = m_sNoTick;
			m_arrButtonDiffcult [(int)E_Difficult.HARD].GetComponent<Image> ().sprite = m_sNoTick;
			break;
		case (int)E_Difficult.NOMAL:
			m_arrButtonDiffcult [(int)E_Difficult.EASY].GetComponent<Image> ().sprite = m_sNoTick;
			m_arrButtonDiffcult [(int)E_Difficult.NOMAL].GetComponent<Image> ().sprite = m_sTick;
			m_arrButtonDiffcult [(int)E_Difficult.HARD].GetComponent<Image> ().sprite = m_sNoTick;
			break;
		case (int)E_Difficult.HARD:
			m_arrButtonDiffcult [(int)E_Difficult.EASY].GetComponent<Image> ().sprite = m_sNoTick;
			m_arrButtonDiffcult [(int)E_Difficult.NOMAL].GetComponent<Image> ().sprite = m_sNoTick;
			m_arrButtonDiffcult [(int)E_Difficult.HARD].GetComponent<Image> ().sprite = m_sTick;
			break;
		default:
			break;
		}
	}

	void GiftDaily () {
		// Each date part is compared on its own, and any part larger than the stored one shows the
		// gift. Stored day 5 and today day 6 of the same month passes on the day test. Stored day
		// 30 and today day 1 of the next month passes on the month test. The stored date then
		// becomes today, so the gift shows once per UTC day.
		if (System.DateTime.UtcNow.Year > TheCoinAndGem.Instance.Time_GetYear () ||
			System.DateTime.UtcNow.Month > TheCoinAndGem.Instance.Time_GetMonth () ||
			System.DateTime.UtcNow.Day > TheCoinAndGem.Instance.Time_GetDay ()) {
			m_objScreenGiftDaily.SetActive (true);
			TheCoinAndGem.Instance.Time_SaveYear (System.DateTime.UtcNow.Year);
			TheCoinAndGem.Instance.Time_SaveMonth (System.DateTime.UtcNow.Month);
			TheCoinAndGem.Instance.Time_SaveDay (System.DateTime.UtcNow.Day);
		}
	}

	public void ResizeFont () {
		// Label size follows the screen width: a 1280-pixel-wide screen gives 1280 / 40 = 32.
		m_txtEasy.fontSize = Screen.width / 40;
		m_txtNormal.fontSize = Screen.width / 40;
		m_txtHard.fontSize = Screen.width / 40;
	}

	/// <summary>
	/// This and the next three handlers only forward UI button presses to AndroidTool.single.
	/// </summary>
	public void MoreGmae () {
		AndroidTool.single.MoreGame ();
	}

	public void Hide () {
		AndroidTool.single.Hide ();
	}

	public void kefu() {
		AndroidTool.single.KeFu ();
	}

	public void QuitGame() {
		AndroidTool.single.QuitGame ();
	}

	#endregion
}
