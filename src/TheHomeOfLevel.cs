/*
 * Spawns a light at the home. When an airplane enemy leaves the home's trigger, it subtracts that
 * enemy's damage from the shared heart count, shows effects and counts a miss.
 */
using UnityEngine;

public class TheHomeOfLevel : MonoBehaviour {

    void Start()
    {
		Instantiate(ObjectPolling.Instance.m_objLight, transform.position, Quaternion.Euler(transform.eulerAngles));
    }
	void OnTriggerExit2D(Collider2D other){
		if (other.tag=="isEnemy_Airplane")
		{
			int dam=(int)other.GetComponent<TheEnemy>().m_iDam;
			ObjectPolling.Instance.ShowExploisionAtHomeByAirplane (transform.position);
			Main_Gameplay.Instance.m_iCurrentHeart -= dam;
			ObjectPolling.Instance.ShowTextBlood (dam);
			// Hearts are clamped at 0, and the status check makes Losing call SetGameStatus only
			// once even if more airplanes exit.
			if (Main_Gameplay.Instance.m_iCurrentHeart <= 0) {
				Main_Gameplay.Instance.m_iCurrentHeart = 0;
				if (TheGameStatus.Instance.m_eGamestatus != TheGameStatus.GAME_STATUS.Losing) {
					TheGameStatus.Instance.m_eGamestatus = TheGameStatus.GAME_STATUS.Losing;
					TheGameStatus.Instance.SetGameStatus ();
				}
			}
			TheAudio.Instance_So.HomeLostBlood(0.8f);
			Main_Gameplay.Instance.m_txtCurrentHeart.text = Main_Gameplay.Instance.m_iCurrentHeart.ToString();
			Main_Gameplay.Instance.m_iMiss++;
		}
	}
}
