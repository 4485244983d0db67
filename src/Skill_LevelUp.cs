using UnityEngine;

public class Skill_LevelUp : MonoBehaviour
{

    ThePlayer pThePlayer;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "isPlayer")
        {
            pThePlayer = other.gameObject.GetComponent<ThePlayer>();
            // Levels stop rising at Level_7, the last value of the enum.
            if (pThePlayer.m_eLevel < ThePlayer.LEVEL.Level_7)
            {
                pThePlayer.m_eLevel++;
                pThePlayer.SetLevelForPlayer();
            }
        }
    }
}
