using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Steps through a fixed set of tutorial sprites, wrapping at both ends; only the first two pages
/// get a caption.
/// </summary>
public class Screen_Tutorial : MonoBehaviour
{
    public Sprite[] m_arrSpriteTutorial;
    public Image m_imSprite;
    private int m_fIndex;


    public Text m_txtContent;
    public Text m_buNext;
    public Text m_buBack;
    public Text m_buSkip;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        // Each time the screen opens it restarts at page 0, sprite and caption, and is moved last
        // among its siblings so it draws over the rest of the UI.
        m_fIndex = 0;
        m_imSprite.sprite = m_arrSpriteTutorial[m_fIndex];
        m_txtContent.text = "HOW TO GET OUR SOLDIERS !";
        transform.SetAsLastSibling();
    }

    public void Button_Next()
    {
        TheAudio.Instance_So.Click(1);
        m_fIndex++;
        // Wraps to the first page past the last; with three or more sprites, pages 2 and up keep
        // whatever caption was last shown.
        if (m_fIndex == m_arrSpriteTutorial.Length)
        {
            m_fIndex = 0;
        }
        m_imSprite.sprite = m_arrSpriteTutorial[m_fIndex];
        if (m_fIndex == 0)
        {
            m_txtContent.text = "HOW TO GET OUR SOLDIERS !";
        }
        else if (m_fIndex == 1)
        {
            m_txtContent.text = "HOW TO UPGRADE SOLDIERS !";
        }
    }

    public void Button_Back()
    {
        TheAudio.Instance_So.Click(1);
        m_fIndex--;
        // Wraps backwards to the last page, so Back from page 0 shows the final sprite.
        if (m_fIndex == -1)
        {
            m_fIndex = m_arrSpriteTutorial.Length - 1;
        }
        m_imSprite.sprite = m_arrSpriteTutorial[m_fIndex];
        if (m_fIndex == 0)
        {
            m_txtContent.text = "HOW TO GET OUR SOLDIERS !";
        }
        else if (m_fIndex == 1)
        {
            m_txtContent.text = "HOW TO UPGRADE SOLDIERS !";
        }
    }

    public void Button_Skip()
    {
        TheAudio.Instance_So.Click(1);
        gameObject.SetActive(false);


    }
}
