/*
 * Backs the quit popup with public methods that play a click and then show or hide a given popup,
 * quit the application, or open the platform's like link; Start scales the three labels to screen
 * width.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_Quit : MonoBehaviour
{
	public Text		m_txtContent;
	public Text		m_txtLikeUs;
	public Text		m_txtQuitNow;



	void Start ()
	{
		ResizeText();
	}
	
	public	void	ShowPopup (GameObject pPopup)
	{
		TheAudio.Instance_So.Click(1f);
		pPopup.SetActive(true);
	}

	public	void	HidePopup (GameObject pPopup)
	{
		TheAudio.Instance_So.Click(1f);
		pPopup.SetActive(false);
	}

	public	void	Button_Quit ()
	{
		TheAudio.Instance_So.Click(1f);
		Application.Quit();
	}
	
	public	void	Button_LikeUs ()
	{
		TheAudio.Instance_So.Click(1f);
		Application.OpenURL(PlatformManager.MAIN_PLATFORM.strLinkLike);
	}
	
	void	ResizeText ()
	{
		m_txtContent.fontSize				= Screen.width/25;
		m_txtLikeUs.fontSize				= Screen.width/35;
		m_txtQuitNow.fontSize				= Screen.width/35;
	}
}
