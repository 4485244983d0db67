/*
 * Drives one world button on the world selection screen. It loads the world's per-level stars and
 * shows their total against three per level. It decides whether the world is unlocked, and on
 * click it opens level selection or, when the world is locked, starts an ad event that opens it
 * through LockLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TheWorldSelec : MonoBehaviour
{
    private Button m_thisButton;
    public int m_iIndex;
    public bool m_bUnlock;
    public GameObject m_objLock;
    private int m_iTotalStar;
    public List<int> m_ListStart = new List<int>();
    public Text m_txtNameWorld;
    public Text m_txtTotalStart;

    private void Awake()
    {
        TheLoadXmlManager.LoadStarWorldfromXml(m_ListStart, m_iIndex);
        ResetSize();
        m_iTotalStar = CurentTotalStart();
        // Main_WorldSelection.Instance must already be set when this Awake runs. The maximum is
        // three stars per level, so a world with 12 levels shows "x / 36".
        m_txtTotalStart.text = m_iTotalStar + " / " + (3 * Main_WorldSelection.Instance.LIST_WORLD_SELECTION[m_iIndex].m_ListStart.Count);
        m_thisButton = GetComponent<Button>();
    }

    private void Start()
    {
        m_thisButton.onClick.AddListener(() => { WorldSelection(); });

        if (m_iIndex == 0)
        {
            m_bUnlock = true;
        }
        else
        {
            // A world unlocks when the previous world's last level has at least one star, so that
            // previous list must not be empty.
            int pCount = Main_WorldSelection.Instance.LIST_WORLD_SELECTION[m_iIndex - 1].m_ListStart.Count;
            if (Main_WorldSelection.Instance.LIST_WORLD_SELECTION[m_iIndex - 1].m_ListStart[pCount - 1] > 0)
            {
                m_bUnlock = true;
            }
        }

        if (m_bUnlock == true)
        {
            GetComponent<Image>().color = Color.white;
            m_objLock.SetActive(false);
        }

        // The PlayerPrefs key is the world index as text, and a value of 1 unlocks the world
        // whatever its stars.
        if (PlayerPrefs.GetInt(m_iIndex + "") == 1)
        {
            m_bUnlock = true;
            GetComponent<Image>().color = Color.white;
            m_objLock.SetActive(false);
        }
    }

    public void WorldSelection()
    {
        if (m_bUnlock == true)
        {
            TheAudio.Instance_So.Click();
            TheIndexLevelManager.INDEX_WORKD = m_iIndex;
            SceneManager.LoadScene(TheConstDefine.NAME_SCENE_LEVEL_SELECTION);
            AndroidTool.single.Ad2Func();
        }
        else
        {
            AndroidTool.single.CallAdEvent(AndroidToolEnum.LockLevel, LockLevel);
            // The key is written right after the ad call is made, so the next Start shows this
            // world as unlocked.
            PlayerPrefs.SetInt(m_iIndex + "", 1);
        }
    }

    private void LockLevel()
    {
        TheAudio.Instance_So.Click();
        TheIndexLevelManager.INDEX_WORKD = m_iIndex;
        SceneManager.LoadScene(TheConstDefine.NAME_SCENE_LEVEL_SELECTION);
    }
    

    void ResetSize()
    {
        m_txtTotalStart.fontSize = Screen.width / 35;
    }

    /// <summary>
    /// Sums the stars of every level: 3, 2 and 0 give 5, and an empty list gives 0.
    /// </summary>
    public int CurentTotalStart()
    {
        int pCount = 0;
        for (int i = 0; i < m_ListStart.Count; i++)
        {
            pCount += m_ListStart[i];
        }
        return pCount;
    }
}
