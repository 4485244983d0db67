/*
 * Configures a level from its inspector settings when it starts. It grants starting coins,
 * registers itself with Main_Gameplay and shows the wave text. Unit then loads one enemy prefab
 * from Resources for each enabled flag. ConfigWave sizes the road-full flags by road count and
 * fills in how many roads each wave uses. The rest of Start sets up the background, path sorting,
 * an optional sky hide and the home scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ThePrefabLevel : MonoBehaviour
{
    //Config
    int m_iCurrentCoin = 40;
    /// <summary>
    /// ConfigWave fills per-wave values only for 1 to 4 roads; any other count leaves every wave
    /// after the first at 0.
    /// </summary>
    public int m_iIIIINumOfRoad = 1;
    public int m_iIIIINumOfWave = 4;
    public List<GameObject> m_listEnemyOnThisLevel = new List<GameObject>();
    public int m_iBackgroundIndex = 1;

    /// <summary>
    /// For each wave, how many roads it uses; entry 0 is always 1.
    /// </summary>
    public int[] m_arrNumOfRoadOnWave;
    /// <summary>
    /// One flag per road; ConfigWave sizes it and ResetArrBoolCheckFullRoad clears it.
    /// </summary>
    public bool[] m_arrRoadFullCheck;

    public bool m_bSoldier;
    public bool m_bAirplane_1;
    public bool m_bAirplane_2;
    public bool m_bAirplane_3;
    public bool m_bAirplane_4;
    public bool m_bCar_1;
    public bool m_bCar_2;
    public bool m_bCar_3;
    public bool m_bCar_4;
    public bool m_bTank_1;
    public bool m_bTank_2;
    public bool m_bTank_3;
    public bool m_bTank_4;
    public bool m_bTank_5;

    ThePrefabLevel m_thePrefabLevel;
    SpriteRenderer m_spriteRenderer;
    Transform m_tranThis;

    private void Start()
    {
        // Replaces the initial 40; for example, 4 waves give 4 × COIN_PER_WAVE coins.
        m_iCurrentCoin = m_iIIIINumOfWave * TheGameConfig.COIN_PER_WAVE;

        m_thePrefabLevel = GetComponent<ThePrefabLevel>();
        m_tranThis = GetComponent<Transform>();

        Main_Gameplay.Instance.m_thePrefabLevel = m_thePrefabLevel;
        Main_Gameplay.Instance.AddCoinAndShowOutText(m_iCurrentCoin);
        Main_Gameplay.Instance.m_txtWave.text = "1 / " + m_iIIIINumOfWave;

        Unit();
        ConfigWave();

        #region NON_IMPORTANT
        m_spriteRenderer = transform.Find("Background").GetComponent<SpriteRenderer>();
        // Loads the sprite from Resources at BG/ plus the index, so index 1 loads BG/1.
        m_spriteRenderer.sprite = Resources.Load<Sprite>("BG/" + m_iBackgroundIndex);
        m_spriteRenderer.color = Color.white;
        m_spriteRenderer.sortingOrder = -2;

        // Requires a child named Path; the if only covers that child lacking a SpriteRenderer.
        SpriteRenderer spriteRenderer = transform.Find("Path").GetComponent<SpriteRenderer>();
        if (spriteRenderer)
        {
            spriteRenderer.sortingOrder = -1;
        }

        GameObject objLand = GameObject.Find("Land");
        // Range returns ints 0 to 9, so only 6 to 9 hide Sky, a 4 in 10 chance.
        if (UnityEngine.Random.Range(0, 10) > 5)
        {
            GameObject objSky = GameObject.Find("Sky");
            objSky.SetActive(false);
        }

        if (m_tranThis.Find("Home"))
        {
            m_tranThis.Find("Home").transform.localScale = Vector3.one;
        }

        #endregion
    }

    public void ResetArrBoolCheckFullRoad()
    {
        for (int i = 0; i < m_arrRoadFullCheck.Length; i++)
        {
            m_arrRoadFullCheck[i] = false;
        }
    }

    /// <summary>
    /// Appends in the fixed order below, so a prefab's list index depends on which flags are set.
    /// Resources.Load returns null for a missing path, and that null is added.
    /// </summary>
    void Unit()
    {
        if (m_bSoldier)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Soldier"));

        if (m_bAirplane_1)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Airplane_1"));

        if (m_bAirplane_2)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Airplane_2"));

        if (m_bAirplane_3)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Airplane_3"));

        if (m_bAirplane_4)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Airplane_4"));

        if (m_bCar_1)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Car_1"));

        if (m_bCar_2)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Car_2"));

        if (m_bCar_3)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Car_3"));

        if (m_bCar_4)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Car_4"));

        if (m_bTank_1)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Tank_1"));

        if (m_bTank_2)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Tank_2"));

        if (m_bTank_3)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Tank_3"));

        if (m_bTank_4)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Tank_4"));

        if (m_bTank_5)
            m_listEnemyOnThisLevel.Add(Resources.Load<GameObject>("Prefabs/Em/Tank_5"));
    }

    /// <summary>
    /// Wave 0 always uses one road, and later waves step up in equal, truncated shares of the wave
    /// count. With 4 roads and 8 waves the bounds are 2, 4 and 6, giving [1,1,2,2,3,3,4,4].
    /// </summary>
    void ConfigWave()
    {
        m_arrRoadFullCheck = new bool[m_iIIIINumOfRoad];
        m_arrNumOfRoadOnWave = new int[m_iIIIINumOfWave];

        for (int i = 0; i < m_arrNumOfRoadOnWave.Length; i++)
        {
            if (i == 0)
            {
                m_arrNumOfRoadOnWave[i] = 1;
                continue;
            }
            else
            {
                switch (m_iIIIINumOfRoad)
                {
                    case 1:
                        m_arrNumOfRoadOnWave[i] = 1;
                        break;
                    case 2:
                        // Two roads and 4 waves give a bound of 2, so [1,1,2,2]; with 5 waves the
                        // bound truncates from 2.5 to 2, giving [1,1,2,2,2].
                        if (i < (int)(m_iIIIINumOfWave * 0.5f))
                        {
                            m_arrNumOfRoadOnWave[i] = 1;
                            continue;
                        }
                        else if (i >= (int)(m_iIIIINumOfWave * 0.5f))
                        {
                            m_arrNumOfRoadOnWave[i] = 2;
                            continue;
                        }
                        break;
                    case 3:
                        // Three roads and 10 waves give bounds 3 and 6, so [1,1,1,2,2,2,3,3,3,3].
                        if (i < (int)(m_iIIIINumOfWave * 0.3f))
                        {
                            m_arrNumOfRoadOnWave[i] = 1;
                            continue;
                        }
                        else if (i >= (int)(m_iIIIINumOfWave * 0.3f) && i < (int)(m_iIIIINumOfWave * 0.6f))
                        {
                            m_arrNumOfRoadOnWave[i] = 2;
                            continue;
                        }
                        else
                        {
                            m_arrNumOfRoadOnWave[i] = 3;
                            continue;
                        }
                    case 4:
                        if (i < (int)(m_iIIIINumOfWave * 0.25f))
                        {
                            m_arrNumOfRoadOnWave[i] = 1;
                        }
                        else if (i >= (int)(m_iIIIINumOfWave * 0.25f) && i < (int)(m_iIIIINumOfWave * 0.5f))
                        {
                            m_arrNumOfRoadOnWave[i] = 2;
                        }
                        else if (i >= (int)(m_iIIIINumOfWave * 0.5f) && i < (int)(m_iIIIINumOfWave * 0.75f))
                        {
                            m_arrNumOfRoadOnWave[i] = 3;
                        }
                        else
                        {
                            m_arrNumOfRoadOnWave[i] = 4;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
