/*
 * Holds one road's enemy name, id and enemy count; Init resets them to empty and zero.
 */
using UnityEngine;

public class TheRoad : MonoBehaviour
{
    public string m_NameEnemy;
    public int m_iIdOfRoad;
    public int m_iNumberEnemy;

    public void Init()
    {
        m_NameEnemy = string.Empty;
        m_iIdOfRoad = 0;
        m_iNumberEnemy = 0;
    }
}
