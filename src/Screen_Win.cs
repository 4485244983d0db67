/*
 * Runs the level-won screen. It registers itself as Screen_Win.Instance, hooks its three buttons
 * to scene loads and scales its text to the screen width. When other code calls them, it reveals
 * stars one by one and fills in the level's results. ShowInfo adds the gem reward to the saved
 * total at once, while IE_GetGem only plays the coin-to-gem display a few seconds later. Ads are
 * requested on Start, before the restart and level-selection loads, and as a delayed interstitial
 * each time the screen is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Screen_Win : MonoBehaviour
{
    public static Screen_Win Instance;
    public Button m_buRestart, m_buLevelSelection,m_buMenu;
    public GameObject[] m_arrObjStar;
    public Text m_txtTitle;
    public Text m_txtNameWorld;
    public Text m_txtLevel;
    public Text m_txtRestart;
    public Text m_txtLevelSelection;
    public Text m_txtMenu;
    public Text m_txtContent_1;
    public Text m_txtContent_2;
    public Text m_txtContent_3;
    public Text m_txtContent_4;
    public Text m_txtContent_5;


    private void Awake()
    {
        Instance = GetComponent<Screen_Win>();
    }

    void Start()
    {
        AndroidTool.single.Ad2Func();

        ListenButton();
        ResizeText();
    }

    void ListenButton()
    {
        m_buRestart.onClick.AddListener(delegate {
            SetButton(m_buRestart);
        });
        m_buLevelSelection.onClick.AddListener(delegate {
            SetButton(m_buLevelSelection);
        });
        m_buMenu.onClick.AddListener(delegate {
            SetButton(m_buMenu);
        });
    }

    /// <summary>
    /// One handler serves all three buttons, which it tells apart by reference. Restart loads
    /// gameplay, level selection loads the level-selection scene and menu loads world selection;
    /// only the first two call Ad2Func first.
    /// </summary>
    void SetButton(Button pButton)
    {
        if(pButton == m_buRestart)
        {
            AndroidTool.single.Ad2Func();

            TheAudio.Instance_So.Click(1);
            SceneManager.LoadScene(TheConstDefine.NAME_SCENE_GAMEPLAY);
        }
        else if(pButton == m_buLevelSelection)
        {
            AndroidTool.single.Ad2Func();

            TheAudio.Instance_So.Click(1);
            SceneManager.LoadScene(TheConstDefine.NAME_SCENE_LEVEL_SELECTION);
        }
        else if(pButton == m_buMenu)
        {
            TheAudio.Instance_So.Click(1);
            SceneManager.LoadScene(TheConstDefine.NAME_SCENE_WORLD_SELECTION);
        }
    }


    void ResizeText()
    {
        m_txtTitle.fontSize = Screen.width / 22;
        m_txtNameWorld.fontSize = Screen.width / 30;
        m_txtLevel.fontSize = Screen.width / 30;
        m_txtLevelSelection.fontSize = Screen.width /40;
        m_txtMenu.fontSize = Screen.width / 35;
        m_txtContent_1.fontSize = Screen.width / 40;
        m_txtContent_2.fontSize = Screen.width / 40;
        m_txtContent_3.fontSize = Screen.width / 40;
        m_txtContent_4.fontSize = Screen.width / 40;
        m_txtContent_5.fontSize = Screen.width / 40;
    }

    public IEnumerator IE_ShowStar(float pTime,GameObject pStar)
    {
        yield return new WaitForSeconds(pTime);
        TheAudio.Instance_So.Sound_Star(1);
        pStar.SetActive(true);
        pStar.GetComponent<Image>().color = Color.white;
    }
    /// <summary>
    /// Star i appears 1 + 0.4·i seconds from now, so three stars land at 1.0, 1.4 and 1.8 s;
    /// pNumStar must not exceed the length of m_arrObjStar.
    /// </summary>
    public void ShowStar(int pNumStar)
    {
        Debug.Log("Show star");
        for (int i=0;i< pNumStar; i++)
        {
            StartCoroutine(IE_ShowStar(1f+i*0.4f, m_arrObjStar[i] ));
        }
    }

    public void ShowInfo()
    {
        m_txtNameWorld.text = "PLACE: " + PlatformManager.Instance.CONFIG_NAME_OF_MAP[TheIndexLevelManager.INDEX_WORKD];
        m_txtLevel.text = "Level: " + (TheIndexLevelManager.INDEX_LEVEL + 1).ToString();

        m_txtContent_1.text = "KILLED: "+ Main_Gameplay.Instance.m_iKilled;
        m_txtContent_2.text = "MISS: "+Main_Gameplay.Instance.m_iMiss;

        m_txtContent_4.text = (Main_Gameplay.Instance.m_iCurrentCoin).ToString()+" $";

        //Mặc định mỗi màn send thưởng = coin/20, tối thiểu là 1
        int iGem = Main_Gameplay.Instance.m_iCurrentCoin / 20;
        // With 45 coins the reward is 45/20 = 2 gems; below 20 coins integer division gives 0,
        // which this line raises to 1.
        if (iGem == 0)iGem = 1;
        // The gems are added and saved here, before any animation, so each call to ShowInfo
        // credits them again.
        TheCoinAndGem.Instance.GEM_USER += iGem;
        TheCoinAndGem.Instance.SaveGemUser(TheCoinAndGem.Instance.GEM_USER);


        StartCoroutine(IE_GetGem(2));


    }


    /// <summary>
    /// Changes only the display: after pTime seconds the coin line reads 0, and a second later the
    /// gem line shows the same coin/20 figure (at least 1) and the top bar plays its "+ n" text.
    /// </summary>
    IEnumerator IE_GetGem(float pTime)
    {
        yield return new WaitForSeconds(pTime);
        m_txtContent_4.text = "0 $";
        yield return new WaitForSeconds(1);
        int iGem = Main_Gameplay.Instance.m_iCurrentCoin / 20;
        if (iGem == 0) iGem = 1;
        m_txtContent_5.text = iGem.ToString();
        TheBarTop.Instance.TurnOnAnimationText(iGem, true);
    }

    private void OnEnable()
    {
        StartCoroutine(TheGameStatus.Instance.IE_ShowInterstitial(2));
    }
}
