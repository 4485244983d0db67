using UnityEngine;

public class TheCamera : MonoBehaviour
{

    public Vector3 m_vNewPosion;
    public bool m_bMove;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bMove)
        {
            // Each frame moves a share of the remaining distance, e.g. at 60 fps about 17 percent,
            // so it slows as it nears the target.
            transform.position = Vector3.Lerp(transform.position, m_vNewPosion, Time.deltaTime * 10);
            // Snaps once x is within 0.001, since the lerp never lands exactly; only x is checked.
            if(Mathf.Abs(transform.position.x - m_vNewPosion.x) < 0.001f)
            {
                transform.position = m_vNewPosion;
                m_bMove = false;
            }
        }
    }
}
