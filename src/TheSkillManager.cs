/*
 * Runs four consumable skills from UI buttons: freeze, home defense, a coin-boosting explosion and
 * a level-up. A skill fires when its cooldown timer is under 0.1 and its stored count is above
 * zero. It then spends one count through TheCoinAndGem, saves it, refreshes the labels, fills its
 * black overlay and restarts its timer; with a count of zero it opens the purchase screen instead.
 * Update drains each timer and shrinks its overlay. Freeze and explosion also change the public
 * factors m_fHeSo_Freeze and m_iHesoCoin for a set time through coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TheSkillManager : MonoBehaviour
{
    public static TheSkillManager Instance;
    public Button m_buSkill_Freeze;
    public Button m_buSkill_HomeDefense;
    public Button m_buSkill_Exploision;
    public Button m_buSkill_A;
    public GameObject m_objSkillHomeDefense;
    public GameObject m_objScreenSkillIce;
    public GameObject m_objSkillExplosion;
    public GameObject m_objSkillLevelUp;

    public Image m_imageBlackFreeze;
    public Image m_imageBlackSkillA;
    public Image m_imageBlackDefense;
    public Image m_imageBlackExplosion;

    /// <summary>
    /// Factor that is 1 normally and 0.3 while the freeze skill runs.
    /// </summary>
    public float m_fHeSo_Freeze = 1f;

    /// <summary>
    /// Each m_fTimeReset field is the remaining cooldown, counted down in Update; its
    /// m_fSetTimeReset partner is the full length used to scale the overlay fill.
    /// </summary>
    float m_fTimeReset_Freeze = 10f;
    public float m_fSetTimeReset_Freeze = 10f;

    float m_fTimeReset_SkillA = 12;
    public float m_fSetTimeReset_SkillA = 10;

    float m_fTimeReset_Defense = 14;
    public float m_fSetTimeReset_Defense = 10;

    float m_fTimeReset_Explosion = 16;
    public float m_fSetTimeReset_Explosion = 10;

    /// <summary>
    /// Holds 1 normally and TheGameConfig.HESO_COIN while the explosion skill's boost lasts.
    /// </summary>
    public int m_iHesoCoin = 0;
    public Image m_imageTextCoin;
    public Sprite[] m_arrSpriteTextCoin;

    void Start()
    {
        // Instance is set in Start, so other scripts can reach it only after this Start has run.
        Instance = this;
        m_iHesoCoin = 1;
        SetTextOfSkill();
        ListenButton();
        Transform tran = GameObject.FindGameObjectWithTag("isHome").transform;
        // The prefab fields are replaced by their scene instances, and the skill methods later
        // toggle these instances. An object tagged isHome must exist, because the home defense is
        // placed at its position.
        m_objSkillHomeDefense = Instantiate(m_objSkillHomeDefense, tran.position, Quaternion.identity);
        m_objSkillLevelUp = Instantiate(m_objSkillLevelUp);
        ResizeFont();
    }

    void Update()
    {
        // A timer only counts down while its overlay shows. fillAmount is clamped to 0..1, so once
        // the timer passes zero the fill becomes 0 and the timer stops just below zero, which the
        // skills' under-0.1 checks accept. Example: a set length of 10 with 5 seconds left gives a
        // fill of 0.5.
        if (m_imageBlackFreeze.fillAmount > 0)
        {
            m_fTimeReset_Freeze -= Time.deltaTime;
            m_imageBlackFreeze.fillAmount = m_fTimeReset_Freeze / m_fSetTimeReset_Freeze;
        }

        if (m_imageBlackSkillA.fillAmount > 0)
        {
            m_fTimeReset_SkillA -= Time.deltaTime;
            m_imageBlackSkillA.fillAmount = m_fTimeReset_SkillA / m_fSetTimeReset_SkillA;
        }

        if (m_imageBlackDefense.fillAmount > 0)
        {
            m_fTimeReset_Defense -= Time.deltaTime;
            m_imageBlackDefense.fillAmount = m_fTimeReset_Defense / m_fSetTimeReset_Defense;
        }

        if (m_imageBlackExplosion.fillAmount > 0)
        {
            m_fTimeReset_Explosion -= Time.deltaTime;
            m_imageBlackExplosion.fillAmount = m_fTimeReset_Explosion / m_fSetTimeReset_Explosion;
        }
    }

    /// <summary>
    /// Each button label shows the skill's remaining count, or "+" when the count is 0. It is
    /// called after every count change, including purchases made in TrackIAP.
    /// </summary>
    public void SetTextOfSkill()
    {
        if (TheCoinAndGem.Instance.SKILL_DEFENSE == 0)
        {
            m_buSkill_HomeDefense.GetComponentInChildren<Text>().text = "+";
        }
        else
        {
            m_buSkill_HomeDefense.GetComponentInChildren<Text>().text = TheCoinAndGem.Instance.SKILL_DEFENSE.ToString();
        }

        if (TheCoinAndGem.Instance.SKILL_FREEZE == 0)
        {
            m_buSkill_Freeze.GetComponentInChildren<Text>().text = "+";
        }
        else
        {
            m_buSkill_Freeze.GetComponentInChildren<Text>().text = TheCoinAndGem.Instance.SKILL_FREEZE.ToString();
        }

        if (TheCoinAndGem.Instance.SKILL_EXPLOSION == 0)
        {
            m_buSkill_Exploision.GetComponentInChildren<Text>().text = "+";
        }
        else
        {
            m_buSkill_Exploision.GetComponentInChildren<Text>().text = TheCoinAndGem.Instance.SKILL_EXPLOSION.ToString();
        }

        if (TheCoinAndGem.Instance.SKILL_A == 0)
        {
            m_buSkill_A.GetComponentInChildren<Text>().text = "+";
        }
        else
        {
            m_buSkill_A.GetComponentInChildren<Text>().text = TheCoinAndGem.Instance.SKILL_A.ToString();
        }
    }

    /// <summary>
    /// Each lambda passes its own button to SetButton. Every call adds one more listener per
    /// button, so this runs once, from Start.
    /// </summary>
    public void ListenButton()
    {
        m_buSkill_Freeze.onClick.AddListener(() => { SetButton(m_buSkill_Freeze); });
        m_buSkill_HomeDefense.onClick.AddListener(() => { SetButton(m_buSkill_HomeDefense); });
        m_buSkill_Exploision.onClick.AddListener(() => { SetButton(m_buSkill_Exploision); });
        m_buSkill_A.onClick.AddListener(() => { SetButton(m_buSkill_A); });
    }

    public void SetButton(Button pButton)
    {
        if (pButton == m_buSkill_HomeDefense)
        {
            SkillHomeDefense();
        }

        if (pButton == m_buSkill_Exploision)
        {
            StartCoroutine(IE_SkillExplosion(10));
        }

        if (pButton == m_buSkill_Freeze)
        {
            SkillFreeze();
        }

        if (pButton == m_buSkill_A)
        {
            SkillLevelUp();
        }
    }

    /// <summary>
    /// The overlay fill is m_fTimeReset_Explosion divided by m_fSetTimeReset_Explosion, while the
    /// timer starts at TheGameConfig.SKILL_TIME_SUPPER_COIN, so the fill stays clamped at 1 while
    /// that ratio is above 1.
    /// </summary>
    IEnumerator IE_SkillExplosion(float pTime)
    {
        if (m_fTimeReset_Explosion < 0.1f)
        {
            if (TheCoinAndGem.Instance.SKILL_EXPLOSION > 0)
            {
                TheAudio.Instance_So.Sound_SkillExplosion();
                // Sprite index 1 is the boosted coin text and index 0 the normal one, so the array
                // needs at least two entries.
                m_imageTextCoin.sprite = m_arrSpriteTextCoin[1];
                m_imageBlackExplosion.fillAmount = 1;
                m_fTimeReset_Explosion = TheGameConfig.SKILL_TIME_SUPPER_COIN;
                TheCoinAndGem.Instance.SKILL_EXPLOSION--;
                TheCoinAndGem.Instance.Save_Skill_Explosion(TheCoinAndGem.Instance.SKILL_EXPLOSION);
                SetTextOfSkill();

                m_iHesoCoin = TheGameConfig.HESO_COIN;
                // The boost lasts as long as the cooldown timer was set to, and afterwards the
                // multiplier and the sprite return to normal.
                yield return new WaitForSeconds(TheGameConfig.SKILL_TIME_SUPPER_COIN);
                m_iHesoCoin = 1;
                m_imageTextCoin.sprite = m_arrSpriteTextCoin[0];
            }
            else
            {
                CallScreenIAP();
            }
        }
    }

    void SkillFreeze()
    {
        // The active ice screen doubles as a "freeze running" flag, so a second freeze cannot
        // start until IE_ResetFreeze hides it.
        if (m_objScreenSkillIce.activeInHierarchy == false && m_fTimeReset_Freeze < 0.1f)
        {
            if (TheCoinAndGem.Instance.SKILL_FREEZE > 0)
            {
                m_fHeSo_Freeze = 0.3f;
                StartCoroutine(IE_ResetFreeze(TheGameConfig.SKILL_TIME_FREZZE));
                m_objScreenSkillIce.SetActive(true);
                TheCoinAndGem.Instance.SKILL_FREEZE--;
                TheCoinAndGem.Instance.Save_Skill_Freeze(TheCoinAndGem.Instance.SKILL_FREEZE);
                SetTextOfSkill();
                m_imageBlackFreeze.fillAmount = 1;
                m_fTimeReset_Freeze = m_fSetTimeReset_Freeze;
                TheAudio.Instance_So.Sound_SkillFrezze();
            }
            else
            {
                CallScreenIAP();
            }
        }
    }

    IEnumerator IE_ResetFreeze(float pTime)
    {
        yield return new WaitForSeconds(pTime);
        m_objScreenSkillIce.SetActive(false);
        m_fHeSo_Freeze = 1;
    }

    void SkillHomeDefense()
    {
        // The defense object must also be inactive, so a new defense starts only once the previous
        // one has been deactivated.
        if (m_fTimeReset_Defense < 0.1f && m_objSkillHomeDefense.activeInHierarchy == false)
        {
            if (TheCoinAndGem.Instance.SKILL_DEFENSE > 0)
            {
                m_imageBlackDefense.fillAmount = 1;
                m_fTimeReset_Defense = m_fSetTimeReset_Defense;
                m_objSkillHomeDefense.SetActive(true);
                TheCoinAndGem.Instance.SKILL_DEFENSE--;
                TheCoinAndGem.Instance.Save_Skill_Defense(TheCoinAndGem.Instance.SKILL_DEFENSE);
                SetTextOfSkill();
                TheAudio.Instance_So.Sound_SkillDefense();
            }
            else
            {
                CallScreenIAP();
            }
        }
    }

    void SkillLevelUp()
    {
        Debug.Log("SKILL UP");
        if (m_fTimeReset_SkillA < 0.1f)
        {
            if (TheCoinAndGem.Instance.SKILL_A > 0)
            {
                m_imageBlackSkillA.fillAmount = 1;
                m_fTimeReset_SkillA = m_fSetTimeReset_SkillA;
                m_objSkillLevelUp.SetActive(true);
                TheCoinAndGem.Instance.SKILL_A--;
                TheCoinAndGem.Instance.Save_Skill_A(TheCoinAndGem.Instance.SKILL_A);
                SetTextOfSkill();
                TheAudio.Instance_So.Sound_SkillLevelUp();
                Main_Gameplay.Instance.m_objPopupProperties.SetActive(false);
                Main_Gameplay.Instance.m_objCircle.SetActive(false);
            }
            else
            {
                CallScreenIAP();
            }
        }
    }

    /// <summary>
    /// Called when a skill count is zero. Setting m_bShowBoosts to true before SetShow picks the
    /// boosts view, while TrackIAP sets it to false when gems run short.
    /// </summary>
    void CallScreenIAP()
    {
        AndroidTool.single.Ad2Func();
        TheGameStatus.Instance.m_objIAP.SetActive(true);
        Screen_IAP.Instance.m_bShowBoosts = true;
        Screen_IAP.Instance.SetShow();
    }

    /// <summary>
    /// Font size scales with screen width by integer division: a width of 1080 pixels gives 30.
    /// </summary>
    void ResizeFont()
    {
        m_buSkill_Freeze.GetComponentInChildren<Text>().fontSize = Screen.width / 35;
        m_buSkill_HomeDefense.GetComponentInChildren<Text>().fontSize = Screen.width / 35;
        m_buSkill_Exploision.GetComponentInChildren<Text>().fontSize = Screen.width / 35;
        m_buSkill_A.GetComponentInChildren<Text>().fontSize = Screen.width / 35;
    }
}
