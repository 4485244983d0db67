/*
 * A singleton holds the player's gems, four skill counts and music and sound switches, each stored
 * under its own PlayerPrefs key. Awake sets Instance and loads the values. On the first run the
 * FirstTime key is missing, so GetInt returns 0, and defaults are written: 2 of each skill, 10
 * gems, and music and sound on. Each Save method writes one key and flushes it straight away.
 * These methods do not update the cached fields, so callers must update both.
 */
using UnityEngine;

public class TheCoinAndGem : MonoBehaviour
{
    public static TheCoinAndGem Instance;
    public int GEM_USER;
    public int SKILL_FREEZE;
    public int SKILL_A;
    public int SKILL_EXPLOSION;
    public int SKILL_DEFENSE;
    public int m_iFirstTime;
    public int m_iOnOffMusic;
    public int m_iOnOffSound;
    

    void Awake()
    {
        // GetComponent returns this same component, so if several exist, the last one to wake
        // becomes Instance.
        Instance = GetComponent<TheCoinAndGem>();
        Init();
    }
    void Init()
    {
        m_iFirstTime = PlayerPrefs.GetInt("FirstTime");
        
        if (m_iFirstTime == 0)
        {
            Save_Skill_A(2);
            Save_Skill_Defense(2);
            Save_Skill_Explosion(2);
            Save_Skill_Freeze(2);
            SaveGemUser(10);
            // The marker is written after the seed values, so later launches skip this block and
            // keep the saved progress.
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.Save();
            m_iOnOffMusic = 1;
            m_iOnOffSound = 1;
            SaveStatusMusic(1);
            SaveStatusSound(1);
        }
        // The values are read back from storage after any seeding, so on the first run GEM_USER
        // becomes 10.
        GEM_USER = GetGemUser();
        SKILL_FREEZE = Get_Skill_Freeze();
        SKILL_A = Get_Skill_A();
        SKILL_EXPLOSION = Get_Skill_Explosion();
        SKILL_DEFENSE = Get_Skill_Defense();
        m_iOnOffMusic = GetStatusMusic();
        m_iOnOffSound = GetStatusSound();
    }
    /// <summary>
    /// Init seeds 1 for on, and an unset key reads as 0.
    /// </summary>
    public void SaveStatusMusic(int pNum){
        PlayerPrefs.SetInt("Music", pNum);
        PlayerPrefs.Save();
    }
    public int GetStatusMusic(){
        return PlayerPrefs.GetInt("Music");
    }
    public void SaveStatusSound(int pNum)
    {
        PlayerPrefs.SetInt("Sound", pNum);
        PlayerPrefs.Save();
    }
    public int GetStatusSound()
    {
        return PlayerPrefs.GetInt("Sound");
    }
    //Gem.
    public void SaveGemUser(int pGem)
    {
        PlayerPrefs.SetInt("GemUser", pGem);
        PlayerPrefs.Save();
    }
    public int GetGemUser()
    {
        return PlayerPrefs.GetInt("GemUser");
    }
    //Skill: Freeze.
    public void Save_Skill_Freeze(int pTime)
    {
        PlayerPrefs.SetInt("SkillFreeze", pTime);
        PlayerPrefs.Save();
    }
    public int Get_Skill_Freeze()
    {
        return PlayerPrefs.GetInt("SkillFreeze");
    }
    //Skill: A.
    public void Save_Skill_A(int pTime)
    {
        PlayerPrefs.SetInt("SkillA", pTime);
        PlayerPrefs.Save();
    }
    public int Get_Skill_A()
    {
        return PlayerPrefs.GetInt("SkillA");
    }
    //Skill: Defense.
    public void Save_Skill_Defense(int pTime)
    {
        PlayerPrefs.SetInt("SkillDefense", pTime);
        PlayerPrefs.Save();
    }
    public int Get_Skill_Defense()
    {
        return PlayerPrefs.GetInt("SkillDefense");
    }
    //Skill: Explosion.
    public void Save_Skill_Explosion(int pTime)
    {
        PlayerPrefs.SetInt("SkillExplosion", pTime);
        PlayerPrefs.Save();
    }
    public int Get_Skill_Explosion()
    {
        return PlayerPrefs.GetInt("SkillExplosion");
    }

    //Time
    public int Time_GetYear()
    {
        return PlayerPrefs.GetInt("year");
    }
    public void Time_SaveYear(int pYear)
    {
        PlayerPrefs.SetInt("year", pYear);
        PlayerPrefs.Save();
    }
    public int Time_GetMonth()
    {
        return PlayerPrefs.GetInt("month");
    }
    public void Time_SaveMonth(int pMonth)
    {
        PlayerPrefs.SetInt("month", pMonth);
        PlayerPrefs.Save();
    }
    public int Time_GetDay()
    {
        return PlayerPrefs.GetInt("day");
    }
    public void Time_SaveDay(int pDay)
    {
        PlayerPrefs.SetInt("day", pDay);
        PlayerPrefs.Save();
    }
    
}
