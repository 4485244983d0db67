/*
 * Drives the top bar. Its buttons open popups (spin, IAP, settings, quit), open the more-games
 * link, or go back to a scene chosen by m_eBackScene. It also shows the saved gem total with a "+
 * n" or "- n" animation. It registers itself as TheBarTop.Instance so other screens can call it,
 * such as the win screen's gem animation. CheckShowingPopup reports whether any popup is flagged
 * open, which level buttons use to ignore taps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TheBarTop : MonoBehaviour
{
    public enum BACK_SCENE
    {
        None,
        Menu,
        LevelSelection,
        WorlSelection,
        Gameplay
    };
    /// <summary>
    /// Sets which scene Back loads: Menu loads the menu, LevelSelection loads world selection and
    /// Gameplay reloads gameplay, while None and WorlSelection load nothing.
    /// </summary>
    public BACK_SCENE m_eBackScene;

    public static TheBarTop Instance;
    public Button m_buSpine, m_buAddGem, m_buSetting, m_Quit, m_buBack, m_More;
    public GameObject m_objScreenSetting, m_objScreenIAP, m_objScreenShop, m_objScreenQuit,m_objScreenSpin;
    /// <summary>
    /// Holds one flag per popup; any true entry makes CheckShowingPopup return true, and an empty
    /// list returns false.
    /// </summary>
    public List<bool> m_listShowingPopup;


    public GameObject m_objAddAniText;

    public Text m_txtGem;
    public Text m_txtGemAni;
    private void Awake()
    {
        Instance = GetComponent<TheBarTop>();
    }

    // Start is called before the first frame update
    void Start()
    {
        ListenButton();
        ResizeText();
        ShowGem();
    }

    /// <summary>
    /// Switching the object off and on again re-runs its enabling even when it is already active,
    /// so a new amount restarts the animation. pGem is shown as given, with the sign taken from
    /// pPlus: 3 and true give "+ 3".
    /// </summary>
    public void TurnOnAnimationText(int pGem, bool pPlus)
    {
        m_objAddAniText.SetActive(false);
        m_objAddAniText.SetActive(true);
        if (pPlus)
        {
            m_objAddAniText.GetComponentInChildren<Text>().text = "+ " + pGem;
        }
        else
        {
            m_objAddAniText.GetComponentInChildren<Text>().text = "- " + pGem;
        }
    }

    void SetFunctionButton(Button pButton)
    {
        if (pButton == m_buSpine)
        {
            TheAudio.Instance_So.Click(1);
            m_objScreenSpin.SetActive(true);
        }
        else if (pButton == m_buAddGem)
        {
            TheAudio.Instance_So.Click(1);
            // The IAP screen is only activated when it exists and is not already active in the
            // hierarchy.
            if (m_objScreenIAP && !m_objScreenIAP.activeInHierarchy)
            {
                m_objScreenIAP.SetActive(true);
            }
        }
        else if (pButton == m_buSetting)
        {
            TheAudio.Instance_So.Click(1);
            if (m_objScreenSetting)
            {
                m_objScreenSetting.SetActive(true);
            }
        }
        else if (pButton == m_Quit)
        {
            TheAudio.Instance_So.Click(1);
            m_objScreenQuit.SetActive(true);
        }
        else if (pButton == m_More)
        {
            TheAudio.Instance_So.Click(1);
            Application.OpenURL(PlatformManager.MAIN_PLATFORM.strLinkMoreGame);
        }
        else if (pButton == m_buBack)
        {
            TheAudio.Instance_So.Click(1);
            switch (m_eBackScene)
            {
                case BACK_SCENE.WorlSelection:
                    break;
                case BACK_SCENE.Menu:
                    SceneManager.LoadScene(TheConstDefine.NAME_SCENE_MENU);
                    break;
                case BACK_SCENE.LevelSelection:
                    SceneManager.LoadScene(TheConstDefine.NAME_SCENE_WORLD_SELECTION);
                    break;
                case BACK_SCENE.Gameplay:
                    SceneManager.LoadScene(TheConstDefine.NAME_SCENE_GAMEPLAY);
                    break;
            }

        }
    }

    /// <summary>
    /// m_buSpine is optional and only wired when assigned; the other four buttons must be set in
    /// the Inspector.
    /// </summary>
    void ListenButton()
    {
        if (m_buSpine)
        {
            m_buSpine.onClick.AddListener(delegate { SetFunctionButton(m_buSpine); });
        }
        m_buAddGem.onClick.AddListener(delegate { SetFunctionButton(m_buAddGem); });
        m_buSetting.onClick.AddListener(delegate { SetFunctionButton(m_buSetting); });
        m_Quit.onClick.AddListener(delegate { SetFunctionButton(m_Quit); });
        m_buBack.onClick.AddListener(delegate { SetFunctionButton(m_buBack); });
    }

    public void ShowGem()
    {
        m_txtGem.text = TheCoinAndGem.Instance.GetGemUser().ToString();
    }
    public void ResizeText()
    {
        m_txtGemAni.fontSize = Screen.width / 35;
        m_txtGem.fontSize = Screen.width / 39;
    }

    public bool CheckShowingPopup()
    {
        for (int i=0;i< m_listShowingPopup.Count; i++)
        {
            if (m_listShowingPopup[i])
            {
                return true;
            }
        }
        return false;
    }
}
