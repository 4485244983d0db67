/*
 * Drives the panel for one selected unit: upgrading it, selling it or closing the panel.
 * m_objPlayer must carry a ThePlayer component, and coin changes go through Main_Gameplay.
 */
using UnityEngine;

public class Main_ChoosingPlayer : MonoBehaviour {

    public GameObject m_objPlayer;
    public GameObject m_objPlayerPos;
    public static Main_ChoosingPlayer Instance;

	// Use this for initialization
	void Start () {
        Instance = this;
	}

    public void Bu_Back()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// At Level_6 nothing happens. Otherwise, with 25 coins and the default price 20, the level
    /// rises and AddCoinAndShowOutText(-20) charges it.
    /// </summary>
    public void Bu_LevelUp(int pPrice = 20)
    {
        ThePlayer pThePlayer = m_objPlayer.GetComponent<ThePlayer>();
        if (pThePlayer.m_eLevel < ThePlayer.LEVEL.Level_6)
        {
            if (pPrice <= Main_Gameplay.Instance.m_iCurrentCoin)
            {
                pThePlayer.m_eLevel++;
                pThePlayer.SetLevelForPlayer();
                Main_Gameplay.Instance.AddCoinAndShowOutText(-pPrice);
            }
            else
            {
                // Short on coins: opens the shop in upgrade mode at the per-level gem price and
                // stores this unit as m_thePlayerChoosingProperties.
                var shop = TheGameStatus.Instance.m_objShop.GetComponent<Screen_Shop>();
                shop.m_bUpgrade = true;
                Main_Gameplay.Instance.m_thePlayerChoosingProperties = pThePlayer;
                TheGameStatus.Instance.m_objShop.SetActive(true);
                shop.m_iGemToBuy = ThePriceConfig.PRICE_GEM_TO_UP_EACH_LEVEL_EACH_OF_PLAYERS;
                shop.m_txtButGem.text = ThePriceConfig.PRICE_GEM_TO_UP_EACH_LEVEL_EACH_OF_PLAYERS.ToString();
                TheBarTop.Instance.m_txtGem.text = TheCoinAndGem.Instance.GEM_USER.ToString();
            }
        }
    }
    /// <summary>
    /// Refunds m_iPriceToSellMe, spawns m_objPlayerPos where the unit stood, then hides the unit
    /// and this panel.
    /// </summary>
    public void Bu_Sell()
    {
        Main_Gameplay.Instance.AddCoinAndShowOutText(this.m_objPlayer.GetComponent<ThePlayer>().m_iPriceToSellMe);

        Instantiate(m_objPlayerPos, m_objPlayer.transform.position, Quaternion.identity);
        m_objPlayer.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
