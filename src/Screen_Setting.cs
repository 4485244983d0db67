/*
 * Runs the settings screen. The music and sound buttons flip the mute flags on TheAudio's sources;
 * SetAudio then relabels both buttons and saves each state through TheCoinAndGem. The reset button
 * deletes numbered user-data files and all PlayerPrefs, then loads the menu scene. While enabled,
 * the screen moves to the front and adds a true entry to the top bar's m_listShowingPopup, which
 * is removed again on disable. Start also fills the about section from
 * PlatformManager.MAIN_PLATFORM.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
public class Screen_Setting : MonoBehaviour
{
	public Button		m_buMusic;
	public Button		m_buSound;
	public Button		m_buResetGame;
	
	public Image		m_sptLogoAbout;
	
	public Text			m_txtTitle;
	public Text			m_txtMusic;
	public Text			m_txtSound;
	public Text			m_txtFacebook;
	public Text			m_txtLikeUs;
	public Text			m_txtAbout;
	public Text			m_txtResetGame;
	public Text			m_txtAbout_Title;
	public Text			m_txtAbout_Soldatia;
	public Text			m_txtAbout_Add;
	public Text			m_txtAbout_Mail;
	public Text			m_txtNote_Tit;
	public Text			m_txtNote_Content;
	public Text			m_txtNote_Continue;
	
	void 				Start ()
	{
		ResizeText();
		// SetAudio also saves the music and sound states, so they are written once at start even
		// without a click.
		SetAudio();
		ListenButton();
		
		m_sptLogoAbout.sprite		= PlatformManager.MAIN_PLATFORM.sprLogoPNG;
		m_txtAbout_Mail.text		= PlatformManager.MAIN_PLATFORM.strEmailUser;
	}
	
	public	void	ShowScreen (GameObject pGameO)
	{
		pGameO.SetActive(true);
	}
	
	public	void	HideScreen	  (GameObject pGameO)
	{
		pGameO.SetActive(false);
	}
	
	void 				ListenButton ()
	{
		m_buMusic.onClick.AddListener(() => SetFuntionButton(m_buMusic));
		m_buSound.onClick.AddListener(() => SetFuntionButton(m_buSound));
		m_buResetGame.onClick.AddListener(() => SetFuntionButton(m_buResetGame));
	}		
	
	void 				SetFuntionButton (Button pButton)
	{
		if (pButton == m_buMusic) {
			TheAudio.Instance_So.Click(1f);

			TheAudio.Instance_Mu.m_audioSource.mute = !TheAudio.Instance_Mu.isMute();
			SetAudio();
		}else if(pButton == m_buSound) {
			TheAudio.Instance_So.Click(1f);
			TheAudio.Instance_So.m_audioSource.mute = !TheAudio.Instance_So.isMute();
			SetAudio();
		}else if(pButton == m_buResetGame) {
			TheAudio.Instance_So.Click(1f);
			ResetGame();
		}
	}
	
	void	ResizeText ()
	{
		m_txtMusic.fontSize				= Screen.width/30;
		m_txtSound.fontSize				= Screen.width/30;
		
		m_txtAbout_Mail.fontSize		= Screen.width/40;
		
		m_txtNote_Content.fontSize		= Screen.width/30;
		m_txtNote_Continue.fontSize		= Screen.width/38;
	}
	
	void	SetAudio ()
	{
		if(TheAudio.Instance_Mu.isMute()){
			// Each label names what a click will do: a muted channel shows the "on" text and is
			// saved as 0, an audible one shows the "off" text and is saved as 1.
			m_txtMusic.text							= "音乐开启";
			TheCoinAndGem.Instance.SaveStatusMusic(0);
		} else {
			TheCoinAndGem.Instance.SaveStatusMusic(1);
			m_txtMusic.text							= "音乐关闭";
		}
		
		if(TheAudio.Instance_So.isMute()){
			m_txtSound.text						= "音效开启";
			TheCoinAndGem.Instance.SaveStatusSound(0);
		}else {
			m_txtSound.text						= "音效关闭";
			TheCoinAndGem.Instance.SaveStatusSound(1);
		}
	}
	
	void	ResetGame ()
	{
		// Deletes user-data files from index 0 upward and stops at the first missing index; with
		// files 0, 1 and 3, file 3 is kept.
		for (int i = 0; File.Exists(ThePathDataManager.GetPath_UserData(i)) ; i++) {
			File.Delete(ThePathDataManager.GetPath_UserData(i));
		}
		

		
		// PlayerPrefs are cleared and written to disk before the menu loads, so the cleared state
		// holds even if the app quits right after.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		SceneManager.LoadScene(TheConstDefine.NAME_SCENE_MENU);
	}
	
	void	OnEnable ()
	{
		transform.SetAsLastSibling();
		// The list holds one true entry per open popup; Remove(true) drops a single entry, so its
		// count tracks open popups as long as enables and disables pair up.
		TheBarTop.Instance.m_listShowingPopup.Add(true);
	}
	
	void	OnDisable ()
	{
		TheBarTop.Instance.m_listShowingPopup.Remove(true);
	}
}
