using UnityEngine;

public class Skill_LevelUp : MonoBehaviour
{

    ThePlayer pThePlayer;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "isPlayer")
        {
            pThePlayer = other.gameObject.GetComponent<ThePlayer>();
            // Levels stop rising once the cast value passes 6; an enemy enum with more values is
            // capped the same way.
            if ((int)pThePlayer.m_eLevel <= 6)
            {
                pThePlayer.m_eLevel++;
                pThePlayer.SetLevelForPlayer();
            }
        }
    }
}
