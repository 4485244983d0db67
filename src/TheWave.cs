/*
 * Holds a wave's roads and their count; Init resets both to empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class TheWave : MonoBehaviour
{
    public int m_iTotalRoad;
    public List<TheRoad> m_theRoad;

    public void Init()
    {
        m_iTotalRoad = 0;
        m_theRoad = new List<TheRoad>();
    }
}
