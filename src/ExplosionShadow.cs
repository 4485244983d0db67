/*
 * Fades the attached sprite toward transparent black over m_fTime seconds, then restores the timer
 * and deactivates the object so it can be shown again.
 */
using UnityEngine;

public class ExplosionShadow : MonoBehaviour
{

    public float m_fTime = 3.0f;
    public float m_fSetTime;
    SpriteRenderer m_spriteRenderer;
    GameObject thisGameObject;
    void Start()
    {
        m_fSetTime = m_fTime;
        m_spriteRenderer = GetComponent<SpriteRenderer>();
        thisGameObject = gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        m_fTime -= Time.deltaTime;
        // Color.white times a fraction scales alpha too: with 1.5 of 3 seconds left the color is
        // (0.5, 0.5, 0.5, 0.5).
        m_spriteRenderer.color = Color.white * m_fTime / m_fSetTime;
        if (m_fTime <= 0)
        {
            m_fTime = m_fSetTime;
            thisGameObject.SetActive(false);
        }
    }
}
