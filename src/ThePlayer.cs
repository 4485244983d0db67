/*
 * Drives a placed defensive unit. While the game is in the Playing state, each frame it picks the
 * first live enemy from the set its trigger collider has gathered, turns its turret toward that
 * enemy, and fires on a cooldown. Start runs Init, which sets the cooldown, range circle and
 * resale price by unit type. It then runs SetLevelForPlayer, which sets the level badge and
 * per-hit damage by type and level. Shot consumes the ready flag that ResetTimeShot raises, and
 * SetShotBullet either launches the rocket object or applies damage directly to the target's
 * TheEnemy. The trigger handlers and FindQuaternion keep the enemy list and the current target in
 * step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ThePlayer : MonoBehaviour
{
    public string m_strNamePlayer;

    public enum PLAYER_TYPE { Soldier_1, Soldier_2, Soldier_3, Canon, CanonAirplane, Rocket }
    public ThePlayer.PLAYER_TYPE m_ePlayerType;

    public enum LEVEL { Level_1, Level_2, Level_3, Level_4, Level_5, Level_6, Level_7 }
    public ThePlayer.LEVEL m_eLevel;

    /// <summary>
    /// Candidates are added by OnTriggerEnter2D. Add does not check for duplicates, and Remove
    /// drops only the first match, so an object that enters twice is listed twice.
    /// </summary>
    public List<GameObject> m_arrObjEnemy;

    /// <summary>
    /// Goal rotation computed by FindQuaternion; Rotation eases m_tranPlayer toward it.
    /// </summary>
    Quaternion m_quaGoalDirection;

    public GameObject m_objExplosion;
    public Sprite[] m_spLevel;

    public GameObject m_objBeamBullet;
    /// <summary>
    /// Damage passed to TheEnemy.HitButllet on each non-rocket shot; it is set only by
    /// SetLevelForPlayer.
    /// </summary>
    public int m_iDamBullet;

    /// <summary>
    /// Ready-to-fire flag: ResetTimeShot sets it when the countdown ends, and Shot clears it after
    /// firing.
    /// </summary>
    bool m_bShot;
    /// <summary>
    /// Gap between shots after the first, chosen by Init from the unit type.
    /// </summary>
    float m_fTimeDelayShot;
    /// <summary>
    /// Every PLAYER_TYPE case in Init replaces this initial value with half that type's configured
    /// price.
    /// </summary>
    public int m_iPriceToSellMe = 10;

    /// <summary>
    /// Running countdown. Because it starts at 0.5, the first shot is ready half a second after
    /// placement whatever the type's delay; after that it is reloaded from m_fTimeDelayShot.
    /// </summary>
    float m_fTimeResetShot = 0.5f;

    public GameObject m_objRocket;

    public Transform m_tranPlayer;
    public Transform m_tranLaser;
    Transform m_tranThis;
    public SpriteRenderer m_sLevel;
    private Vector2 pLaserScale;
    /// <summary>
    /// Current target; null while nothing usable is in range.
    /// </summary>
    public GameObject pEnemy;

    private void Start()
    {
        // Cached transform. Init and the smoke placement below read it, so it must be set first.
        m_tranThis = transform;
        // Same instance as this; it is handed to the rocket as its shooter.
        m_thePlayer = GetComponent<ThePlayer>();
        // Cooldown, range and price are set first, then the badge and damage from m_eLevel.
        Init();
        SetLevelForPlayer();

        // The pooled object is shared. It is moved here only when it is not already active, so a
        // unit placed while it is showing leaves it where it is.
        if (ObjectPolling.Instance.m_preSmockingBuilding.activeInHierarchy == false)
        {
            ObjectPolling.Instance.m_preSmockingBuilding.SetActive(true);
            ObjectPolling.Instance.m_preSmockingBuilding.transform.position = m_tranThis.position;
        }

        TheAudio.Instance_So.Sound_UsingPlayer(1f);
    }

    private void Update()
    {
        // Outside the Playing state nothing ticks, including the cooldown countdown.
        if (TheGameStatus.Instance.m_eGamestatus == TheGameStatus.GAME_STATUS.Playing)
        {
            // Target selection runs before Shot in the same frame, so a ready unit fires on the
            // very frame it acquires a new target.
            FindQuaternion();
            Rotation();
            Shot();
            // The countdown runs only while m_bShot is false. With no target the flag stays true
            // and simply waits.
            ResetTimeShot(m_fTimeDelayShot);

            // Soldier_1 stretches its laser along local x to reach the target. At distance 5 the x
            // scale becomes 0.6 × 5 = 3, and y stays 1.
            if (m_ePlayerType == PLAYER_TYPE.Soldier_1 && m_tranLaser.gameObject.activeInHierarchy && pEnemy)
            {
                pLaserScale = new Vector2(0.6f * Vector2.Distance(m_tranLaser.position, pEnemy.transform.position), 1);
                m_tranLaser.localScale = pLaserScale;
            }
        }
    }

    private void Init()
    {
        // Random starting facing; the integer Range excludes 360, so it is 0 to 359 degrees.
        m_tranPlayer.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));

        switch (m_ePlayerType)
        {
            case PLAYER_TYPE.Soldier_1:

                // Every case follows the same pattern. It sets the cooldown, shows the range
                // circle through the pool at this position, and scales the child Circle to the
                // range. The resale price is half the build price by integer division, so 25
                // becomes 12.
                m_fTimeDelayShot = TheGameConfig.TIME_DELAY_SHOT_SOLDIER_1;
                ObjectPolling.Instance.ShowCircleDistance(m_tranThis.position, TheGameConfig.DISTANCE_PLAYER_OF_SOLIDER_1);
                // Requires a direct child named Circle; Find returns null otherwise, and this line
                // throws.
                m_tranThis.Find("Circle").localScale = Vector2.one * TheGameConfig.DISTANCE_PLAYER_OF_SOLIDER_1;
                m_iPriceToSellMe = TheGameConfig.PRICE_PLAYER_OF_SOLIDER_1 / 2;
                break;

            case PLAYER_TYPE.Soldier_2:

                m_fTimeDelayShot = TheGameConfig.TIME_DELAY_SHOT_SOLDIER_2;
                ObjectPolling.Instance.ShowCircleDistance(m_tranThis.position, TheGameConfig.DISTANCE_PLAYER_OF_SOLIDER_2);
                m_tranThis.Find("Circle").localScale = Vector2.one * TheGameConfig.DISTANCE_PLAYER_OF_SOLIDER_2;
                m_iPriceToSellMe = TheGameConfig.PRICE_PLAYER_OF_SOLIDER_2 / 2;
                break;

            case PLAYER_TYPE.Soldier_3:

                m_fTimeDelayShot = TheGameConfig.TIME_DELAY_SHOT_SOLDIER_3;
                ObjectPolling.Instance.ShowCircleDistance(m_tranThis.position, TheGameConfig.DISTANCE_PLAYER_OF_SOLIDER_3);
                m_tranThis.Find("Circle").localScale = Vector2.one * TheGameConfig.DISTANCE_PLAYER_OF_SOLIDER_3;
                m_iPriceToSellMe = TheGameConfig.PRICE_PLAYER_OF_SOLIDER_3 / 2;
                break;

            case PLAYER_TYPE.Canon:

                m_fTimeDelayShot = TheGameConfig.TIME_DELAY_SHOT_CANON;
                ObjectPolling.Instance.ShowCircleDistance(m_tranThis.position, TheGameConfig.DISTANCE_PLAYER_OF_CANON);
                m_tranThis.Find("Circle").localScale = Vector2.one * TheGameConfig.DISTANCE_PLAYER_OF_CANON;
                m_iPriceToSellMe = TheGameConfig.PRICE_PLAYER_OF_CANON / 2;
                break;

            case PLAYER_TYPE.CanonAirplane:

                m_fTimeDelayShot = TheGameConfig.TIME_DELAY_SHOT_CANONAIRPLANE;
                ObjectPolling.Instance.ShowCircleDistance(m_tranThis.position, TheGameConfig.DISTANCE_PLAYER_OF_CANONARIPLANE);
                m_tranThis.Find("Circle").localScale = Vector2.one * TheGameConfig.DISTANCE_PLAYER_OF_CANONARIPLANE;
                m_iPriceToSellMe = TheGameConfig.PRICE_PLAYER_OF_CANONARIPLANE / 2;
                break;

            case PLAYER_TYPE.Rocket:

                m_fTimeDelayShot = TheGameConfig.TIME_DELAY_SHOT_CANONAIRPLANE;
                ObjectPolling.Instance.ShowCircleDistance(m_tranThis.position, TheGameConfig.DISTANCE_PLAYER_OF_ROCKET);
                m_tranThis.Find("Circle").localScale = Vector2.one * TheGameConfig.DISTANCE_PLAYER_OF_ROCKET;
                m_iPriceToSellMe = TheGameConfig.PRICE_PLAYER_OF_ROCKET / 2;
                break;
        }
    }

    private void Rotation()
    {
        if (m_tranPlayer.rotation != m_quaGoalDirection)
        {
            // Turns at most 6 degrees per frame, not scaled by time. A 180-degree turn therefore
            // takes 30 frames, and its length in seconds depends on frame rate.
            m_tranPlayer.rotation = Quaternion.RotateTowards(m_tranPlayer.rotation, m_quaGoalDirection, 6f);
        }
    }

    private void FindQuaternion()
    {
        // Retargets only when there is no target. The first non-null entry in list order wins, not
        // the nearest one.
        if (pEnemy == null)
        {
            for (int i = 0; i < m_arrObjEnemy.Count; i++)
            {
                // Destroyed objects compare equal to null in Unity, so they are skipped here but
                // stay in the list.
                if (m_arrObjEnemy[i] != null)
                {
                    pEnemy = m_arrObjEnemy[i];
                    break;
                }
            }
        }

        if (pEnemy == null)
            return;

        // A deactivated target is removed from the list and cleared; the next frame picks another
        // one.
        if (!pEnemy.activeInHierarchy)
        {
            m_arrObjEnemy.Remove(pEnemy);
            pEnemy = null;
        }
        else
        {
            // This is the vector from the enemy to the unit. Subtracting 270 from its Atan2 angle
            // makes the transform's local up axis point at the enemy. Example: an enemy straight
            // below gives direction (0, d); Atan2 returns 90, minus 270 is -180, so up is turned
            // to face down.
            moveDirection = m_tranPlayer.position - pEnemy.transform.position;

            // An enemy at exactly the unit's position keeps the previous goal rotation.
            if (moveDirection != Vector3.zero)
            {
                angle = Mathf.Atan2(moveDirection.y, moveDirection.x) * Mathf.Rad2Deg - 270f;
                m_quaGoalDirection = Quaternion.AngleAxis(angle, Vector3.forward);
            }
        }
    }

    private void Shot()
    {
        // Firing needs both the ready flag and a target. Clearing m_bShot afterwards restarts the
        // ResetTimeShot countdown.
        if (m_bShot && pEnemy != null)
        {
            SetShotBullet();
            m_bShot = false;
        }
    }

    ThePlayer m_thePlayer;
    TheEnemy m_theEnemy;
    /// <summary>
    /// Rocket units launch their rocket object and leave the damage to it. All other types pick a
    /// sound and pooled effect by type, show the beam object, and apply damage at once.
    /// </summary>
    private void SetShotBullet()
    {
        if (m_ePlayerType == PLAYER_TYPE.Rocket)
        {
            TheAudio.Instance_So.ShotRocket(0.5f);
            // The same rocket object is reused, so firing while it is still active moves it back
            // here and retargets it.
            m_objRocket.SetActive(true);
            m_objRocket.transform.position = m_tranThis.position;
            m_theRocket = m_objRocket.GetComponent<TheRocket>();

            m_theRocket.m_tranTarget = pEnemy.transform;
            m_theRocket.m_PlayerShotMe = m_thePlayer;
            // Returning skips the beam and the direct damage below.
            return;
        }

        // Soldier_1 falls to default here: it gets no sound or pooled fire effect, but it still
        // shows the beam and deals damage below.
        switch (m_ePlayerType)
        {
            case PLAYER_TYPE.Canon:
                TheAudio.Instance_So.ShotCanon(0.8f);
                // The int cast selects the pooled fire effect by E_EnemyId value, and the effect
                // is drawn at the target's position.
                ObjectPolling.Instance.ShowFireBullet((int)E_EnemyId.Canon, pEnemy.transform.position);
                break;
            case PLAYER_TYPE.CanonAirplane:
                TheAudio.Instance_So.ShotAirPlane(0.8f);
                ObjectPolling.Instance.ShowFireBullet((int)E_EnemyId.Airplane, pEnemy.transform.position);
                break;
            case PLAYER_TYPE.Soldier_2:
                TheAudio.Instance_So.SoldierShot(0.3f);
                ObjectPolling.Instance.ShowFireBullet((int)E_EnemyId.Soldier, pEnemy.transform.position);
                break;
            case PLAYER_TYPE.Soldier_3:
                TheAudio.Instance_So.SoldierShotMachine(0.4f);
                ObjectPolling.Instance.ShowFireBullet((int)E_EnemyId.Soldier, pEnemy.transform.position);
                break;
            default:
                break;
        }
        m_objBeamBullet.SetActive(true);

        // The target must carry TheEnemy; GetComponent returns null otherwise, and the next line
        // throws. The shooter is recorded before the hit is applied.
        m_theEnemy = pEnemy.GetComponent<TheEnemy>();
        m_theEnemy.pthePlayerShotMe = this;
        m_theEnemy.HitButllet(m_iDamBullet);
    }

    /// <summary>
    /// Public, so it can run again after m_eLevel changes. Each level case sets the badge to
    /// m_spLevel at that level's index and the damage for this type, so m_spLevel needs seven
    /// entries for Level_7. Level_1 skips the level-up effect while levels 2 to 7 show it,
    /// including the first call from Start when a unit begins above Level_1.
    /// </summary>
    public void SetLevelForPlayer()
    {
        switch (m_eLevel)
        {
            case LEVEL.Level_1:

                m_sLevel.sprite = m_spLevel[0];
                switch (m_ePlayerType)
                {
                    case PLAYER_TYPE.Soldier_1:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_LEVEL_1;
                        break;
                    case PLAYER_TYPE.Soldier_2:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_PE_LEVEL_1;
                        break;
                    case PLAYER_TYPE.Soldier_3:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_QU_LEVEL_1;
                        break;
                    case PLAYER_TYPE.Canon:
                        m_iDamBullet = TheGameConfig.DAM_CANON_LEVEL_1;
                        break;
                    case PLAYER_TYPE.CanonAirplane:
                        m_iDamBullet = TheGameConfig.DAM_CANON_AIRPLANE_LEVEL_1;
                        break;
                    case PLAYER_TYPE.Rocket:
                        m_iDamBullet = TheGameConfig.DAM_ROCKET_LEVEL_1;
                        break;
                    default:
                        break;
                }

                break;
            case LEVEL.Level_2:

                ObjectPolling.Instance.ShowEffLevelUp(m_tranThis.position);
                m_sLevel.sprite = m_spLevel[1];
                switch (m_ePlayerType)
                {
                    case PLAYER_TYPE.Soldier_1:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_LEVEL_2;
                        break;
                    case PLAYER_TYPE.Soldier_2:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_PE_LEVEL_2;
                        break;
                    case PLAYER_TYPE.Soldier_3:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_QU_LEVEL_2;
                        break;
                    case PLAYER_TYPE.Canon:
                        m_iDamBullet = TheGameConfig.DAM_CANON_LEVEL_2;
                        break;
                    case PLAYER_TYPE.CanonAirplane:
                        m_iDamBullet = TheGameConfig.DAM_CANON_AIRPLANE_LEVEL_2;
                        break;
                    case PLAYER_TYPE.Rocket:
                        m_iDamBullet = TheGameConfig.DAM_ROCKET_LEVEL_2;
                        break;
                    default:
                        break;
                }
                break;
            case LEVEL.Level_3:

                ObjectPolling.Instance.ShowEffLevelUp(m_tranThis.position);
                m_sLevel.sprite = m_spLevel[2];
                switch (m_ePlayerType)
                {
                    case PLAYER_TYPE.Soldier_1:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_LEVEL_3;
                        break;
                    case PLAYER_TYPE.Soldier_2:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_PE_LEVEL_3;
                        break;
                    case PLAYER_TYPE.Soldier_3:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_QU_LEVEL_3;
                        break;
                    case PLAYER_TYPE.Canon:
                        m_iDamBullet = TheGameConfig.DAM_CANON_LEVEL_3;
                        break;
                    case PLAYER_TYPE.CanonAirplane:
                        m_iDamBullet = TheGameConfig.DAM_CANON_AIRPLANE_LEVEL_3;
                        break;
                    case PLAYER_TYPE.Rocket:
                        m_iDamBullet = TheGameConfig.DAM_ROCKET_LEVEL_3;
                        break;
                    default:
                        break;
                }
                break;
            case LEVEL.Level_4:

                ObjectPolling.Instance.ShowEffLevelUp(m_tranThis.position);
                m_sLevel.sprite = m_spLevel[3];
                switch (m_ePlayerType)
                {
                    case PLAYER_TYPE.Soldier_1:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_LEVEL_4;
                        break;
                    case PLAYER_TYPE.Soldier_2:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_PE_LEVEL_4;
                        break;
                    case PLAYER_TYPE.Soldier_3:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_QU_LEVEL_4;
                        break;
                    case PLAYER_TYPE.Canon:
                        m_iDamBullet = TheGameConfig.DAM_CANON_LEVEL_4;
                        break;
                    case PLAYER_TYPE.CanonAirplane:
                        m_iDamBullet = TheGameConfig.DAM_CANON_AIRPLANE_LEVEL_4;
                        break;
                    case PLAYER_TYPE.Rocket:
                        m_iDamBullet = TheGameConfig.DAM_ROCKET_LEVEL_4;
                        break;
                    default:
                        break;
                }
                break;
            case LEVEL.Level_5:
                ObjectPolling.Instance.ShowEffLevelUp(m_tranThis.position);
                m_sLevel.sprite = m_spLevel[4];
                switch (m_ePlayerType)
                {
                    case PLAYER_TYPE.Soldier_1:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_LEVEL_5;
                        break;
                    case PLAYER_TYPE.Soldier_2:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_PE_LEVEL_5;
                        break;
                    case PLAYER_TYPE.Soldier_3:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_QU_LEVEL_5;
                        break;
                    case PLAYER_TYPE.Canon:
                        m_iDamBullet = TheGameConfig.DAM_CANON_LEVEL_5;
                        break;
                    case PLAYER_TYPE.CanonAirplane:
                        m_iDamBullet = TheGameConfig.DAM_CANON_AIRPLANE_LEVEL_5;
                        break;
                    case PLAYER_TYPE.Rocket:
                        m_iDamBullet = TheGameConfig.DAM_ROCKET_LEVEL_5;
                        break;
                    default:
                        break;
                }
                break;

            case LEVEL.Level_6:
                ObjectPolling.Instance.ShowEffLevelUp(m_tranThis.position);
                m_sLevel.sprite = m_spLevel[5];
                switch (m_ePlayerType)
                {
                    case PLAYER_TYPE.Soldier_1:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_LEVEL_6;
                        break;
                    case PLAYER_TYPE.Soldier_2:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_PE_LEVEL_6;
                        break;
                    case PLAYER_TYPE.Soldier_3:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_QU_LEVEL_6;
                        break;
                    case PLAYER_TYPE.Canon:
                        m_iDamBullet = TheGameConfig.DAM_CANON_LEVEL_6;
                        break;
                    case PLAYER_TYPE.CanonAirplane:
                        m_iDamBullet = TheGameConfig.DAM_CANON_AIRPLANE_LEVEL_6;
                        break;
                    case PLAYER_TYPE.Rocket:
                        m_iDamBullet = TheGameConfig.DAM_ROCKET_LEVEL_6;
                        break;
                    default:
                        break;
                }
                break;

            case LEVEL.Level_7:
                ObjectPolling.Instance.ShowEffLevelUp(m_tranThis.position);
                m_sLevel.sprite = m_spLevel[6];
                switch (m_ePlayerType)
                {
                    case PLAYER_TYPE.Soldier_1:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_LEVEL_7;
                        break;
                    case PLAYER_TYPE.Soldier_2:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_PE_LEVEL_7;
                        break;
                    case PLAYER_TYPE.Soldier_3:
                        m_iDamBullet = TheGameConfig.DAM_SOLDIER_QU_LEVEL_7;
                        break;
                    case PLAYER_TYPE.Canon:
                        m_iDamBullet = TheGameConfig.DAM_CANON_LEVEL_7;
                        break;
                    case PLAYER_TYPE.CanonAirplane:
                        m_iDamBullet = TheGameConfig.DAM_CANON_AIRPLANE_LEVEL_7;
                        break;
                    case PLAYER_TYPE.Rocket:
                        m_iDamBullet = TheGameConfig.DAM_ROCKET_LEVEL_7;
                        break;
                    default:
                        break;
                }
                break;
        }
    }

    private void ResetTimeShot(float pTime)
    {
        // On reaching zero the timer reloads to pTime at once, but counting resumes only after
        // Shot clears the flag. Any time spent waiting for a target therefore adds to the gap
        // between shots.
        if (m_bShot == false)
        {
            m_fTimeResetShot -= Time.deltaTime;
            if (m_fTimeResetShot <= 0)
            {
                m_bShot = true;
                m_fTimeResetShot = pTime;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only these two tags are collected; other colliders that enter the range are ignored.
        if (other.tag == "isEnemy" || other.tag == "isEnemy_Airplane")
        {
            m_arrObjEnemy.Add(other.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Any exiting collider is removed whatever its tag; Remove does nothing if it was never
        // added.
        if (pEnemy == other.gameObject)
            pEnemy = null;
        m_arrObjEnemy.Remove(other.gameObject);
    }

    /// <summary>
    /// Scratch values that FindQuaternion reuses each frame.
    /// </summary>
    private Vector3 moveDirection;
    private float angle;
    /// <summary>
    /// Fetched from m_objRocket again on every rocket shot.
    /// </summary>
    private TheRocket m_theRocket;
}
