/*
 * Tracks the match state and drives the in-game start, fast-speed and pause buttons. Awake
 * publishes the component as the static Instance. Start wires all three buttons to SetButton,
 * which branches on the pressed button and on m_eGamestatus, switching between Playing and
 * WaittingUser and starting a wave through Main_Gameplay.LoadWave. Other code sets m_eGamestatus
 * to Winning or Losing and then calls SetGameStatus to show the matching panel. Time.timeScale is
 * shared state: fast speed sets it to 2, pause sets 0, and the end states reset it to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TheGameStatus : MonoBehaviour
{

	public static TheGameStatus Instance;
	public Button m_buStartGame;
	public GameObject Lock;

	public Button m_buFastSpeed;
	public Button m_buPause;
	public Sprite m_spStart;
	public Sprite m_spPause;
	public GameObject m_objWin;
	public GameObject m_objLose;
	public GameObject m_objPause;
	public GameObject m_objIAP;
	public GameObject m_objShop;
	public GameObject m_objTextPause;
	public Sprite m_spSpeedNormal;
	public Sprite m_spSpeedFast;




	//current state of game
	public GAME_STATUS m_eGamestatus;

	public SPECIAL_SKILL m_eSpecialSkill;
	public enum GAME_STATUS
	{
		Loading,
		WaittingUser,
		Playing,
		Pausing,
		Winning,
		Losing
	}
	public enum SPECIAL_SKILL
	{
		Normal,
		Freeze,
		HomeDefense
	}
	void Awake(){		
		Instance = GetComponent<TheGameStatus> ();
	}
	void Start ()
	{		
		ListenButton ();
		// GetInt returns 0 for a missing key, so Lock stays visible until LockGoOnBack has stored
		// 1.
		if (PlayerPrefs.GetInt ("zzz") == 1) {
			Lock.SetActive (false);
		}

	}
	public void LockGoOn(){
		
		// LockGoOnBack is handed to CallAdEvent as the callback, and the flag is saved only there.
		AndroidTool.single.CallAdEvent(AndroidToolEnum.LockGoOn, LockGoOnBack);
	}
	public void LockGoOnBack(){
		PlayerPrefs.SetInt ("zzz", 1);
		Lock.SetActive (false);
	}

	public void SetGameStatus ()
	{
		switch (m_eGamestatus) {
		case GAME_STATUS.Winning:
			// Restored to 1 because WaitForSeconds in IE_WINNER runs on scaled time and would
			// never finish at 0 after a pause.
			Time.timeScale = 1;
			StartCoroutine (IE_WINNER ());
			break;
		case GAME_STATUS.Losing:
			Time.timeScale = 1;
			TheAudio.Instance_So.Sound_LOSE (1f);
			m_objLose.SetActive (true);
			break;
		}

	}

	//button
	public void ListenButton ()
	{
		m_buStartGame.onClick.AddListener (() => {
			SetButton (m_buStartGame);
		});
		m_buFastSpeed.onClick.AddListener (() => {
			SetButton (m_buFastSpeed);
		});
		m_buPause.onClick.AddListener (() => {
			SetButton (m_buPause);
		});
	}

	public void SetButton (Button pButton)
	{	if (pButton == m_buStartGame) {
			if (m_eGamestatus == GAME_STATUS.Playing) {
				m_eGamestatus = GAME_STATUS.WaittingUser;
				m_buStartGame.GetComponent<Image> ().sprite = m_spStart;
				m_objTextPause.SetActive (true);
				AndroidTool.single.Ad2Func();
			} else if (m_eGamestatus == GAME_STATUS.WaittingUser) {
				m_eGamestatus = GAME_STATUS.Playing;
				Main_Gameplay.Instance.LoadWave ();
				m_buStartGame.GetComponent<Image> ().sprite = m_spPause;
				m_objTextPause.SetActive (false);
			}else if(m_eGamestatus == GAME_STATUS.Loading){
				m_eGamestatus = GAME_STATUS.Playing;
				Main_Gameplay.Instance.LoadWave ();
				m_buStartGame.GetComponent<Image> ().sprite = m_spPause;
				m_objTextPause.SetActive (false);
			}
		} else if (pButton == m_buFastSpeed) {
			if (m_eGamestatus == GAME_STATUS.Playing ) {
				// Any value other than 1, including 2, switches back to normal speed.
				if (Time.timeScale == 1) {
					Time.timeScale = 2;
					m_buFastSpeed.GetComponent<Image> ().sprite = m_spSpeedFast;
					Debug.Log ("SPEED GAME FAST!");
				} else {
					Time.timeScale = 1;
					m_buFastSpeed.GetComponent<Image> ().sprite = m_spSpeedNormal;
					Debug.Log ("SPEED GAME NORMAL!");
				}
			}

		} else if (pButton == m_buPause) {
			// Freezes scaled time and leaves m_eGamestatus unchanged.
			Time.timeScale = 0;
			m_objPause.SetActive (true);
			AndroidTool.single.Ad2Func();
		}

	}

	IEnumerator IE_WINNER ()
	{
		
		yield return new WaitForSeconds (1f);
		TheAudio.Instance_So.Sound_WIN (1f);
		m_objWin.SetActive (true);
		Screen_Win.Instance.ShowStar (Main_Gameplay.Instance.GetStar ());
		Screen_Win.Instance.ShowInfo ();

	}

	public IEnumerator IE_ShowInterstitial(float pTime)
	{
		yield return new WaitForSeconds (pTime);
	}
}
