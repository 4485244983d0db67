/*
 * Runs a paid wheel spin. When no spin is running and the user has enough gems, ButtonSpin deducts
 * the price, resets the eight track highlights and picks a random starting speed and scale;
 * otherwise it opens the IAP screen with boosts hidden. Update then turns m_objSpine each frame
 * while the speed drops by 0.3 per second. When the speed reaches zero, Update reads the wheel's z
 * angle and passes it to GetGift. GetGift maps each 45-degree sector to a track highlight and, for
 * four sectors, to a delayed gem award run on the top bar.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class Screen_Spin : MonoBehaviour
{
	private		float			m_fTime;
	private		bool			m_bSpinning;
	public 		Transform		m_objSpine;
	private		float			m_fAngle;
	public		Text			m_txtTextOnButtonSpin;
	private		float			m_fSpeed;
	/// <summary>
	/// Multiplier on m_fSpeed that gives the degrees turned per frame; each spin sets it between 2
	/// and 4.
	/// </summary>
	private		float			m_fSpinScale;

	public GameObject[]			m_arrTrack = new GameObject[8];
	public Text					m_txtButtonSpin;
	public Text					m_txtTrack1;
	public Text					m_txtTrack2;
	public Text					m_txtTrack3;
	public Text					m_txtTrack4;
	public Text					m_txtTrack5;
	public Text					m_txtTrack6;
	public Text					m_txtTrack7;
	public Text					m_txtTrack8;

	public	void	Bu_Back	  (GameObject pPopup)
	{
		pPopup.SetActive(false);
	}
	
	void	Start ()
	{
		ResizeFont();
	}
	
	void 	Update ()
	{
		if (m_bSpinning == true) {
			// Speed falls by 0.3 per second, so a start between 2 and 5 ends after about 6.7 to
			// 16.7 seconds.
			m_fSpeed									-= Time.deltaTime * 0.3f;
			
			// Degrees per frame are speed times m_fSpinScale, so the spin distance depends on the
			// frame rate as well as on the random values.
			m_objSpine.eulerAngles						-= new Vector3(0f,0f,m_fSpeed * m_fSpinScale);
			
		
			// The angle is read only after the spin stops, and eulerAngles.z lies in 0 to 360,
			// which GetGift's sectors cover.
			if (m_fSpeed <= 0f) {
				m_bSpinning					= false;
				m_fAngle = m_objSpine.eulerAngles.z;
				GetGift(m_fAngle);
			}
		}
	}
	
	void	OnEnable ()
	{
		m_txtTextOnButtonSpin.fontSize				= Screen.width/45;
		m_txtTextOnButtonSpin.text					= "Spin with " + ThePriceConfig.PRICE_GEM_TO_SPIN_THE_WHEEL;
		// Each opening shows the wheel at a random whole angle; the int overload of Random.Range
		// gives 0 to 359.
		m_objSpine.eulerAngles						= new Vector3(0f,0f,Random.Range(0,360));
		transform.SetAsLastSibling();
		TheBarTop.Instance.m_listShowingPopup.Add(true);
	}
	
	void	OnDisable ()
	{
		TheBarTop.Instance.m_listShowingPopup.Remove(true);
	}
	
	public		void		ButtonSpin	  ()
	{
		// A press while the wheel is spinning does nothing, so one spin is never charged twice.
		if(m_bSpinning == false) {
			if(TheCoinAndGem.Instance.GEM_USER >= ThePriceConfig.PRICE_GEM_TO_SPIN_THE_WHEEL) {
				TheAudio.Instance_So.Click(1f);
				TheCoinAndGem.Instance.GEM_USER				-= ThePriceConfig.PRICE_GEM_TO_SPIN_THE_WHEEL;
				TheCoinAndGem.Instance.SaveGemUser(TheCoinAndGem.Instance.GEM_USER);
				TheBarTop.Instance.ShowGem();
				TheBarTop.Instance.TurnOnAnimationText(ThePriceConfig.PRICE_GEM_TO_SPIN_THE_WHEEL,false);
				
				// Clears the previous result's gray tint and enlarged track before the new spin.
				ResetTrack();

				// Float Random.Range includes both ends; speed 3 with scale 3 turns the wheel 9
				// degrees on the first frame.
				m_fSpeed								= Random.Range(2f,5f);
				m_fSpinScale							= Random.Range(2f,4f);
				
				m_bSpinning					= true;
			} else {
				TheAudio.Instance_So.Click(1f);
				TheBarTop.Instance.m_objScreenIAP.SetActive(true);
				// m_bShowBoosts is cleared before SetShow so the IAP screen is drawn with boosts
				// hidden.
				Screen_IAP.Instance.m_bShowBoosts	= false;
				Screen_IAP.Instance.SetShow();
			}
		}
	}
	
	
	void	GetGift	  (float pAngle)
	{
		// Sectors are checked from 0 upward: an angle of 100 falls in 90 to 135, lights track 2
		// and awards 10 gems. Tracks 1, 5, 6 and 7 only light up.
		if(pAngle < 45) {
			Debug.Log("Gift 1");
			CallTrack(0);
			TheBarTop.Instance.StartCoroutine(IE_AddGem(2));
		} else if(pAngle >= 45 && pAngle < 90) {
			Debug.Log("Gift 2");
			CallTrack(1);
		} else if(pAngle >= 90 && pAngle < 135) {
			Debug.Log("Gift 3");
			CallTrack(2);
			TheBarTop.Instance.StartCoroutine(IE_AddGem(10));
		} else if(pAngle >= 135 && pAngle < 180) {
			Debug.Log("Gift 4");
			CallTrack(3);
			TheBarTop.Instance.StartCoroutine(IE_AddGem(15));
		} else if(pAngle >= 180 && pAngle < 225) {
			Debug.Log("Gift 5");
			CallTrack(4);
			TheBarTop.Instance.StartCoroutine(IE_AddGem(50));
		} else if(pAngle >= 225 && pAngle < 270) {
			Debug.Log("Gift 6");
			CallTrack(5);
		} else if(pAngle >= 270 && pAngle < 315) {
			Debug.Log("Gift 7");
			CallTrack(6);
		} else if(pAngle >= 315 && pAngle < 360) {
			Debug.Log("Gift 8");
			CallTrack(7);
		}
	}
	
	IEnumerator		IE_AddGem	  (int Gem)
	{
		// Gems are added one second after the wheel stops and saved at once; the top bar runs this,
		// so closing the popup meanwhile does not lose them.
		yield return new WaitForSeconds(1f);
		TheCoinAndGem.Instance.GEM_USER				+= Gem;
		TheCoinAndGem.Instance.SaveGemUser(TheCoinAndGem.Instance.GEM_USER);
		TheBarTop.Instance.ShowGem();
		TheBarTop.Instance.TurnOnAnimationText(Gem,true);
	}

	void	CallTrack	  (int n)
	{
		// The chosen track is scaled to 1.3 and stays white, while all others turn gray and keep
		// their scale until ResetTrack sets it back to 1.
		for (int i = 0; i < m_arrTrack.Length; i++) {
			if(i == n) {
				m_arrTrack[i].transform.localScale					= Vector3.one * 1.3f;
				m_arrTrack[i].GetComponent<Image>().color			= Color.white;
			} else {
				m_arrTrack[i].GetComponent<Image>().color			= Color.gray;
			}
		}
	}
	
	void	ResetTrack ()
	{
		for (int i = 0; i < m_arrTrack.Length; i++) {
			m_arrTrack[i].transform.localScale						= Vector3.one;
			m_arrTrack[i].GetComponent<Image>().color				= Color.white;
		}
	}
	
	public	void		ResizeFont ()
	{
		// At 1080 px wide the spin button text gets size 28 and each track label 27.
		m_txtButtonSpin.fontSize			= Screen.width/38;
		m_txtTrack1.fontSize				= Screen.width/40;
		m_txtTrack2.fontSize				= Screen.width/40;
		m_txtTrack3.fontSize				= Screen.width/40;
		m_txtTrack4.fontSize				= Screen.width/40;
		m_txtTrack5.fontSize				= Screen.width/40;
		m_txtTrack6.fontSize				= Screen.width/40;
		m_txtTrack7.fontSize				= Screen.width/40;
		m_txtTrack8.fontSize				= Screen.width/40;
	}
}
