/*
 * Drives a level-selection screen for the current world with two camera pages. Awake loads this
 * world's per-level stars and difficulty labels from XML into m_ListStart and m_ListLabelDiffcuft.
 * Main_Gameplay later updates those lists through Instance and saves them back. A horizontal drag
 * longer than one world unit moves the camera between m_vCam1 and m_vCam2 through TheCamera and
 * swaps which dot is highlighted.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Main_LevelSelection : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. Main_Gameplay writes level results into the two lists through it.
	/// </summary>
	public static Main_LevelSelection Instance;

	private Vector2 m_vMouseDown;
    private Vector2 m_vMouseUp;
    public Vector3 m_vCam1;
    public Vector3 m_vCam2;
    public GameObject m_objCamera;

    public Sprite[] m_arrSpiteButtonLevel;

    public Text m_txtTotalStar;

    /// <summary>
    /// Stars per level index, summed for the total label.
    /// </summary>
    public List<int> m_ListStart = new List<int>();
    public List<int> m_ListLabelDiffcuft = new List<int>();
    public Text m_txtNameWorldBattle;
    public GameObject m_objDot1;
    public GameObject m_objDot2;
    public Sprite[] m_arrSpriteDiffcuft;


    public Text m_txtNameWorld;
    public Text m_txtTotalStart;

    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    	// Page one starts highlighted, with dot 1 yellow and dot 2 gray, matching the camera
    	// placed at m_vCam1 below.
    	m_objDot1.GetComponent<SpriteRenderer>().color = Color.yellow;
        m_objDot2.GetComponent<SpriteRenderer>().color = Color.gray;
        Instance = this.GetComponent<Main_LevelSelection>();
    	m_objCamera.transform.position = m_vCam1;
        TheLoadXmlManager.LoadStarWorldfromXml(m_ListStart, TheIndexLevelManager.INDEX_WORKD);
        TheLoadXmlManager.LoadLabelDiffcuftfromXml(m_ListLabelDiffcuft, TheIndexLevelManager.INDEX_WORKD);
        ResetSize();
        m_txtNameWorldBattle.text = PlatformManager.Instance.CONFIG_NAME_OF_MAP[TheIndexLevelManager.INDEX_WORKD];





        // Shows the summed stars against a fixed 90.
        m_txtTotalStar.text = "星星数量: " + CurentTotalStart() + " / "  + 90+ ".";

        TheAudio.Instance_So.Stop_SoundExtral();
    }

    void Update()
    {
    	if (Input.GetMouseButtonDown(0))
    	{
    		m_vMouseDown = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    	}
    	if (Input.GetMouseButtonUp(0))
    	{
    		m_vMouseUp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    		float diff = m_vMouseUp.x - m_vMouseDown.x;
    		// A drag to the right by more than 1 unit returns to page one, but only while the
    		// camera sits within 1 unit of m_vCam2, so swipes made mid-move are ignored.
    		if (diff > 1 && Vector2.Distance(m_objCamera.transform.position, m_vCam2) < 1)
    		{
                m_objCamera.GetComponent<TheCamera>().m_vNewPosion = m_vCam1;
                m_objCamera.GetComponent<TheCamera>().m_bMove = true;

                m_objDot1.GetComponent<SpriteRenderer>().color = Color.yellow;
                m_objDot1.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                m_objDot2.GetComponent<SpriteRenderer>().color = Color.gray;
                m_objDot2.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                TheAudio.Instance_So.MoveBoardSingle(1.0f);
    		}
    		// Example: a press at x 2 and a release at x 0.5 give a diff of -1.5, which moves to
    		// page two if the camera is at m_vCam1.
    		if (diff < -1 && Vector2.Distance(m_objCamera.transform.position, m_vCam1) < 1)
		    {
		    	m_objCamera.GetComponent<TheCamera>().m_vNewPosion = m_vCam2;
                m_objCamera.GetComponent<TheCamera>().m_bMove = true;
                m_objDot1.GetComponent<SpriteRenderer>().color = Color.gray;
                m_objDot2.GetComponent<SpriteRenderer>().color = Color.yellow;
                m_objDot1.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                m_objDot2.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
                TheAudio.Instance_So.MoveBoardSingle(1.0f);
		    }
    	}
    }

    private void ResetSize()
    {
        // At 1200 pixels wide, the sizes are 40 and 30.
        m_txtNameWorld.fontSize =  Screen.width / 30 ;
        m_txtTotalStart.fontSize =  Screen.width / 40 ;
    }

    /// <summary>
    /// Sums m_ListStart. An empty list gives 0.
    /// </summary>
    private int CurentTotalStart()
    {
        int total = 0;
        for(int i = 0;i<m_ListStart.Count;i++)
        {
            total += m_ListStart[i];
        }
        return total;
    }

}
