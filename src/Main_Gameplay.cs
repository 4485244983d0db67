/*
 * Runs one level: it loads the level prefab for the chosen world and level, spawns enemies wave by
 * wave onto roads, tracks coins and hearts, and handles taps that build on, upgrade or sell units.
 * Start calls ResetSize and then Unit, so fonts, hearts, coins and the difficulty multiplier are
 * set before any wave spawns. LoadWave defers Sub_LoadWave by half a second, and each run has one
 * of three outcomes. It refreshes the wave label while enemies remain, spawns the next wave, or
 * after the last wave saves stars and the difficulty label and sets the winning status. Update
 * stores the tapped unit in m_thePlayerChoosingProperties, which the sell and level-up handlers
 * then act on, and the static m_bShowPopUp blocks those taps while it is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Audio;
public class Main_Gameplay : MonoBehaviour
{
    public Sprite m_pSpriterPointToBuildPlayer;
    /// <summary>
    /// Starting coins. AddCoinAndShowOutText changes this value and refreshes the coin label, and
    /// level-up reads it to check whether the price is affordable.
    /// </summary>
    public int m_iCurrentCoin = 60;
    /// <summary>
    /// Static, so any script can set it. While it is true, Update ignores taps on build spots,
    /// placed units and the background.
    /// </summary>
    public static bool m_bShowPopUp = false;
    /// <summary>
    /// Set in Awake. Methods in this class also reach their own fields through it, as in Show and
    /// the sell and level-up handlers.
    /// </summary>
    public static Main_Gameplay Instance;
    public GameObject m_objSoldier;
    private GameObject m_objEnemy;

    public GameObject m_PlayerRockKet;
    public GameObject m_objPlayerSoldier_1;
    public GameObject m_objPlayerSoldier_2;
    public GameObject m_objPlayerSoldier_3;
    public GameObject m_objPlayerCanon;
    public GameObject m_PlayerCanonAirPlane;

    public Transform m_tranGroupEnemy;
    /// <summary>
    /// Starts at -1 so the first Sub_LoadWave raises it to 0. Labels show it plus one.
    /// </summary>
    public int m_iCurrentWave = -1;
    public List<Transform> m_listRoad_1;
    public List<Transform> m_listRoad_2;
    public List<Transform> m_listRoad_3;
    public List<Transform> m_listRoad_4;
    public List<Transform> m_listRoad_AirPlane;
    [HideInInspector]
    public GameObject m_objPlaceToBuildPlayer;
    public bool m_bShowHanger = false;
    public GameObject m_objHanger;
    /// <summary>
    /// While this is above zero, Sub_LoadWave only refreshes the wave label and spawns nothing.
    /// </summary>
    public int m_iTotalEnemyOnWave;
    public Text m_txtWave;
    public int m_iCurrentHeart;
    /// <summary>
    /// Final multiplier on spawned enemy hearts. It starts at 1 and is raised only when a wave uses
    /// a fourth road or more. Once raised, it keeps that value for later waves.
    /// </summary>
    public float m_iBallandFactor = 1f;
    public int m_iKilled;
    public int m_iMiss;
    public Text m_txtCurrentCoin;
    public Text m_txtCurrentHeart;
    /// <summary>
    /// Spacing between the start delays of enemies in one group, chosen by enemy prefab name in
    /// Sub_LoadWave.
    /// </summary>
    private float m_fTimeDelayMove;
    public GameObject m_objExplosionOfAirPlane;
    public GameObject m_objBoardWave;
    public ThePrefabLevel m_thePrefabLevel;
    GameObject pEnemy;
    /// <summary>
    /// Fixes the frame rate and screen sleep, fills the heart and coin labels, instantiates the
    /// level prefab and picks the difficulty multiplier. Level indexes are zero-based and the
    /// resource names one-based: world index 0 and level index 2 load Data/Levels/World_1/Level_3.
    /// </summary>
    private void Unit()
    {
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Hearts restart from the configured maximum each time a level starts, and GetStar rates
        // the result against the same maximum.
        m_iCurrentHeart = TheGameConfig.BLOOD_PLAYER;
        m_txtCurrentHeart.text = m_iCurrentHeart.ToString();
        m_txtCurrentCoin.text = m_iCurrentCoin.ToString();

        int pIndex = TheIndexLevelManager.INDEX_WORKD;
        Instantiate(Resources.Load<GameObject>("Data/Levels/World_" + (pIndex+1) + "/Level_" + (TheIndexLevelManager.INDEX_LEVEL+1)));
        // Maps the saved difficulty index 0 to 2 onto its health multiplier. Any other value
        // leaves m_fDifficult at 0, so there is no difficulty bonus.
        switch (TheGameConfig.GAME_DIFFICULT)
        {
            case (int)E_Difficult.EASY:
                m_fDifficult = TheGameConfig.GAME_DIFFICULT_EASY;
                break;
            case (int)E_Difficult.NOMAL:
                m_fDifficult = TheGameConfig.GAME_DIFFICULT_NORMAL;
                break;
            case (int)E_Difficult.HARD:
                m_fDifficult = TheGameConfig.GAME_DIFFICULT_HARD;
                break;
        }
    }
    void Awake()
    {
        // Awake runs before any Start, so scripts that read Instance in their Start find it
        // already set.
        Instance = GetComponent<Main_Gameplay>();
    }
    // Use this for initialization
    void Start()
    {
        // Silences any leftover extra sound, sizes fonts and initialises the level, then starts
        // music only if the music player exists. The tutorial popup opens only on world 0, level
        // 0.
        TheAudio.Instance_So.Stop_SoundExtral();
        ResetSize();
        Unit();
        if (TheAudio.Instance_Mu != null)
            TheAudio.Instance_Mu.PlaySoundtrack();
        if (TheIndexLevelManager.INDEX_WORKD == 0 && TheIndexLevelManager.INDEX_LEVEL == 0)
        {
            m_objPopupTutorial.SetActive(true);
        }

    }

    /// <summary>
    /// Waits pTime seconds of scaled game time and then runs Sub_LoadWave.
    /// </summary>
    IEnumerator Wait(float pTime)
    {
        yield return new WaitForSeconds(pTime);
        Sub_LoadWave();
    }
    public void LoadWave()//Call later so it does not bug
    {
        // Each call starts its own coroutine, so two calls within half a second run Sub_LoadWave
        // twice. The enemy-count check there decides whether the second run spawns.
        StartCoroutine(Wait(0.5f));
    }
    /// <summary>
    /// Airplane prefab last accepted in the current wave. It is cleared at each wave start, so
    /// later roads in the same wave are steered away from repeating that airplane.
    /// </summary>
    private GameObject m_preEnemy;
    /// <summary>
    /// Has three outcomes. If enemies remain, it only refreshes the label. If waves remain, it
    /// advances m_iCurrentWave and spawns one group per road. Otherwise it records the level result
    /// and sets the win status.
    /// </summary>
    private void Sub_LoadWave()
    {
        Debug.Log("LOAD WAVE!");
        // Refreshed before the early return, so the label is current even when nothing spawns. At
        // m_iCurrentWave -1 with 10 waves it reads 0 / 10.
        m_txtWave.text = (m_iCurrentWave + 1) + " / " + m_thePrefabLevel.m_iIIIINumOfWave;
        if (m_iTotalEnemyOnWave > 0)
        {
            return;
        }
        // With 10 waves, calls at waves -1 through 8 spawn waves 0 through 9. A call at wave 9
        // falls through to the win branch.
        if (m_iCurrentWave < m_thePrefabLevel.m_iIIIINumOfWave - 1)
        {
            m_iCurrentWave++;
            if (m_txtWave)
                m_txtWave.text = (m_iCurrentWave + 1) + " / " + (m_thePrefabLevel.m_iIIIINumOfWave).ToString();
           

            m_objBoardWave.SetActive(true);

            TheAudio.Instance_So.MoveBoard(1f);
            // Clears the per-road used flags so the road search below starts from the first road
            // again.
            m_thePrefabLevel.ResetArrBoolCheckFullRoad();
            m_preEnemy = null;
            // One pass per road active in this wave, with the road count looked up by wave index
            // in m_arrNumOfRoadOnWave.
            for (int i = 0; i < m_thePrefabLevel.m_arrNumOfRoadOnWave[m_iCurrentWave]; i++)
            {
                // Keys off the road index i, not the wave number. An i of 3 sets the wave-3
                // factor, an i above 3 sets the wave-4 factor, and i from 0 to 2 leaves the
                // previous value.
                if (i == 3)
                {
                    m_iBallandFactor = TheGameConfig.BALLAND_FACTOR_WAVE_3;
                }
                else
                    if (i > 3)
                {
                    m_iBallandFactor = TheGameConfig.BALLAND_FACTOR_WAVE_4;
                }
               

                int iRoadNumber = 1;
                int iRandomNumEnemy;
                int k;
                // Picks the first road not yet used this wave and marks it used. iRoadNumber
                // ends one above the count of roads already taken, which gives the Road_1 to
                // Road_4 number used below.
                for (k = 0; k < m_thePrefabLevel.m_iIIIINumOfRoad; k++)
                {
                    // Example: flags true, true, false give iRoadNumber 3 and mark the third flag.
                    // If every flag is already true, the loop marks nothing and iRoadNumber ends
                    // at the road count plus one, which the road switch below matches only when it
                    // is 4 or less.
                    if (m_thePrefabLevel.m_arrRoadFullCheck[k])
                    {
                        iRoadNumber++;
                    }
                    if (!m_thePrefabLevel.m_arrRoadFullCheck[k])
                    {
                        m_thePrefabLevel.m_arrRoadFullCheck[k] = true;
                        break;
                    }
                }


                

                iRandomNumEnemy = 0;
                int iDraw;
                // Wave 0 always uses the first enemy in the level list together with the wave-0
                // soldier range.
                if (m_iCurrentWave == 0)
                {
                    // The int overload of Random.Range excludes its maximum, and the spawn loop
                    // below runs one more time than the count. So Range(3, 6) yields 4 to 6
                    // enemies.
                    iRandomNumEnemy = Random.Range(TheGameConfig.NUM_SOLDIER_ENEMY_WAVE_0_MIN, TheGameConfig.NUM_SOLDIER_ENEMY_WAVE_0_MAX);
                    m_objEnemy = m_thePrefabLevel.m_listEnemyOnThisLevel[0];
                }
                else
                {
                    // Makes up to 10 draws. A non-airplane is accepted at once. An airplane is
                    // accepted only when it differs from m_preEnemy, in which case the airplane
                    // sound plays and it becomes m_preEnemy. If all 10 draws repeat m_preEnemy,
                    // the last draw is kept.
                    for (iDraw = 0; iDraw < 10; iDraw++)
                    {
                        m_objEnemy = m_thePrefabLevel.m_listEnemyOnThisLevel[Random.Range(0, m_thePrefabLevel.m_listEnemyOnThisLevel.Count)];
                        if (m_objEnemy.tag != "isEnemy_Airplane")
                        {
                            break;
                        }
                        else
                        {
                            if (m_objEnemy != m_preEnemy)
                            {
                                TheAudio.Instance_Mu.Sound_AirplaneMove();
                                m_preEnemy = m_objEnemy;

                                break;
                            }
                        }

                    }


                    // Matched by prefab name. Any other pick, airplanes and cars included, plays
                    // the tank-move sound and uses the general range.
                    if (m_objEnemy.name == "Soldier")
                    {
                        iRandomNumEnemy = Random.Range(TheGameConfig.NUM_SOLDIER_ENEMY_EVERY_WAVE_MIN, TheGameConfig.NUM_SOLDIER_ENEMY_EVERY_WAVE_MAX);

                    }
                    else
                    {
                        TheAudio.Instance_Mu.Sound_TankMove();
                        iRandomNumEnemy = Random.Range(TheGameConfig.NUM_ENEMY_EVERY_WAVE_MIN, TheGameConfig.NUM_ENEMY_EVERY_WAVE_MAX);

                    }


                }


                // Sets the spacing and per-wave health step by prefab name. A name not listed
                // keeps the values from the previous pick.
                switch (m_objEnemy.name)
                {
                    case "Soldier":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_SOLDIER;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_SOLIDER;
                        break;
                    case "Tank_1":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_TANK_1;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_EACH_WAVE_TANK_1;
                        break;
                    case "Tank_2":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_TANK_2;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_EACH_WAVE_TANK_2;
                        break;
                    case "Tank_3":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_TANK_3;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_EACH_WAVE_TANK_3;
                        break;
                    case "Tank_4":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_TANK_4;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_EACH_WAVE_TANK_4;
                        break;
                    case "Tank_5":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_TANK_5;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_EACH_WAVE_TANK_5;
                        break;
                    case "Airplane_1":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_AIRPLANE_1;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_EACH_WAVE_AIRPLANE_1;
                        break;
                    case "Airplane_2":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_AIRPLANE_2;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_EACH_WAVE_AIRPLANE_2;
                        break;
                    case "Airplane_3":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_AIRPLANE_3;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_EACH_WAVE_AIRPLANE_3;
                        break;
                    case "Airplane_4":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_AIRPLANE_4;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_EACH_WAVE_AIRPLANE_4;
                        break;
                    case "Car_1":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_CAR_1;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_EACH_WAVE_CAR_1;
                        break;
                    case "Car_2":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_CAR_2;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_EACH_WAVE_CAR_2;
                        break;
                    case "Car_3":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_CAR_3;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_EACH_WAVE_CAR_3;
                        break;
                    case "Car_4":
                        m_fTimeDelayMove = TheEnemyConfig.TIME_DELAY_ENEMY_MOVE_CAR_4;
                        m_pHesoBlood = TheEnemyConfig.STEP_BLOOD_EACH_WAVE_CAR_4;
                        break;
                }
                for (int iIndexEnemy = 0; iIndexEnemy <= iRandomNumEnemy; iIndexEnemy++)
                {


                    // Every enemy of the group is created at the same fixed point and then
                    // parented under m_tranGroupEnemy.
                    pEnemy = Instantiate(m_objEnemy, new Vector2(40, 40), Quaternion.identity);
                    m_pTheEnemy = pEnemy.GetComponent<TheEnemy>();


                    // Airplanes go on the air road whatever iRoadNumber is, even though their pass
                    // has still marked a ground road as used.
                    if (m_objEnemy.tag == "isEnemy_Airplane")
                    {
                        m_pTheEnemy.m_eRoad = TheEnemy.ROAD.Road_Air;
                    }
                    else
                    {
                        switch (iRoadNumber)
                        {
                            case 1:
                                m_pTheEnemy.m_eRoad = TheEnemy.ROAD.Road_1;
                                break;
                            case 2:
                                m_pTheEnemy.m_eRoad = TheEnemy.ROAD.Road_2;
                                break;
                            case 3:
                                m_pTheEnemy.m_eRoad = TheEnemy.ROAD.Road_3;
                                break;
                            case 4:
                                m_pTheEnemy.m_eRoad = TheEnemy.ROAD.Road_4;
                                break;
                        }
                    }





                    if (m_pTheEnemy)
                    {
                        m_pTheEnemy.transform.SetParent(m_tranGroupEnemy);
                        // Staggers the group. With a spacing of 1.2, the enemy at index 2 gets 0.5
                        // + 2.4 = 2.9 seconds.
                        m_pTheEnemy.m_fDelayMove = 0.5f + m_fTimeDelayMove * iIndexEnemy;
                    }

                    // Hearts grow in three steps, each truncated to int. First add step times
                    // wave, then add that total times m_fDifficult, then multiply by
                    // m_iBallandFactor. Example: base 100, step 20 and wave 3 give 160, difficulty
                    // 0.5 gives 240, and factor 1.5 gives 360. Wave 0 adds no step.
                    m_pTheEnemy.m_iHeart += (int)(m_pHesoBlood * m_iCurrentWave);
                    m_pTheEnemy.m_iHeart += (int)(m_pTheEnemy.m_iHeart * m_fDifficult);
                    m_pTheEnemy.m_iHeart = (int)(m_pTheEnemy.m_iHeart * m_iBallandFactor);

                }
            }

        }
        else
        {
            // In the win branch, the star count from GetStar and the difficulty plus one are
            // stored at this level's index in the lists held by Main_LevelSelection.Instance. Each
            // list is then written back to XML.
            Main_LevelSelection.Instance.m_ListStart[TheIndexLevelManager.INDEX_LEVEL] = GetStar();
            TheLoadXmlManager.SaveStarWorldToXml(Main_LevelSelection.Instance.m_ListStart);

            Main_LevelSelection.Instance.m_ListLabelDiffcuft[TheIndexLevelManager.INDEX_LEVEL] = (TheGameConfig.GAME_DIFFICULT + 1);
            TheLoadXmlManager.SaveLabelDiffcuftToXml(Main_LevelSelection.Instance.m_ListLabelDiffcuft);
            //Set win!
            TheGameStatus.Instance.m_eGamestatus = TheGameStatus.GAME_STATUS.Winning;
            TheGameStatus.Instance.SetGameStatus();
        }

    }


    /// <summary>
    /// Rates the remaining hearts against TheGameConfig.BLOOD_PLAYER: below 30 percent is 1 star,
    /// above 85 percent is 3 stars, and anything else is 2. With a maximum of 10, 0 to 2 hearts
    /// give 1 star, 3 to 8 give 2, and 9 or 10 give 3.
    /// </summary>
    public int GetStar()
    {
        if (m_iCurrentHeart < (int)(0.3f * TheGameConfig.BLOOD_PLAYER))
        {
            return 1;
        }
        if (m_iCurrentHeart > (int)(0.85f * TheGameConfig.BLOOD_PLAYER))
        {
            return 3;
        }
        return 2;
    }

    /// <summary>
    /// Adds pCoin, which is negative when spending, and mirrors the total into the coin label. Any
    /// floor check is left to callers: level-up compares the price with m_iCurrentCoin before
    /// passing the negative price.
    /// </summary>
    public void AddCoinAndShowOutText(int pCoin)
    {
        m_iCurrentCoin += pCoin;
        m_txtCurrentCoin.text = m_iCurrentCoin.ToString();
    }

    /// <summary>
    /// Scales fonts to screen width using integer division. At 1050 pixels wide the sizes are 30,
    /// 30, 30, 42, 52 and 23.
    /// </summary>
    private void ResetSize()
    {
        m_txtHeart.fontSize = Screen.width / 35;
        m_txtCoin.fontSize = Screen.width / 35;
        m_txtWaveBattle.fontSize = Screen.width / 35;
        m_txtPause.fontSize = Screen.width / 25;
        m_txtBoardWave.fontSize = Screen.width / 20;
        m_txtPropertieNamePlayer.fontSize = Screen.width / 45;

    }
    [SerializeField]
    private RaycastHit2D m_raycastHit;
    private Vector3 InputMouse;
    private void Update()
    {
        // Only the press frame is handled. The tapped screen point becomes a world point, and the
        // collider the ray reports there picks the branch.
        if (Input.GetMouseButtonDown(0))
        {
            //Input
            InputMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            m_raycastHit = Physics2D.Raycast(InputMouse, InputMouse + Vector3.forward * 50);
            if (m_raycastHit)
            {
                // Tapping a build spot remembers it, moves the circle there, hides the unit marker
                // and properties popup, and opens the build group through Choosing.
                if (m_raycastHit.collider.tag == "isSoliderPos" && m_bShowPopUp == false)
                {
                    TheAudio.Instance_So.Sound_TouchPlayerPos(1f);
                    m_objPlaceToBuildPlayer = m_raycastHit.collider.gameObject;
                    m_objCircle.transform.position = m_objPlaceToBuildPlayer.transform.position;
                    ObjectPolling.Instance.m_preProperties.SetActive(false);
                    Choosing();
                    m_objPopupProperties.SetActive(false);
                }
                else if (m_raycastHit.collider.tag == "isPlayer" && m_bShowPopUp == false)
                {
                    TheAudio.Instance_So.Sound_TouchPlayerPos(1f);
                    // The tapped unit becomes the target for PlayerProperities_Sell and
                    // PlayerProperities_LevelUp until another unit is tapped.
                    m_thePlayerChoosingProperties = m_raycastHit.collider.gameObject.GetComponent<ThePlayer>();
                    InputCallProperties(m_raycastHit.collider.gameObject);

                }
                else if (m_bShowPopUp == false && (InputMouse.x > -6.7f && InputMouse.y > -3f || m_raycastHit.collider.tag == "isBackground"))
                {
                    // Reached when the tap has x above -6.7 and y above -3, or hits an object
                    // tagged isBackground, since && binds tighter than ||. It closes the popup,
                    // marker and build group.
                    m_objPopupProperties.SetActive(false);
                    ObjectPolling.Instance.m_preProperties.SetActive(false);
                    m_objGroupPlayer.SetActive(false);
                }
            }

        }


    }
    /// <summary>
    /// Acts on the unit last tapped in Update. It refunds the sell price, puts a fresh build spot
    /// from m_objPlayerPos where the unit stood, and deactivates the unit rather than destroying
    /// it. It then moves and shows ObjectPolling's m_preSmockingBuilding at that spot.
    /// </summary>
    public void PlayerProperities_Sell()
    {
        Main_Gameplay.Instance.AddCoinAndShowOutText(m_thePlayerChoosingProperties.m_iPriceToSellMe);
        Instantiate(m_objPlayerPos, m_thePlayerChoosingProperties.transform.position, Quaternion.identity);
        m_thePlayerChoosingProperties.gameObject.SetActive(false);
        ObjectPolling.Instance.m_preSmockingBuilding.SetActive(true);
        // The unit's transform stays readable after SetActive(false), so this is still its old
        // position.
        ObjectPolling.Instance.m_preSmockingBuilding.transform.position = m_thePlayerChoosingProperties.transform.position;
        ObjectPolling.Instance.m_preProperties.SetActive(false);
        TheAudio.Instance_So.Sound_Propertier_Sell(1f);
        m_objPopupProperties.SetActive(false);
    }
    /// <summary>
    /// Upgrades the selected unit one level while it is below Level_7 and the coin price is
    /// affordable. A price equal to the coins is enough, so 50 coins and a price of 50 leave 0.
    /// When coins are short, it opens the shop set to the gem upgrade price and leaves the level
    /// unchanged.
    /// </summary>
    public void PlayerProperities_LevelUp()
    {
        if (m_thePlayerChoosingProperties.m_eLevel < ThePlayer.LEVEL.Level_7)
        {
            if (ThePriceConfig.PRICE_COIN_TO_UP_EACH_LEVEL_EACH_OF_PLAYERS <= m_iCurrentCoin)
            {
                TheAudio.Instance_So.Sound_Propertier_LevelUp(1f);
                m_thePlayerChoosingProperties.m_eLevel++;
                m_thePlayerChoosingProperties.SetLevelForPlayer();
                Main_Gameplay.Instance.AddCoinAndShowOutText(-ThePriceConfig.PRICE_COIN_TO_UP_EACH_LEVEL_EACH_OF_PLAYERS);
            }
            else
            {
                TheGameStatus.Instance.m_objShop.SetActive(true);


                Screen_Shop pShop = TheGameStatus.Instance.m_objShop.GetComponent<Screen_Shop>();

                pShop.m_bUpgrade = true;
                pShop.m_iGemToBuy = ThePriceConfig.PRICE_GEM_TO_UP_EACH_LEVEL_EACH_OF_PLAYERS;
                pShop.m_txtButGem.text = pShop.m_iGemToBuy + "";

                TheBarTop.Instance.m_txtGem.text = TheCoinAndGem.Instance.GEM_USER+"";



            }

            // Grays the button once the top level is reached. InputCallProperties sets the color
            // again on the next selection.
            if (m_thePlayerChoosingProperties.m_eLevel == ThePlayer.LEVEL.Level_7)
            {
                m_objPopupProperties.transform.Find("Button_LevelUp").GetComponent<Image>().color = Color.gray;
            }


        }

        // Runs on every press, whether or not the upgrade happened. A damage of 250 fills half the
        // bar against the divisor 500.
        m_imaPropertieBarDam.fillAmount = m_thePlayerChoosingProperties.m_iDamBullet / 500f;
    }

    
    /// <summary>
    /// Fills the popup with the level-up price and this unit's sell price, places ObjectPolling's
    /// marker on the unit, and sets the button color, name and damage bar.
    /// </summary>
    private void InputCallProperties(GameObject pPlayer)
    {
        m_objPopupProperties.SetActive(true);
        // Turning the marker off and then on fires its disable and enable callbacks even if it was
        // already showing.
        ObjectPolling.Instance.m_preProperties.SetActive(false);
        ObjectPolling.Instance.m_preProperties.SetActive(true);
        m_objPopupProperties.transform.Find("Button_LevelUp").GetComponentInChildren<Text>().text = ThePriceConfig.PRICE_COIN_TO_UP_EACH_LEVEL_EACH_OF_PLAYERS + " $";
        m_objPopupProperties.transform.Find("Button_Sell").GetComponentInChildren<Text>().text = pPlayer.GetComponent<ThePlayer>().m_iPriceToSellMe + " $";
        // The marker's first child takes 0.8 of the world scale of the unit's child named Circle.
        // Both children must exist or this line throws.
        ObjectPolling.Instance.m_preProperties.transform.GetChild(0).localScale = pPlayer.transform.Find("Circle").lossyScale * 0.8f;
        ObjectPolling.Instance.m_preProperties.transform.position = pPlayer.transform.position;
        // The color is set both ways so the gray from a maxed unit does not carry over to the next
        // one.
        if (pPlayer.GetComponent<ThePlayer>().m_eLevel == ThePlayer.LEVEL.Level_7)
        {
            m_objPopupProperties.transform.Find("Button_LevelUp").GetComponent<Image>().color = Color.gray;
        }
        else
        {
            m_objPopupProperties.transform.Find("Button_LevelUp").GetComponent<Image>().color = Color.white;
        }
        // Reads the field instead of pPlayer. Update sets both from the same collider just before
        // calling, so they agree.
        m_txtPropertieNamePlayer.text = m_thePlayerChoosingProperties.m_strNamePlayer;
        m_imaPropertieBarDam.fillAmount = m_thePlayerChoosingProperties.m_iDamBullet / 500f;
    }

    private void Choosing()
    {
        Show();
        m_bShowHanger = true;
    }
    /// <summary>
    /// Shows the build group and circle and sets each TheTimeLife's m_fTime back to its
    /// m_fTimeLife. It then places the circle on the collider from the last tap.
    /// </summary>
    private void Show()
    {
        m_objGroupPlayer.SetActive(true);
       
        TheTimeLife pTheTimeLife = Instance.m_objGroupPlayer.GetComponent<TheTimeLife>();
        pTheTimeLife.m_fTime = pTheTimeLife.m_fTimeLife;
        TheTimeLife pTheTimeLifeCircle = Instance.m_objCircle.GetComponent<TheTimeLife>();
        pTheTimeLifeCircle.m_fTime = pTheTimeLifeCircle.m_fTimeLife;
        Instance.m_objCircle.SetActive(true);
        Instance.m_objCircle.transform.position = m_raycastHit.collider.transform.position;
    }
    private TheEnemy m_pTheEnemy;
    /// <summary>
    /// Fraction of hearts added on top of wave growth. It is 0 when the saved difficulty matches no
    /// case.
    /// </summary>
    private float m_fDifficult;
    /// <summary>
    /// Health added per wave number to each spawned enemy of the current prefab type.
    /// </summary>
    public int m_pHesoBlood;
    public ThePlayer m_thePlayerChoosingProperties;
    /// <summary>
    /// Prefab put back at a sold unit's position.
    /// </summary>
    public GameObject m_objPlayerPos;
    public GameObject m_objCircle;
    public GameObject m_objGroupPlayer;
    public GameObject m_objPopupProperties;
    public GameObject m_objPopupTutorial;
    public Text m_txtPropertieNamePlayer;
    public Image m_imaPropertieBarDam;
    public Text m_txtHeart;
    public Text m_txtCoin;
    public Text m_txtWaveBattle;
    public Text m_txtPause;
    public Text m_txtBoardWave;

}
