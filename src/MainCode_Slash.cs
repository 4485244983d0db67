/*
 * Shows the current platform's logo on the splash screen, read from PlatformManager's static
 * configuration, and loads the menu scene when ChangeOtherScene is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainCode_Slash : MonoBehaviour {

	public Image m_imLogoSlash;

	string m_stBundleIdentifier;

	// Use this for initialization
	void Start () {
		m_imLogoSlash.sprite = PlatformManager.MAIN_PLATFORM.sprLogoPNG;
	}

	public void ChangeOtherScene() {
		SceneManager.LoadScene (TheConstDefine.NAME_SCENE_MENU);
	}
}
