/*
 * Sets up a build spot: it hides the spot below y -3, adds a 2×2 box collider, and applies
 * Main_Gameplay's build-point sprite.
 */
using UnityEngine;

public class ThePlayerPos : MonoBehaviour
{
    private void Start()
    {
        if (transform.position.y < -3f)
        {
            gameObject.SetActive(false);
        }
        gameObject.AddComponent<BoxCollider2D>();
        gameObject.GetComponent<BoxCollider2D>().size = Vector2.one * 2;
        GetComponent<SpriteRenderer>().sprite = Main_Gameplay.Instance.m_pSpriterPointToBuildPlayer;
    }
}
