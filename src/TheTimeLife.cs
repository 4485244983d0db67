/*
 * Counts down a lifetime each frame and, at zero, either deactivates the object (Actice) or
 * destroys it (Destroy).
 */
using UnityEngine;

public class TheTimeLife : MonoBehaviour
{
    public enum TYPE
    {
        Destroy,
        Actice
    }
    public TYPE m_eType;
    public float m_fTimeLife;
    public float m_fTime;
    public ThePlayer pThePlayer;

    void Start()
    {
        m_fTime = m_fTimeLife;
    }

    void Update()
    {
        m_fTime -= Time.deltaTime;
        if (m_fTime <= 0)
        {
            if (m_eType == TYPE.Actice)
            {
                gameObject.SetActive(false);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    private void OnEnable()
    {
        // Re-enabling resets the countdown, so a deactivated object gets its full lifetime again.
        // The laser sound plays only when pThePlayer is assigned.
        m_fTime = m_fTimeLife;
        if (pThePlayer != null)
        {
            TheAudio.Instance_So.SoldierShotLaser();
        }
    }
}
