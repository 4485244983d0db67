/*
 * Adds a road's child transforms as waypoints to one of Main_Gameplay's road lists, picked by this
 * object's name, and draws the path in the editor. Children are added in hierarchy order, so that
 * order is the path order, and Main_Gameplay.Instance must already be set when Start runs.
 */
using UnityEngine;

public class isRoad : MonoBehaviour {

    private Transform m_tranThis;
    void Awake()
    {
        m_tranThis = this.transform;
    }
    void Start () {
        switch (gameObject.name)
        {
            case "Road_1":
                for (int i = 0; i < m_tranThis.childCount; i++)
                {
                    Main_Gameplay.Instance.m_listRoad_1.Add(m_tranThis.GetChild(i));
                }
                break;
            case "Road_2":
                for (int i = 0; i < m_tranThis.childCount; i++)
                {
                    Main_Gameplay.Instance.m_listRoad_2.Add(m_tranThis.GetChild(i));
                }
                break;
            case "Road_3":
                for (int i = 0; i < m_tranThis.childCount; i++)
                {
                    Main_Gameplay.Instance.m_listRoad_3.Add(m_tranThis.GetChild(i));
                }
                break;
            case "Road_4":
                for (int i = 0; i < m_tranThis.childCount; i++)
                {
                    Main_Gameplay.Instance.m_listRoad_4.Add(m_tranThis.GetChild(i));
                }
                break;
            case "Road_Air":
                for (int i = 0; i < m_tranThis.childCount; i++)
                {
                    Main_Gameplay.Instance.m_listRoad_AirPlane.Add(m_tranThis.GetChild(i));
                }
                break;
            // Any other name falls back to Road_1's list.
            default:
                for (int i = 0; i < m_tranThis.childCount; i++)
                {
                    Main_Gameplay.Instance.m_listRoad_1.Add(m_tranThis.GetChild(i));
                }
                break;
        }
    }
    private void OnDrawGizmos()
    {


        // Starts at 1 so each child joins the one before it: 4 children draw 3 blue segments,
        // while 0 or 1 draw none.
        for (int i = 1, cnt = gameObject.transform.childCount; i < cnt; i++)
        {
            Debug.DrawLine(transform.GetChild(i).position, transform.GetChild(i - 1).position, Color.blue);
        }
    }
}
