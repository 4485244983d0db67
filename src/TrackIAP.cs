/*
 * Configures one shop entry by its m_eTyle and handles its button. Init fills the labels:
 * real-money coin packs show a dollar price and a gem amount, the free-coin entry stores its gem
 * reward, and skill entries show their gem price. Button_IAP then does one of four things: buys a
 * coin pack through InAppPurchaseManager, grants gems after an ad callback, restores purchases, or
 * trades gems for skill charges through TheCoinAndGem.
 */
using UnityEngine;
using UnityEngine.UI;
public class TrackIAP : MonoBehaviour {
    public enum TYLE
    {
        Coin_2,
        Coin_3,
        Coin_4,
        Coin_5,
        Coin_6,
        Freeze,
        HomeDefense,
        Skill_A,
        Exploision,
        FreeCoin,
        RestorePurchases
    }

    /// <summary>
    /// Set in the inspector; both Init and Button_IAP branch on it.
    /// </summary>
    public TYLE m_eTyle;
    /// <summary>
    /// Gems granted by a coin pack or by the free-coin ad, set in Init.
    /// </summary>
    int m_iGEM_TO_SELL;
    /// <summary>
    /// Gem price of a skill entry, held as a float and cast to int when the gems are taken.
    /// </summary>
    float m_iPRICE;
    public Text m_txtGem;
    public Text m_txtPrice;
    public Text m_txtContent;
    int m_iIdPackCoin;

    void Start()
    {
        Init();
        // The restore entry hides itself as soon as it starts, after Init has run.
        if (m_eTyle == TYLE.RestorePurchases)
        {
            this.gameObject.SetActive(false);
        }
    }

    void Init()
    {
        switch (m_eTyle)
        {
            case TYLE.Coin_2:
                // Coin_2 to Coin_6 each read their matching ThePriceConfig price and amount, and
                // m_txtGem shows how many gems the pack gives.
                m_txtPrice.text = ThePriceConfig.PRICE_DOLLAR_COIN_2 + " $";
                m_txtGem.text = ThePriceConfig.SELL_COIN_2.ToString();
                m_iGEM_TO_SELL = ThePriceConfig.SELL_COIN_2;
                m_iIdPackCoin = 2;
                break;
            case TYLE.Coin_3:
                m_txtPrice.text = ThePriceConfig.PRICE_DOLLAR_COIN_3 + " $";
                m_txtGem.text = ThePriceConfig.SELL_COIN_3.ToString();
                m_iGEM_TO_SELL = ThePriceConfig.SELL_COIN_3;
                m_iIdPackCoin = 3;
                break;
            case TYLE.Coin_4:
                m_txtPrice.text = ThePriceConfig.PRICE_DOLLAR_COIN_4 + " $";
                m_txtGem.text = ThePriceConfig.SELL_COIN_4.ToString();
                m_iGEM_TO_SELL = ThePriceConfig.SELL_COIN_4;
                m_iIdPackCoin = 4;
                break;
            case TYLE.Coin_5:
                m_txtPrice.text = ThePriceConfig.PRICE_DOLLAR_COIN_5 + " $";
                m_txtGem.text = ThePriceConfig.SELL_COIN_5.ToString();
                m_iGEM_TO_SELL = ThePriceConfig.SELL_COIN_5;
                m_iIdPackCoin = 5;
                break;
            case TYLE.Coin_6:
                m_txtPrice.text = ThePriceConfig.PRICE_DOLLAR_COIN_6 + " $";
                m_txtGem.text = ThePriceConfig.SELL_COIN_6.ToString();
                m_iGEM_TO_SELL = ThePriceConfig.SELL_COIN_6;
                m_iIdPackCoin = 6;
                break;
            // The free-coin entry sets no label text, only the reward amount.
            case TYLE.FreeCoin:
                m_iGEM_TO_SELL = ThePriceConfig.FREE_COIN_WHEN_COMPLETE_VIDEO_ADS;
                m_iIdPackCoin = 6;
                break;

            // For skills, m_txtGem shows the price in gems rather than an amount received.
            case TYLE.Exploision:
                m_iPRICE = ThePriceConfig.PRICE_GEM_OF_SKILL_EXPLOSION;
                m_txtGem.text = m_iPRICE.ToString();
                break;
            case TYLE.Freeze:
                m_iPRICE = ThePriceConfig.PRICE_GEM_OF_SKILL_FEEZE;
                m_txtGem.text = m_iPRICE.ToString();
                break;
            case TYLE.HomeDefense:
                m_iPRICE = ThePriceConfig.PRICE_GEM_OF_SKILL_DEFENSE;
                m_txtGem.text = m_iPRICE.ToString();
                break;
            case TYLE.Skill_A:
                m_iPRICE = ThePriceConfig.PRICE_GEM_OF_SKILL_A;
                m_txtGem.text = m_iPRICE.ToString();
                break;
        }
        // Font sizes scale with screen width by integer division: a width of 1080 pixels gives 31
        // for the gem text, 28 for the price and 27 for the content.
        if (m_txtGem)
        {
            m_txtGem.fontSize = Screen.width / 34;
        }
        if (m_txtPrice)
        {
            m_txtPrice.fontSize = Screen.width / 38;
        }
        if (m_txtContent)
        {
            m_txtContent.fontSize = Screen.width / 40;
        }
    }

    /// <summary>
    /// Always buys the Coin_2 pack, whatever m_eTyle is.
    /// </summary>
    public void GetCoins()
    {
        InAppPurchaseManager.Instance.Buy_Coin_2();
    }

    public void Button_IAP()
    {
        if (m_eTyle == TYLE.Coin_2 || m_eTyle == TYLE.Coin_3 || m_eTyle == TYLE.Coin_4 || m_eTyle == TYLE.Coin_5 || m_eTyle == TYLE.Coin_6)
        {
            switch (m_eTyle)
            {
                case TYLE.Coin_2:
                    InAppPurchaseManager.Instance.Buy_Coin_2();
                    break;
                case TYLE.Coin_3:
                    InAppPurchaseManager.Instance.Buy_Coin_3();
                    break;
                case TYLE.Coin_4:
                    InAppPurchaseManager.Instance.Buy_Coin_4();
                    break;
                case TYLE.Coin_5:
                    InAppPurchaseManager.Instance.Buy_Coin_5();
                    break;
                case TYLE.Coin_6:
                    InAppPurchaseManager.Instance.Buy_Coin_6();
                    break;
            }
        }
        else if (m_eTyle == TYLE.FreeCoin)
        {
            // Gems are added only when the ad event's callback runs; the new total is then saved
            // and the top bar shows the gain.
            AndroidTool.single.CallAdEvent(AndroidToolEnum.GetCoin, () =>
            {
                TheCoinAndGem.Instance.GEM_USER += m_iGEM_TO_SELL;
                TheCoinAndGem.Instance.SaveGemUser(TheCoinAndGem.Instance.GEM_USER);
                TheBarTop.Instance.ShowGem();
                TheBarTop.Instance.TurnOnAnimationText(m_iGEM_TO_SELL, true);
            });
        }
        else if (m_eTyle == TYLE.RestorePurchases)
        {
            Debug.Log("RESTORE PURCHASES");
            InAppPurchaseManager.Instance.RestorePurchases();
        }
        else
        {
            // Example: with 120 gems and a price of 50 the player keeps 70, and the skill count
            // rises by the configured ThePriceConfig SELL amount.
            if (TheCoinAndGem.Instance.GEM_USER >= m_iPRICE)
            {
                TheCoinAndGem.Instance.GEM_USER -= (int)m_iPRICE;
                TheCoinAndGem.Instance.SaveGemUser(TheCoinAndGem.Instance.GEM_USER);
                TheBarTop.Instance.ShowGem();
                TheBarTop.Instance.TurnOnAnimationText((int)m_iPRICE, false);
                // Turning the success text off and then on makes it re-enable even when it is
                // already showing.
                Screen_IAP.Instance.M_txtSeccess.gameObject.SetActive(false);
                Screen_IAP.Instance.M_txtSeccess.gameObject.SetActive(true);

                switch (m_eTyle)
                {
                    case TYLE.Exploision:
                        TheAudio.Instance_So.Sound_Coin();
                        TheCoinAndGem.Instance.SKILL_EXPLOSION += ThePriceConfig.SELL_SKILL_EXPLOSION;
                        TheCoinAndGem.Instance.Save_Skill_Explosion(TheCoinAndGem.Instance.SKILL_EXPLOSION);
                        break;
                    case TYLE.Freeze:
                        TheAudio.Instance_So.Sound_Coin();
                        TheCoinAndGem.Instance.SKILL_FREEZE += ThePriceConfig.SELL_SKILL_FEEZE;
                        TheCoinAndGem.Instance.Save_Skill_Freeze(TheCoinAndGem.Instance.SKILL_FREEZE);
                        break;
                    case TYLE.HomeDefense:
                        TheAudio.Instance_So.Sound_Coin();
                        TheCoinAndGem.Instance.SKILL_DEFENSE += ThePriceConfig.SELL_SKILL_DEFENSE;
                        TheCoinAndGem.Instance.Save_Skill_Defense(TheCoinAndGem.Instance.SKILL_DEFENSE);
                        break;
                    case TYLE.Skill_A:
                        TheAudio.Instance_So.Sound_Coin();
                        TheCoinAndGem.Instance.SKILL_A += ThePriceConfig.SELL_SKILL_A;
                        TheCoinAndGem.Instance.Save_Skill_A(TheCoinAndGem.Instance.SKILL_A);
                        break;
                }

                // Instance stays null until a TheSkillManager has started, so the skill labels are
                // refreshed only when one exists.
                if (TheSkillManager.Instance != null)
                {
                    TheSkillManager.Instance.SetTextOfSkill();
                }
                Debug.Log("BUY SKILL DONE!");
            }
            else
            {
                // With too few gems, the purchase screen is redrawn with m_bShowBoosts set to
                // false, the opposite of the view TheSkillManager opens.
                Screen_IAP.Instance.m_bShowBoosts = false;
                Screen_IAP.Instance.SetShow();
            }
        }
    }
}
