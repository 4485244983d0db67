/*
 * One class serves two persistent audio objects, told apart by tag. The "isMusic" one becomes
 * Instance_Mu and plays soundtracks. The "isSound" one becomes Instance_So and plays one-shot
 * effects plus three vehicle sources on its children. Both survive scene loads and take their
 * first mute state from the saved on/off flags in TheCoinAndGem. Every effect method goes through
 * PlayOneShot on the object's own AudioSource, and the vehicle sounds follow the sizes of the
 * three control lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class TheAudio : MonoBehaviour
{

    public static TheAudio Instance_Mu;
    public static TheAudio Instance_So;

    /// <summary>
    /// Only the Count of these lists is read: exactly one entry starts the matching vehicle sound,
    /// and zero entries stop it.
    /// </summary>
    public List<bool> m_listControlSoundTank;
    public List<bool> m_listControlAirplane;
    public List<bool> m_listControlSoundCar;

    public AudioSource m_audioSound_Car;
    public AudioSource m_audioSound_Tank;
    public AudioSource m_audioSound_Airplane;

    public AudioClip m_auSoundtrack_Menu;
    public AudioClip[] m_auSoundtrack;
    public AudioSource m_audioSource;
    public AudioClip m_auSoldierShot;
    public AudioClip m_auClick;
    public AudioClip m_auMoveBoard;
    public AudioClip m_auMoveBoardSingle;
    public AudioClip m_auShotRocket;
    public AudioClip m_auShotCanon;
    public AudioClip m_auShotLaser;
    public AudioClip m_auShotAirplane;
    public AudioClip m_auExplosion;
    public AudioClip m_auLostBlood;
    public AudioClip[] m_auSoldierEnemyDie;
    public AudioClip M_auWIN;
    public AudioClip m_auLOSE;
    public AudioClip m_auStar;
    public AudioClip m_auGunMachine;
    public AudioClip m_auUsingPlayer;
    public AudioClip m_auTouchPlayerPos;
    public AudioClip m_auCoin;


    public AudioClip m_auProperties_Sell;
    public AudioClip m_auProperties_LevelUp;

    public AudioClip[] m_arrSoundExplosion;

    public AudioClip m_auAirplaneMove;
    public AudioClip m_auTankMove;
    public AudioClip m_auCarMove;




    public AudioClip m_auSkillFrezze;

    public AudioClip m_auSkillExplosion;

    public AudioClip m_auSkillDefense;

    public AudioClip m_auSkillLevelUp;


    // Start is called before the first frame update
    void Start()
    {
        // DontDestroyOnLoad keeps this object, and the static reference set below, alive across
        // scene loads.
        DontDestroyOnLoad(gameObject);
        // Replaces whatever source the Inspector assigned with the AudioSource on this object.
        m_audioSource = GetComponent<AudioSource>();
        if (tag == "isMusic")
        {
            Instance_Mu = this;
            // A saved value of 0 means switched off, so the source starts muted; any other value
            // unmutes it.
            if (TheCoinAndGem.Instance.m_iOnOffMusic == 0)
            {
                Instance_Mu.m_audioSource.mute = true;
            }
            else
            {
                Instance_Mu.m_audioSource.mute = false;
            }
        }
        if (tag == "isSound")
        {
            Instance_So = this;
            // The sound object needs three children with exactly these names, each with an
            // AudioSource; they start muted and stopped.
            m_audioSound_Car = transform.Find("SoundExtral_Car").GetComponent<AudioSource>();
            m_audioSound_Tank = transform.Find("SoundExtral_Tank").GetComponent<AudioSource>();
            m_audioSound_Airplane = transform.Find("SoundExtral_Airplane").GetComponent<AudioSource>();
            Stop_SoundExtral();
            if (TheCoinAndGem.Instance.m_iOnOffSound == 0)
            {
                Instance_So.m_audioSource.mute = true;
            }
            else
            {
                Instance_So.m_audioSource.mute = false;
            }
        }

    }

    /// <summary>
    /// Mutes and stops all three vehicle sources; the Play_Sound_* methods unmute a source again
    /// when they start it.
    /// </summary>
    public void Stop_SoundExtral()
    {
        m_audioSound_Car.mute = true;
        m_audioSound_Tank.mute = true;
        m_audioSound_Airplane.mute = true;
        m_audioSound_Car.Stop();
        m_audioSound_Tank.Stop();
        m_audioSound_Airplane.Stop();


    }

    /// <summary>
    /// Plays nothing while the effects source is muted. With one car in the list and the source
    /// idle, it unmutes and starts the sound. With none, it stops the sound. With two or more, it
    /// leaves the current sound running, so a second car does not restart it.
    /// </summary>
    public void Play_Sound_Car()
    {
        if (Instance_So.m_audioSource.mute == false)
        {
            if (m_listControlSoundCar.Count == 1 && m_audioSound_Car.isPlaying == false && Instance_So.m_audioSource.mute == false)
            {
                m_audioSound_Car.mute = false;
                m_audioSound_Car.Play();
            }
            else if (m_listControlSoundCar.Count == 0)
            {
                m_audioSound_Car.Stop();
            }
        }
    }
    /// <summary>
    /// Uses the same count rule as Play_Sound_Car, applied to the tank list and source.
    /// </summary>
    public void Play_Sound_Tank()
    {
        if (Instance_So.m_audioSource.mute == false)
        {
            if (m_listControlSoundTank.Count == 1 && m_audioSound_Tank.isPlaying == false && Instance_So.m_audioSource.mute == false)
            {
                m_audioSound_Tank.mute = false;
                m_audioSound_Tank.Play();
            }
            else if (m_listControlSoundTank.Count == 0)
            {
                m_audioSound_Tank.Stop();
            }
        }
    }
    /// <summary>
    /// Uses the same count rule again, for the airplane list and source.
    /// </summary>
    public void Play_Sound_Airplane()
    {
        if (Instance_So.m_audioSource.mute == false)
        {
            if (m_listControlAirplane.Count == 1 && m_audioSound_Airplane.isPlaying == false)
            {
                m_audioSound_Airplane.mute = false;
                m_audioSound_Airplane.Play();
            }
            else if (m_listControlAirplane.Count == 0)
            {
                m_audioSound_Airplane.Stop();
            }
        }
    }

    /// <summary>
    /// Reports the mute state of this object's source, which Start sets from the saved on/off
    /// flags.
    /// </summary>
    public bool isMute()
    {
        return m_audioSource.mute;
    }

    public void PlaySoundMenu()
    {
        m_audioSource.Stop();
        m_audioSource.clip = m_auSoundtrack_Menu;
        m_audioSource.Play();
    }
    /// <summary>
    /// Random.Range with int bounds excludes the upper one, so any soundtrack from index 0 to
    /// length - 1 can be picked; the check skips all of this when no source is set.
    /// </summary>
    public void PlaySoundtrack()
    {
        if (m_audioSource)
        {
            m_audioSource.Stop();
            m_audioSource.clip = m_auSoundtrack[Random.Range(0, m_auSoundtrack.Length)];
            m_audioSource.Play();
        }
    }

    public void Stop()
    {
        m_audioSource.Stop();
    }

    /// <summary>
    /// PlayOneShot overlaps clips on the one source, so effects do not cut each other off and all
    /// share its mute state.
    /// </summary>
    void PlayOneShot(AudioClip pSound, float pVolume = 1)
    {
        m_audioSource.PlayOneShot(pSound, pVolume);
    }

    public void Click(float pVolume = 1)
    {
        PlayOneShot(m_auClick, pVolume);
    }
    public void SoldierShot(float pVolume)//Soilder
    {
        PlayOneShot(m_auSoldierShot, pVolume);
    }
    public void SoldierShotLaser(float pVolume = 1)//Soilder
    {
        PlayOneShot(m_auShotLaser, pVolume);
    }
    public void SoldierShotMachine(float pVolume)//Soilder
    {
        PlayOneShot(m_auGunMachine, pVolume);
    }
    public void ShotRocket(float pVolume)//Soilder
    {
        PlayOneShot(m_auShotRocket, pVolume);
    }
    public void ShotCanon(float pVolume)
    {
        PlayOneShot(m_auShotCanon, pVolume);
    }

    public void ShotAirPlane(float pVolume)
    {
        PlayOneShot(m_auShotAirplane, pVolume);
    }

    public void Explosion(float pVolume = 1)
    {
        PlayOneShot(m_auExplosion, pVolume);
    }

    /// <summary>
    /// Picks one death clip at random and defaults to half volume.
    /// </summary>
    public void EnemySoldierdie(float pVolume = 0.5f)
    {
        PlayOneShot(m_auSoldierEnemyDie[Random.Range(0, m_auSoldierEnemyDie.Length)], pVolume);
    }

    public void HomeLostBlood(float pVolume)
    {
        PlayOneShot(m_auLostBlood, pVolume);
    }

    public void MoveBoard(float pVolume = 1)
    {
        PlayOneShot(m_auMoveBoard, pVolume);
    }

    public void MoveBoardSingle(float pVolume = 1)
    {
        PlayOneShot(m_auMoveBoardSingle, pVolume);
    }

    public void Sound_Coin(float pVolume = 1)
    {
        PlayOneShot(m_auCoin, pVolume);
    }

    /// <summary>
    /// Both the win and lose sounds stop the music object's track first, so Instance_Mu must
    /// already be set.
    /// </summary>
    public void Sound_WIN(float pVolume)
    {
        Instance_Mu.Stop();
        PlayOneShot(M_auWIN, pVolume);
    }
    public void Sound_LOSE(float pVolume)
    {
        Instance_Mu.Stop();
        PlayOneShot(m_auLOSE, pVolume);
    }

    public void Sound_Star(float pVolume)
    {
        PlayOneShot(m_auStar, pVolume);
    }

    public void Sound_UsingPlayer(float pVolume)
    {
        PlayOneShot(m_auUsingPlayer, pVolume);
    }


    public void Sound_TouchPlayerPos(float pVolume = 1)
    {
        PlayOneShot(m_auTouchPlayerPos, pVolume);
    }


    /// <summary>
    /// Picks a random explosion variant, any index from 0 to length - 1.
    /// </summary>
    public void Sound_Explosion(float fVolume = 1)
    {
        int iRandomSound = Random.Range(0, m_arrSoundExplosion.Length);
        PlayOneShot(m_arrSoundExplosion[iRandomSound], fVolume);
    }


    public void Sound_Propertier_LevelUp(float pVolume = 1)
    {
        PlayOneShot(m_auProperties_LevelUp, pVolume);
    }


    /// <summary>
    /// The three move clips always play at full volume.
    /// </summary>
    public void Sound_AirplaneMove()
    {
        PlayOneShot(m_auAirplaneMove);
    }
    public void Sound_TankMove()
    {
        PlayOneShot(m_auTankMove);
    }

    public void Sound_CarMove()
    {
        PlayOneShot(m_auCarMove);
    }

    public void Sound_Propertier_Sell(float pVolume = 1)
    {
        PlayOneShot(m_auProperties_Sell, pVolume);
    }


    public void Sound_SkillFrezze(float pVolume = 1)
    {
        PlayOneShot(m_auSkillFrezze, pVolume);
    }

    public void Sound_SkillExplosion(float pVolume = 1)
    {
        PlayOneShot(m_auSkillExplosion, pVolume);
    }

    public void Sound_SkillDefense(float pVolume = 1)
    {
        PlayOneShot(m_auSkillDefense, pVolume);
    }

    public void Sound_SkillLevelUp(float pVolume = 1)
    {
        PlayOneShot(m_auSkillLevelUp, pVolume);

    }
}
