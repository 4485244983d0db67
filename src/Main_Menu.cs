/*
 * Waits for m_fTimeWait to run out and for InitDataToSDAndroid to report m_bLoadDataDone, then
 * loads world selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Main_Menu : MonoBehaviour {
	public float m_fTimeWait = 5f;
	public Text m_txtLoading;
	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	// Update is called once per frame
	void Update () {
		Loading();
	}

	public void Loading()
	{

		m_fTimeWait -= Time.deltaTime;

		// Checked each frame. The timer may pass zero first and keep waiting on the flag.
		if (m_fTimeWait <= 0f && InitDataToSDAndroid.Instance.m_bLoadDataDone)
		{
			SceneManager.LoadScene(TheConstDefine.NAME_SCENE_WORLD_SELECTION);
		}
	}
}
