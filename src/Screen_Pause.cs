/*
 * Drives the pause popup, routing every button through SetButton. Resume, restart, level selection
 * and menu each set Time.timeScale back to 1 before hiding the popup or loading a scene. The music
 * and sound buttons flip the mute of AudioSources found by tag, then SetAudio redraws both buttons
 * from TheAudio's state. OnEnable and OnDisable set and clear the static
 * Main_Gameplay.m_bShowPopUp flag while the popup is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Screen_Pause : MonoBehaviour
{
	public Button		m_buResume;
	public Button		m_buRestart;
	public Button		m_buLevelSelection;
	public Button		m_buMenu;
	public Button		m_buMusic;
	public Button		m_buSound;
	public Button		m_buTutorial;
	
	public Text			m_txtTitle;
	public Text			m_txtMusic;
	public Text			m_txtSound;
	public Text			m_txtResume;
	public Text			m_txtRestart;
	public Text			m_txtLevelSelection;
	public Text			m_txtMenu;
	
	void 				Start ()
	{
		ListenButton();
		ResizeText();
		SetAudio();
	}

	void 				ListenButton ()
	{
		m_buResume.onClick.AddListener(() => SetButton(m_buResume));
		m_buRestart.onClick.AddListener(() => SetButton(m_buRestart));
		m_buLevelSelection.onClick.AddListener(() => SetButton(m_buLevelSelection));
		m_buMenu.onClick.AddListener(() => SetButton(m_buMenu));
		m_buMusic.onClick.AddListener(() => SetButton(m_buMusic));	
		m_buSound.onClick.AddListener(() => SetButton(m_buSound));	
		m_buTutorial.onClick.AddListener(() => SetButton(m_buTutorial));
	}		
	
	void 				SetButton (Button pButton)
	{
		if (pButton == m_buResume) {
			TheAudio.Instance_So.Click(1f);
			// Time.timeScale persists across scene loads, so each branch that leaves this popup
			// resets it to 1; otherwise the next scene would keep whatever scale was in force
			// while paused.
			Time.timeScale = 1f;
			gameObject.SetActive(false);
		}else if(pButton == m_buRestart) {
			TheAudio.Instance_So.Click(1f);
			Time.timeScale = 1f;
			SceneManager.LoadScene(TheConstDefine.NAME_SCENE_GAMEPLAY);
		}else if(pButton == m_buLevelSelection) {
			TheAudio.Instance_So.Click(1f);
			Time.timeScale = 1f;
			SceneManager.LoadScene(TheConstDefine.NAME_SCENE_LEVEL_SELECTION);
		}else if(pButton == m_buMenu) {
			TheAudio.Instance_So.Click(1f);
			Time.timeScale = 1f;
			SceneManager.LoadScene(TheConstDefine.NAME_SCENE_WORLD_SELECTION);
		}else if(pButton == m_buMusic) {
			TheAudio.Instance_So.Click(1f);
			// Sets the mute of the AudioSource on the object tagged isMusic to the opposite of
			// TheAudio.Instance_Mu.isMute(); SetAudio then reads isMute() again to redraw the
			// label.
			GameObject.FindGameObjectWithTag("isMusic").GetComponent<AudioSource>().mute	= !TheAudio.Instance_Mu.isMute();
			SetAudio();
		}else if(pButton == m_buSound) {
			TheAudio.Instance_So.Click(1f);
			GameObject.FindGameObjectWithTag("isSound").GetComponent<AudioSource>().mute	= !TheAudio.Instance_So.isMute();
			SetAudio();
		}else if(pButton == m_buTutorial) {
			TheAudio.Instance_So.Click(1f);
			// Opens the tutorial popup while this pause screen stays active underneath.
			Main_Gameplay.Instance.m_objPopupTutorial.SetActive(true);
		}
	}
	
	void	ResizeText ()
	{
		// At 720 px wide this gives 24 for music and sound, 20 for resume and tutorial, and 18 for
		// level selection.
		m_txtMusic.fontSize				= Screen.width/30;
		m_txtSound.fontSize				= Screen.width/30;
		m_txtResume.fontSize			= Screen.width/35;
		m_txtLevelSelection.fontSize	= Screen.width/40;
		m_buTutorial.GetComponentInChildren<Text>().fontSize = Screen.width/35;
	}
	
	/// <summary>
	/// A muted channel gets a gray button labelled 关闭 (off), an audible one a white button labelled
	/// 开启 (on); both states come from TheAudio, not from this popup.
	/// </summary>
	void	SetAudio ()
	{
		if(TheAudio.Instance_Mu.isMute()){
			m_buMusic.GetComponent<Image>().color	= Color.gray;
			m_txtMusic.text							= "关闭";
		} else {
			m_buMusic.GetComponent<Image>().color	= Color.white;
			m_txtMusic.text							= "开启";
		}
		
		if(TheAudio.Instance_So.isMute()){
			m_buSound.GetComponent<Image>().color	= Color.gray;
			m_txtSound.text						= "关闭";
		}else {
			m_buSound.GetComponent<Image>().color	= Color.white;
			m_txtSound.text							= "开启";
		}
	}
	
	void	OnEnable ()
	{
		// Screen_Shop writes the same static flag, setting it on open and clearing it on close in
		// the same way.
		Main_Gameplay.m_bShowPopUp		= true;
	}
	
	void	OnDisable ()
	{
		Main_Gameplay.m_bShowPopUp		= false;
	}
}
