/*
 * Runs one enemy in a 2D scene: it copies its type's stats from TheEnemyConfig and its waypoint
 * list from Main_Gameplay, waits out a start delay, then moves from waypoint to waypoint while
 * turning its render toward each one. Start fills the waypoints and stats, keeps the starting
 * m_iHeart as the maximum for the health bar, and picks the first target unless a spawner already
 * set one. HitButllet lowers health and calls BeKill at zero, which may spawn soldiers, pays coins
 * and disables the object. Reaching the last waypoint calls DestroyThisEnemy instead, which costs
 * the player health. Awake and OnDisable keep Main_Gameplay's live-enemy count and the audio lists
 * in step, and the next wave loads when the count reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TheEnemy : MonoBehaviour
{
    //Info Type of Enemy
    public int m_iHeart;
    /// <summary>
    /// Denominator for the health-bar fraction in HitButllet; set once in Start.
    /// </summary>
    private int m_iMaxHeart;

    //Manager Road(List) of Enemy
    public List<Transform> m_listRoad;
    /// <summary>
    /// Selects the stat block in Init. Soldier also gets an Animator, a speed and delay jitter, and
    /// waypoint jitter.
    /// </summary>
    public enum ENEMY_TYPE
    {
        AirPlane_1,
        AirPlane_2,
        AirPlane_3,
        AirPlane_4,
        Car_1,
        Car_2,
        Car_3,
        Car_4,
        Soldier,
        Tank_1,
        Tank_2,
        Tank_3,
        Tank_4,
        Tank_5
    }
    public ENEMY_TYPE m_eEnemyType;
    /// <summary>
    /// Selects which of Main_Gameplay's road lists SetRoad copies; Road_Air uses the airplane list.
    /// </summary>
    public enum ROAD
    {
        Road_1,
        Road_2,
        Road_3,
        Road_4,
        Road_Air
    }
    public ROAD m_eRoad;
    /// <summary>
    /// BringSoldier makes BeKill spawn m_iNumBringSoldier soldiers at the point of death.
    /// </summary>
    public enum EXTRA
    {
        Normal,
        BringSoldier
    }
    public EXTRA m_eExtra;

    //Info Type of Enemy
    private float m_fSpeedMovable, m_fSpeedRotation;
    /// <summary>
    /// Index into m_listRoad of the waypoint being approached. It starts at 0 unless BeKill hands
    /// over the parent's index.
    /// </summary>
    private int m_iIndexRoad;
    /// <summary>
    /// Kept as a float but cast to int when subtracted from the player's health, so 5f costs
    /// exactly 5.
    /// </summary>
    public float m_iDam;
    public Transform m_tranBarHeart;
    public Transform m_tranShadow, m_tranRender;
    /// <summary>
    /// 2D offset from the render's position at which the shadow is placed every moving frame.
    /// </summary>
    public Vector2 m_vShadow;
    /// <summary>
    /// Scale handed to the explosion mark: half size for soldiers, full size for tanks and cars,
    /// zero for airplanes.
    /// </summary>
    private Vector3 m_vScaleShadow;
    private int m_iCoin;
    /// <summary>
    /// Seconds to wait before moving. It is counted down by DelayTimeMove at the freeze-factor
    /// rate.
    /// </summary>
    public float m_fDelayMove;
    /// <summary>
    /// Latches true once the delay runs out and never goes back to false in this class.
    /// </summary>
    private bool m_bMove;
    /// <summary>
    /// Only looked up for soldiers, so every use checks it before touching it.
    /// </summary>
    private Animator m_ani;

    /// <summary>
    /// Runs during Instantiate, before Start, so a new enemy is counted at once; OnDisable undoes
    /// the count.
    /// </summary>
    void Awake()
    {
        Main_Gameplay.Instance.m_iTotalEnemyOnWave++;
    }

    /// <summary>
    /// Init only sets speed, turn rate, damage, coin and shadow scale, so reading m_iHeart
    /// afterwards still gets the configured health.
    /// </summary>
    void Start()
    {
        SetRoad();
        Init();
        m_iMaxHeart = m_iHeart;
        m_tranThis = transform;
        // Soldiers vary by ±10% so a group does not move in lockstep; a base speed of 0.7 becomes
        // something between 0.63 and 0.77.
        if (m_eEnemyType == ENEMY_TYPE.Soldier)
        {
            m_ani = m_tranThis.Find("Render_Soldier").GetComponent<Animator>();
            m_fSpeedMovable *= Random.Range(0.9f, 1.1f);
            m_fDelayMove *= Random.Range(0.9f, 1.1f);
        }
        // A soldier spawned by BeKill arrives with a non-zero index and the parent's target, so it
        // keeps them and carries on from the parent's spot.
        if (m_iIndexRoad == 0)
        {
            pNextPoision = m_listRoad[0].position;
        }
    }

    /// <summary>
    /// Does no work unless the game status is Playing. While moving it steps position, turns the
    /// render toward m_quaGoalDirection and drags the shadow along.
    /// </summary>
    void Update()
    {
        if (TheGameStatus.Instance.m_eGamestatus != TheGameStatus.GAME_STATUS.Playing)//stop
        {
            if (m_ani && m_ani.speed != 0)
            {
                m_ani.speed = 0;
            }
            return;
        }
        DelayTimeMove();
        if (m_bMove)
        {
            Movable();
            // The maximum turn is in degrees per second and is not scaled by the freeze factor. At
            // 20 an airplane needs 4.5 s for a 90° turn, while a tank at 80 needs about 1.1 s.
            m_tranRender.rotation = Quaternion.RotateTowards(m_tranRender.rotation, m_quaGoalDirection, Time.deltaTime * m_fSpeedRotation);
            if (m_tranShadow != null) m_tranShadow.position = (Vector2)m_tranRender.position + m_vShadow;
            // The animation plays at the same rate factor that scales movement.
            if (m_ani) m_ani.speed = TheSkillManager.Instance.m_fHeSo_Freeze;
        }
    }
    /// <summary>
    /// Counts down the start delay, then enables movement exactly once.
    /// </summary>
    private void DelayTimeMove()
    {
        if (m_bMove) return;
        if (m_fDelayMove > 0)
        {
            // With a factor of 0.5, a 3 s delay takes 6 s of real time; with a factor of 0, it
            // never ends.
            m_fDelayMove -= Time.deltaTime * TheSkillManager.Instance.m_fHeSo_Freeze;
        }
        else
        {
            if (!m_bMove)
            {
                m_bMove = true;
                // Only an enemy starting at the road's beginning is snapped onto the first
                // waypoint; an inherited index leaves it where it was spawned.
                if (m_iIndexRoad == 0)
                {
                    m_tranThis.position = m_listRoad[0].position;
                }
            }
        }
    }
    /// <summary>
    /// Copies the Transforms of the road picked by m_eRoad from Main_Gameplay, keeping their order.
    /// Any other enum value adds nothing.
    /// </summary>
    private void SetRoad()
    {
        switch (m_eRoad)
        {
            case ROAD.Road_1:
                {
                    for (int i = 0; i < Main_Gameplay.Instance.m_listRoad_1.Count; i++)
                    {
                        m_listRoad.Add(Main_Gameplay.Instance.m_listRoad_1[i]);
                    }
                }
                break;
            case ROAD.Road_2:
                {
                    for (int i = 0; i < Main_Gameplay.Instance.m_listRoad_2.Count; i++)
                    {
                        m_listRoad.Add(Main_Gameplay.Instance.m_listRoad_2[i]);
                    }
                }
                break;
            case ROAD.Road_3:
                {
                    for (int i = 0; i < Main_Gameplay.Instance.m_listRoad_3.Count; i++)
                    {
                        m_listRoad.Add(Main_Gameplay.Instance.m_listRoad_3[i]);
                    }
                }
                break;
            case ROAD.Road_4:
                {
                    for (int i = 0; i < Main_Gameplay.Instance.m_listRoad_4.Count; i++)
                    {
                        m_listRoad.Add(Main_Gameplay.Instance.m_listRoad_4[i]);
                    }
                }
                break;
            case ROAD.Road_Air:
                {
                    for (int i = 0; i < Main_Gameplay.Instance.m_listRoad_AirPlane.Count; i++)
                    {
                        m_listRoad.Add(Main_Gameplay.Instance.m_listRoad_AirPlane[i]);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Fills the per-type movement, damage, reward and shadow values. Each vehicle type also adds
    /// one true to its audio category list and calls that category's play method; OnDisable removes
    /// one entry for the same types.
    /// </summary>
    private void Init()
    {
        switch (m_eEnemyType)
        {
            // Soldiers touch no audio list, which matches OnDisable having no Soldier case.
            case ENEMY_TYPE.Soldier:
                {
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_SOLIDER;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_SOLIDER;
                    m_iDam = TheEnemyConfig.DAM_OF_SOLIDER;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_SOLIDER;
                    m_vScaleShadow = Vector3.one * 0.5f;
                    break;
                }
            case ENEMY_TYPE.Tank_1:
                {
                    TheAudio.Instance_So.m_listControlSoundTank.Add(true);
                    TheAudio.Instance_So.Play_Sound_Tank();
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_TANK_1;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_TANK_1;
                    m_iDam = TheEnemyConfig.DAM_OF_TANK_1;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_TANK_1;
                    m_vScaleShadow = Vector3.one;
                    break;
                }
            case ENEMY_TYPE.Tank_2:
                {
                    TheAudio.Instance_So.m_listControlSoundTank.Add(true);
                    TheAudio.Instance_So.Play_Sound_Tank();
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_TANK_2;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_TANK_2;
                    m_iDam = TheEnemyConfig.DAM_OF_TANK_2;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_TANK_2;
                    m_vScaleShadow = Vector3.one;
                    break;
                }
            case ENEMY_TYPE.Tank_3:
                {
                    TheAudio.Instance_So.m_listControlSoundTank.Add(true);
                    TheAudio.Instance_So.Play_Sound_Tank();
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_TANK_3;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_TANK_3;
                    m_iDam = TheEnemyConfig.DAM_OF_TANK_3;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_TANK_3;
                    m_vScaleShadow = Vector3.one;
                    break;
                }
            case ENEMY_TYPE.Tank_4:
                {
                    TheAudio.Instance_So.m_listControlSoundTank.Add(true);
                    TheAudio.Instance_So.Play_Sound_Tank();
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_TANK_4;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_TANK_4;
                    m_iDam = TheEnemyConfig.DAM_OF_TANK_4;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_TANK_4;
                    m_vScaleShadow = Vector3.one;
                    break;
                }
            case ENEMY_TYPE.Tank_5:
                {
                    TheAudio.Instance_So.m_listControlSoundTank.Add(true);
                    TheAudio.Instance_So.Play_Sound_Tank();
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_TANK_5;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_TANK_5;
                    m_iDam = TheEnemyConfig.DAM_OF_TANK_5;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_TANK_5;
                    m_vScaleShadow = Vector3.one;
                    break;
                }
            case ENEMY_TYPE.AirPlane_1:
                {
                    TheAudio.Instance_So.m_listControlAirplane.Add(true);
                    TheAudio.Instance_So.Play_Sound_Airplane();
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_AIRPLANE_1;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_AIRPLANE_1;
                    m_iDam = TheEnemyConfig.DAM_OF_AIRPLANE_1;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_AIRPLANE_1;
                    // Airplanes get a zero shadow scale.
                    m_vScaleShadow = Vector3.zero;
                    break;
                }
            case ENEMY_TYPE.AirPlane_2:
                {
                    TheAudio.Instance_So.m_listControlAirplane.Add(true);
                    TheAudio.Instance_So.Play_Sound_Airplane();
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_AIRPLANE_2;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_AIRPLANE_2;
                    m_iDam = TheEnemyConfig.DAM_OF_AIRPLANE_2;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_AIRPLANE_2;
                    m_vScaleShadow = Vector3.zero;
                    break;
                }
            case ENEMY_TYPE.AirPlane_3:
                {
                    TheAudio.Instance_So.m_listControlAirplane.Add(true);
                    TheAudio.Instance_So.Play_Sound_Airplane();
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_AIRPLANE_3;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_AIRPLANE_3;
                    m_iDam = TheEnemyConfig.DAM_OF_AIRPLANE_3;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_AIRPLANE_3;
                    m_vScaleShadow = Vector3.zero;
                    break;
                }
            case ENEMY_TYPE.AirPlane_4:
                {
                    TheAudio.Instance_So.m_listControlAirplane.Add(true);
                    TheAudio.Instance_So.Play_Sound_Airplane();
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_AIRPLANE_4;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_AIRPLANE_4;
                    m_iDam = TheEnemyConfig.DAM_OF_AIRPLANE_4;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_AIRPLANE_4;
                    m_vScaleShadow = Vector3.zero;
                    break;
                }
            case ENEMY_TYPE.Car_1:
                {
                    TheAudio.Instance_So.m_listControlSoundCar.Add(true);
                    TheAudio.Instance_So.Play_Sound_Car();
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_CAR_1;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_CAR_1;
                    m_iDam = TheEnemyConfig.DAM_OF_CAR_1;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_CAR_1;
                    m_vScaleShadow = Vector3.one;
                    break;
                }
            case ENEMY_TYPE.Car_2:
                {
                    TheAudio.Instance_So.m_listControlSoundCar.Add(true);
                    TheAudio.Instance_So.Play_Sound_Car();
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_CAR_2;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_CAR_2;
                    m_iDam = TheEnemyConfig.DAM_OF_CAR_2;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_CAR_2;
                    m_vScaleShadow = Vector3.one;
                    break;
                }
            case ENEMY_TYPE.Car_3:
                {
                    TheAudio.Instance_So.m_listControlSoundCar.Add(true);
                    TheAudio.Instance_So.Play_Sound_Car();
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_CAR_3;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_CAR_3;
                    m_iDam = TheEnemyConfig.DAM_OF_CAR_3;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_CAR_3;
                    m_vScaleShadow = Vector3.one;
                    break;
                }
            case ENEMY_TYPE.Car_4:
                {
                    TheAudio.Instance_So.m_listControlSoundCar.Add(true);
                    TheAudio.Instance_So.Play_Sound_Car();
                    m_fSpeedMovable = TheEnemyConfig.SPEED_MOVABLE_OF_CAR_4;
                    m_fSpeedRotation = TheEnemyConfig.SPEED_ROTATION_OF_CAR_4;
                    m_iDam = TheEnemyConfig.DAM_OF_CAR_4;
                    m_iCoin = TheEnemyConfig.PRICE_ENEMY_OF_CAR_4;
                    m_vScaleShadow = Vector3.one;
                    break;
                }
        }
    }

    /// <summary>
    /// Steps toward pNextPoision. On arrival it targets the next waypoint or, at the last one, ends
    /// the run through DestroyThisEnemy.
    /// </summary>
    private void Movable()
    {
        // The step is speed × frame time × freeze factor: 0.5 × 0.02 × 1 moves 0.01 units.
        // MoveTowards never overshoots, and assigning a Vector2 sets z to 0.
        m_tranThis.position = Vector2.MoveTowards(m_tranThis.position, pNextPoision, Time.deltaTime * m_fSpeedMovable * TheSkillManager.Instance.m_fHeSo_Freeze);
        // Unity's Vector2 equality is approximate, and MoveTowards lands exactly on the target, so
        // this triggers on the arrival frame.
        if ((Vector2)m_tranThis.position == pNextPoision)
        {
            if (m_iIndexRoad < m_listRoad.Count - 1)
            {
                m_iIndexRoad++;
                if (m_eEnemyType == ENEMY_TYPE.Soldier)
                {
                    // Each waypoint after the first is offset by up to ±0.1 on both axes so
                    // soldiers spread out.
                    pNextPoision = new Vector2(m_listRoad[m_iIndexRoad].position.x + Random.Range(-.1f, 0.1f), m_listRoad[m_iIndexRoad].position.y + Random.Range(-.1f, 0.1f));
                }
                else pNextPoision = m_listRoad[m_iIndexRoad].position;
                Rotation(pNextPoision);
            }
            else
            {
                // Reached when the index is already the last one, so a one-point road ends on
                // first arrival.
                DestroyThisEnemy();
            }
        }
    }
    /// <summary>
    /// Target rotation for the render, updated by Rotation; it stays identity until the first
    /// waypoint change.
    /// </summary>
    private Quaternion m_quaGoalDirection = Quaternion.identity;
    private Transform m_tranThis;
    /// <summary>
    /// Public so BeKill can give a spawned soldier the parent's current target.
    /// </summary>
    public Vector2 pNextPoision;
    private Vector2 p_vMoveDirection;
    private float p_fAngle;

    /// <summary>
    /// Converts the direction to a z-axis angle for m_quaGoalDirection. If the point equals the
    /// current position, the old goal is kept.
    /// </summary>
    private void Rotation(Vector2 pTran)
    {
        p_vMoveDirection = (Vector2)m_tranThis.position - pTran;
        if (p_vMoveDirection != Vector2.zero)
        {
            // The vector runs from the target back to the enemy. A target directly above gives
            // (0,-1), an angle of −90° plus 90, so 0°; a target to the right gives 180 + 90 =
            // 270°.
            p_fAngle = Mathf.Atan2(p_vMoveDirection.y, p_vMoveDirection.x) * Mathf.Rad2Deg + 90;
            m_quaGoalDirection = Quaternion.AngleAxis(p_fAngle, Vector3.forward);
        }
    }

    /// <summary>
    /// Called when the last waypoint is reached; the enemy is disabled either way.
    /// </summary>
    private void DestroyThisEnemy()
    {
        // Objects tagged isEnemy_Airplane leave without costing health or counting as a miss.
        if (gameObject.tag != "isEnemy_Airplane")
        {
            Main_Gameplay.Instance.m_iCurrentHeart -= (int)m_iDam;
            ObjectPolling.Instance.ShowTextBlood((int)m_iDam);
            // Clamps at 0 and switches the game to Losing. With 3 health left and a tank dealing
            // 5, health shows 0, not −2.
            if (Main_Gameplay.Instance.m_iCurrentHeart <= 0)
            {
                Main_Gameplay.Instance.m_iCurrentHeart = 0;
                TheGameStatus.Instance.m_eGamestatus = TheGameStatus.GAME_STATUS.Losing;
                TheGameStatus.Instance.SetGameStatus();
            }
            TheAudio.Instance_So.HomeLostBlood(0.8f);
            Main_Gameplay.Instance.m_txtCurrentHeart.text = Main_Gameplay.Instance.m_iCurrentHeart.ToString();
            Main_Gameplay.Instance.m_iMiss++;
        }
        // Disabling triggers OnDisable, which lowers the wave count.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Number of soldiers spawned on death when m_eExtra is BringSoldier.
    /// </summary>
    public int m_iNumBringSoldier = 4;
    /// <summary>
    /// Only x changes; y stays 1 so the bar shrinks horizontally.
    /// </summary>
    private Vector2 m_vScaleBar = Vector2.one;
    /// <summary>
    /// Runs when health reaches zero. It spawns soldiers before disabling, so the wave count rises
    /// before it falls: with 1 enemy left and 4 soldiers, the count goes 1 → 5 → 4, and LoadWave is
    /// not triggered.
    /// </summary>
    private void BeKill()
    {
        //Type of Enemy
        if (m_eExtra == EXTRA.BringSoldier)
        {
            for (int i = 0; i < m_iNumBringSoldier; i++)
            {
                // Each clone runs Awake here. Its Start runs later, after the fields below are
                // set, so SetRoad uses the parent's road.
                GameObject goSoldier = Instantiate(Main_Gameplay.Instance.m_objSoldier, transform.position, Quaternion.identity);
                TheEnemy theSoldier = goSoldier.GetComponent<TheEnemy>();
                theSoldier.m_iIndexRoad = m_iIndexRoad;
                theSoldier.pNextPoision = pNextPoision;
                theSoldier.m_eRoad = m_eRoad;
                // Staggers the release of the soldiers by 0.5 s each. Start then jitters the delay
                // by ±10%, so the fourth waits 1.35–1.65 s.
                theSoldier.m_fDelayMove = i * 0.5f;
                goSoldier.transform.eulerAngles = m_tranThis.eulerAngles;
            }
        }
        // The reward is the type's coin value times the skill multiplier; a Car_3 worth 6 with a
        // multiplier of 2 gives 12.
        Main_Gameplay.Instance.AddCoinAndShowOutText(m_iCoin * TheSkillManager.Instance.m_iHesoCoin);
        Explosion();
        Main_Gameplay.Instance.m_iKilled++;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the death sound by type (soldier or other) and the visual effect by tag.
    /// </summary>
    public void Explosion()
    {
        if (m_eEnemyType == ENEMY_TYPE.Soldier)
        {
            TheAudio.Instance_So.EnemySoldierdie(1f);//Hieu Ung Am Thanh
        }
        else
        {
            TheAudio.Instance_So.Sound_Explosion(1f);
        }
        // Non-airplanes leave a mark scaled by m_vScaleShadow.
        if (gameObject.tag == "isEnemy_Airplane") ObjectPolling.Instance.ShowExplosionAirplane(m_tranThis.position);
        else ObjectPolling.Instance.ShowShadowExplosion(m_tranThis.position, m_vScaleShadow);//Hieu Ung Ve Vet
    }

    /// <summary>
    /// Subtracts damage and either kills the enemy or rescales the first child of the health bar.
    /// </summary>
    public void HitButllet(int pDam)
    {
        m_iHeart -= pDam;
        if (m_iHeart <= 0)
        {
            BeKill();
            return;
        }
        // The 1f forces float division: 30 of 100 health gives 0.3, where integer division would
        // give 0.
        m_vScaleBar.x = 1f * m_iHeart / m_iMaxHeart;
        m_tranBarHeart.GetChild(0).localScale = m_vScaleBar;
    }

    /// <summary>
    /// Set on quit so OnDisable skips scene-wide bookkeeping during shutdown.
    /// </summary>
    private bool m_oApplicationQuitting = false;
    /// <summary>
    /// Fires on every disable, including death, reaching the end and shutdown. It lowers the live
    /// count, loads the next wave at zero, and removes one audio entry for the enemy's vehicle
    /// category.
    /// </summary>
    private void OnDisable()
    {
        if (!m_oApplicationQuitting && Main_Gameplay.Instance)
        {
            Main_Gameplay.Instance.m_iTotalEnemyOnWave--;
            // Equality with zero means only the disable that brings the count exactly to zero
            // loads the wave.
            if (Main_Gameplay.Instance.m_iTotalEnemyOnWave == 0)
            {
                Main_Gameplay.Instance.LoadWave();
            }

            // Each vehicle type removes one true from the list it added to in Init, then calls the
            // same play method again so it sees the shorter list.
            switch (m_eEnemyType)
            {
                case ENEMY_TYPE.Tank_1:
                    {
                        TheAudio.Instance_So.m_listControlSoundTank.Remove(true);
                        TheAudio.Instance_So.Play_Sound_Tank();
                    }
                    break;
                case ENEMY_TYPE.Tank_2:
                    {
                        TheAudio.Instance_So.m_listControlSoundTank.Remove(true);
                        TheAudio.Instance_So.Play_Sound_Tank();
                    }
                    break;
                case ENEMY_TYPE.Tank_3:
                    {
                        TheAudio.Instance_So.m_listControlSoundTank.Remove(true);
                        TheAudio.Instance_So.Play_Sound_Tank();
                    }
                    break;
                case ENEMY_TYPE.Tank_4:
                    {
                        TheAudio.Instance_So.m_listControlSoundTank.Remove(true);
                        TheAudio.Instance_So.Play_Sound_Tank();
                    }
                    break;
                case ENEMY_TYPE.Tank_5:
                    {
                        TheAudio.Instance_So.m_listControlSoundTank.Remove(true);
                        TheAudio.Instance_So.Play_Sound_Tank();
                    }
                    break;
                case ENEMY_TYPE.AirPlane_1:
                    {
                        TheAudio.Instance_So.m_listControlAirplane.Remove(true);
                        TheAudio.Instance_So.Play_Sound_Airplane();
                    }
                    break;
                case ENEMY_TYPE.AirPlane_2:
                    {
                        TheAudio.Instance_So.m_listControlAirplane.Remove(true);
                        TheAudio.Instance_So.Play_Sound_Airplane();
                    }
                    break;
                case ENEMY_TYPE.AirPlane_3:
                    {
                        TheAudio.Instance_So.m_listControlAirplane.Remove(true);
                        TheAudio.Instance_So.Play_Sound_Airplane();
                    }
                    break;
                case ENEMY_TYPE.AirPlane_4:
                    {
                        TheAudio.Instance_So.m_listControlAirplane.Remove(true);
                        TheAudio.Instance_So.Play_Sound_Airplane();
                    }
                    break;
                case ENEMY_TYPE.Car_1:
                    {
                        TheAudio.Instance_So.m_listControlSoundCar.Remove(true);
                        TheAudio.Instance_So.Play_Sound_Car();
                    }
                    break;
                case ENEMY_TYPE.Car_2:
                    {
                        TheAudio.Instance_So.m_listControlSoundCar.Remove(true);
                        TheAudio.Instance_So.Play_Sound_Car();
                    }
                    break;
                case ENEMY_TYPE.Car_3:
                    {
                        TheAudio.Instance_So.m_listControlSoundCar.Remove(true);
                        TheAudio.Instance_So.Play_Sound_Car();
                    }
                    break;
                case ENEMY_TYPE.Car_4:
                    {
                        TheAudio.Instance_So.m_listControlSoundCar.Remove(true);
                        TheAudio.Instance_So.Play_Sound_Car();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Unity sends this before objects are disabled on quit, so the flag is set in time for
    /// OnDisable.
    /// </summary>
    private void OnApplicationQuit()
    {
        m_oApplicationQuitting = true;
    }

    //Info buff/debuff
    public ThePlayer pthePlayerShotMe;
}
