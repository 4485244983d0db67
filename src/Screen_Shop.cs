/*
 * Confirms a gem purchase, and m_bUpgrade chooses between picking a player and upgrading one. If
 * the user has at least m_iGemToBuy gems, Buy deducts and saves them and updates the top bar. It
 * then either calls theChoosingPlayer.Bu_ChooseThisPlayer or raises the chosen player's level and
 * refreshes its damage bar, and closes. With too few gems it opens the IAP screen instead.
 * OnEnable stores the current game status and switches to WaittingUser, and OnDisable restores the
 * stored status.
 */
using UnityEngine;
using UnityEngine.UI;
public class Screen_Shop : MonoBehaviour
{
	public int						m_iGemToBuy;
	public Screen_IAP				m_objScreenIAP;
	public TheChoosingPlayer		theChoosingPlayer;
	
	public Text						m_txtContent_1;
	public Text						m_txtContent_2;
	public Text						m_txtButGem;
	public Text						m_txtBack;
	
	public TheGameStatus.GAME_STATUS	m_CurrentGameStatus;
	
	public bool				m_bUpgrade;
	
	void					Start ()
	{
		ResizeFont();
	}

	public	void	HidePopup	  (GameObject pPopup)
	{
		pPopup.SetActive(false);
	}

	public	void	Buy ()
	{
		// Equal gems are enough: 20 gems and a cost of 20 leaves 0.
		if(m_iGemToBuy <= TheCoinAndGem.Instance.GEM_USER) {
			if(m_bUpgrade == false) {
				TheAudio.Instance_So.Click(1f);
				TheCoinAndGem.Instance.GEM_USER -= m_iGemToBuy;
				TheCoinAndGem.Instance.SaveGemUser(TheCoinAndGem.Instance.GEM_USER);
				TheBarTop.Instance.TurnOnAnimationText(m_iGemToBuy,false);
				TheBarTop.Instance.ShowGem();
				theChoosingPlayer.Bu_ChooseThisPlayer();
				
				gameObject.SetActive(false);
			} else {
				TheAudio.Instance_So.Sound_Propertier_LevelUp(1f);
				TheCoinAndGem.Instance.GEM_USER -= m_iGemToBuy;
				TheCoinAndGem.Instance.SaveGemUser(TheCoinAndGem.Instance.GEM_USER);
				TheBarTop.Instance.TurnOnAnimationText(m_iGemToBuy,false);
				TheBarTop.Instance.ShowGem();
				
				// The level is raised before SetLevelForPlayer so the player is set up at the new
				// level; reaching Level_7 only grays the level-up button's image.
				Main_Gameplay.Instance.m_thePlayerChoosingProperties.m_eLevel++;
				
				Main_Gameplay.Instance.m_thePlayerChoosingProperties.SetLevelForPlayer();
				
				if(Main_Gameplay.Instance.m_thePlayerChoosingProperties.m_eLevel == ThePlayer.LEVEL.Level_7){
					Main_Gameplay.Instance.m_objPopupProperties.transform.Find("Button_LevelUp").GetComponent<Image>().color = Color.gray;
				}
				
				if(Main_Gameplay.Instance.m_thePlayerChoosingProperties){
					// Damage is shown as a fraction of 500, so m_iDamBullet 250 fills half the
					// bar; dividing by 500f keeps the result fractional.
					Main_Gameplay.Instance.m_imaPropertieBarDam.fillAmount	= Main_Gameplay.Instance.m_thePlayerChoosingProperties.m_iDamBullet / 500f;
				}
				
				gameObject.SetActive(false);
			}

		}else {
			m_objScreenIAP.gameObject.SetActive(true);
		}
	}
	
	void	ResizeFont ()
	{
		m_txtContent_1.fontSize		= Screen.width/28;
		m_txtContent_2.fontSize		= Screen.width/28;
		m_txtButGem.fontSize		= Screen.width/35;
	}
	
	public	void	ButtonIAP ()
	{
		TheAudio.Instance_So.Click(1f);
		// Opens the IAP screen only in player-choice mode; in upgrade mode the button only plays
		// the click.
		if(m_bUpgrade == false) {
			TheGameStatus.Instance.m_objIAP.SetActive(true);
		}
	}
	
	void	OnEnable ()
	{
		Main_Gameplay.m_bShowPopUp		= true;
		// The status at opening is kept in m_CurrentGameStatus and written back in OnDisable, so
		// play returns to the same state after closing; SetGameStatus follows each change.
		m_CurrentGameStatus				= TheGameStatus.Instance.m_eGamestatus;
		TheGameStatus.Instance.m_eGamestatus		= TheGameStatus.GAME_STATUS.WaittingUser;
		TheGameStatus.Instance.SetGameStatus();
	}
	
	void	OnDisable ()
	{
		Main_Gameplay.m_bShowPopUp		= false;
		TheGameStatus.Instance.m_eGamestatus		= m_CurrentGameStatus;
		TheGameStatus.Instance.SetGameStatus();
	}
}
