/*
 * A shop entry for one unit type shows its coin price when it starts, and buying it either places
 * that unit or opens the gem shop. Init looks up the price for m_ePlayerType in TheGameConfig and
 * writes it into the child label. Buy compares the coin count kept on Main_Gameplay with that
 * price. If the player has too few coins, it fills in and shows the shop panel and hides the unit
 * picker. Otherwise Bu_ChooseThisPlayer spawns the unit at the chosen build spot, and then the
 * price is taken from the coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class TheChoosingPlayer : MonoBehaviour
{
    public enum PLAYER_TYPE
    {
        Soldier_1,
        Soldier_2,
        Soldier_3,
        Canon,
        CanonAirplane,
        Rocket
    };

    /// <summary>
    /// Init overwrites this for every listed type, so any value set in the Inspector is replaced
    /// when Start runs.
    /// </summary>
    public int m_iPrice;
    /// <summary>
    /// Nothing in this class sets this, so it keeps whatever value the object was given.
    /// </summary>
    public int m_iGemPrice;
    public TheGameStatus.GAME_STATUS m_CurrentGameStatus;
    public PLAYER_TYPE m_ePlayerType;
    // Start is called before the first frame update
    void Start()
    {
        Init();
    }
    private void Init()
    {
        switch (m_ePlayerType)
        {
            case PLAYER_TYPE.Soldier_1:
                {
                    m_iPrice = TheGameConfig.PRICE_PLAYER_OF_SOLIDER_1;
                    break;
                }
            case PLAYER_TYPE.Soldier_2:
                {
                    m_iPrice = TheGameConfig.PRICE_PLAYER_OF_SOLIDER_2;
                    break;
                }
            case PLAYER_TYPE.Soldier_3:
                {
                    m_iPrice = TheGameConfig.PRICE_PLAYER_OF_SOLIDER_3;
                    break;
                }
            case PLAYER_TYPE.Canon:
                {
                    m_iPrice = TheGameConfig.PRICE_PLAYER_OF_CANON;
                    break;
                }
            case PLAYER_TYPE.CanonAirplane:
                {
                    m_iPrice = TheGameConfig.PRICE_PLAYER_OF_CANONARIPLANE;
                    break;
                }
            case PLAYER_TYPE.Rocket:
                {
                    m_iPrice = TheGameConfig.PRICE_PLAYER_OF_ROCKET;
                    break;
                }
        }
        // GetComponentInChildren also searches this object itself, and it returns the first Text
        // it finds. A price of 50 shows as "50 $".
        GetComponentInChildren<Text>().text = m_iPrice.ToString() + " $";
    }
    public void Buy()
    {
        // With 90 coins and a price of 100, this branch runs and nothing is spawned or charged.
        if (Main_Gameplay.Instance.m_iCurrentCoin < m_iPrice)
        {
            AndroidTool.single.Ad2Func();
            TheGameStatus.Instance.m_objShop.SetActive(true);
            Screen_Shop myShop = TheGameStatus.Instance.m_objShop.GetComponent<Screen_Shop>();
            myShop.m_iGemToBuy = m_iGemPrice;
            myShop.m_bUpgrade = false;
            // The shop receives this component and the gem price, so it can refer back to this
            // unit.
            myShop.theChoosingPlayer = this;

            myShop.m_txtButGem.text = m_iGemPrice.ToString();
            TheBarTop.Instance.m_txtGem.text = TheCoinAndGem.Instance.GEM_USER.ToString();
            // The unit picker is hidden while the shop is open.
            Main_Gameplay.Instance.m_objGroupPlayer.SetActive(false);
        }
        else
        {
            // The unit is spawned first, and the amount is passed as a negative number, so a price
            // of 50 calls AddCoinAndShowOutText(-50).
            this.Bu_ChooseThisPlayer();
            Main_Gameplay.Instance.AddCoinAndShowOutText(-m_iPrice);
        }
    }
    public void Bu_ChooseThisPlayer()
    {

        switch (m_ePlayerType)
        {
            case PLAYER_TYPE.Soldier_1:
                {
                    Instantiate(Main_Gameplay.Instance.m_objPlayerSoldier_1, Main_Gameplay.Instance.m_objPlaceToBuildPlayer.transform.position, Quaternion.identity);
                    break;
                }
            case PLAYER_TYPE.Soldier_2:
                {
                    Instantiate(Main_Gameplay.Instance.m_objPlayerSoldier_2, Main_Gameplay.Instance.m_objPlaceToBuildPlayer.transform.position, Quaternion.identity);
                    break;
                }
            case PLAYER_TYPE.Soldier_3:
                {
                    Instantiate(Main_Gameplay.Instance.m_objPlayerSoldier_3, Main_Gameplay.Instance.m_objPlaceToBuildPlayer.transform.position, Quaternion.identity);
                    break;
                }
            case PLAYER_TYPE.Canon:
                {
                    Instantiate(Main_Gameplay.Instance.m_objPlayerCanon, Main_Gameplay.Instance.m_objPlaceToBuildPlayer.transform.position, Quaternion.identity);
                    break;
                }
            case PLAYER_TYPE.CanonAirplane:
                {
                    Instantiate(Main_Gameplay.Instance.m_PlayerCanonAirPlane, Main_Gameplay.Instance.m_objPlaceToBuildPlayer.transform.position, Quaternion.identity);
                    break;
                }
            case PLAYER_TYPE.Rocket:
                {
                    Instantiate(Main_Gameplay.Instance.m_PlayerRockKet, Main_Gameplay.Instance.m_objPlaceToBuildPlayer.transform.position, Quaternion.identity);
                    break;
                }
        }

        // The build spot is destroyed only after its position has been read for Instantiate, so
        // each spot can hold one unit.
        Destroy(Main_Gameplay.Instance.m_objPlaceToBuildPlayer);
        Main_Gameplay.Instance.m_objGroupPlayer.SetActive(false);
        Main_Gameplay.Instance.m_objCircle.SetActive(false);
    }
    void OnDisable()
    {
        // Unity's overloaded bool test is false for a circle that is missing or destroyed, so the
        // code inside only runs while one still exists.
        if (Main_Gameplay.Instance.m_objCircle)
        {
            // When this entry is disabled while the hanger is showing, the flag is cleared and the
            // circle is hidden so the two stay in step.
            if (Main_Gameplay.Instance.m_bShowHanger)
            {
                Main_Gameplay.Instance.m_bShowHanger = false;
                Main_Gameplay.Instance.m_objCircle.SetActive(false);
            }
        }

    }
}
