/*
 * Each level button on the selection map works out its own sprite and lock state from
 * Main_LevelSelection's per-level star and difficulty lists. On a tap, it loads gameplay for its
 * level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TheButtonLevel : MonoBehaviour
{

    /// <summary>
    /// Holds the 1-based level number; list lookups use m_iIndexLevel - 1, and the previous level's
    /// entry sits at m_iIndexLevel - 2.
    /// </summary>
    public int  m_iIndexLevel;

    public int m_iStar;
    public int m_iDifficult;

    private Vector2 m_vMouseDown;
    private Vector2 m_vMouseUp;

    public bool m_bUnlockedLevel;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Init());
    }

    IEnumerator Init()
    {
        // Waiting 0.01 s defers these reads to a later frame than Start.
        yield return new WaitForSeconds(0.01f);
        m_iStar = Main_LevelSelection.Instance.m_ListStart[m_iIndexLevel - 1];
        m_iDifficult = Main_LevelSelection.Instance.m_ListLabelDiffcuft[m_iIndexLevel - 1];
        if (m_iStar > 0)
        {
            GetComponent<SpriteRenderer>().sprite = Main_LevelSelection.Instance.m_arrSpiteButtonLevel[m_iStar];
            if(m_iDifficult > 0)transform.Find("Dif").GetComponent<SpriteRenderer>().sprite = Main_LevelSelection.Instance.m_arrSpriteDiffcuft[m_iDifficult-1];
            m_bUnlockedLevel = true;
        }
        else if (m_iIndexLevel == 1)//LEVEL 1-1
        {
            GetComponent<SpriteRenderer>().sprite = Main_LevelSelection.Instance.m_arrSpiteButtonLevel[4];
        }
        else if (m_iIndexLevel > 1 )
        {
            // A level with no stars unlocks once the level before it has at least one star: level
            // 5 checks index 3, the entry for level 4.
            if (Main_LevelSelection.Instance.m_ListStart[m_iIndexLevel - 2] > 0)
            {
                GetComponent<SpriteRenderer>().sprite = Main_LevelSelection.Instance.m_arrSpiteButtonLevel[4];
                m_bUnlockedLevel = true;
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = Main_LevelSelection.Instance.m_arrSpiteButtonLevel[0];
                m_bUnlockedLevel = false;
            }
            
        }
    }


    private void OnMouseDown()
    {
        m_vMouseDown = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    private void OnMouseUp()
    {
        m_vMouseUp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Counts as a tap only if the pointer moved less than 0.1 world units sideways, the level
        // is unlocked and no top-bar popup is flagged open.
        if (Mathf.Abs(m_vMouseUp.x - m_vMouseDown.x) < 0.1f&& m_bUnlockedLevel && !TheBarTop.Instance.CheckShowingPopup())
        {
            if(TheIndexLevelManager.INDEX_WORKD == 0 && TheIndexLevelManager.INDEX_LEVEL == 0)
            {
                Debug.Log("UNLOCK ARCHEVEMENT");
            }
            TheAudio.Instance_So.Click(1);
            // The stored level index is 0-based, so button 5 stores 4.
            TheIndexLevelManager.INDEX_LEVEL = m_iIndexLevel-1;
            SceneManager.LoadScene(TheConstDefine.NAME_SCENE_GAMEPLAY);
            AndroidTool.single.OpenGame();

        }
        
    }
}
