/*
 * Runs the daily gift popup that Main_WorldSelection activates. Start attaches a listener to each
 * of the three buttons. A tap highlights the chosen button, dims the others and calls Button_Gift,
 * which picks one of three configured amounts at random whichever button was tapped.
 * GetCoinAndClose shows a message and, after 1.5 seconds, credits the amount to the user's gems
 * and refreshes the top bar. It hides the popup 2 seconds later through
 * Main_WorldSelection.Instance. m_bAllowGetGift lets only the first tap pay out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class Screen_DailyGift : MonoBehaviour {

	public Button M_bButton1;
	public Button M_bButton2;
	public Button M_bButton3;

	public GameObject m_objMess;

	/// <summary>
	/// Cleared on the first payout, and OnEnable does not set it back. This component therefore
	/// pays at most one gift unless the field is set again from outside.
	/// </summary>
	public bool m_bAllowGetGift = true;

	// Use this for initialization
	void Start () {
		HearingButton ();
	}

	void HearingButton () {
		// button 1
		M_bButton1.onClick.AddListener (() => {
			this.SetButton (M_bButton1);
		});

		// button 2
		M_bButton2.onClick.AddListener (() => {
			this.SetButton (M_bButton2);
		});

		// button 3
		M_bButton3.onClick.AddListener (() => {
			this.SetButton (M_bButton3);
		});
	}

	/// <summary>
	/// The chosen button grows to 1.1 scale and stays white, while the other two shrink to 0.9 and
	/// turn gray. A button that is none of the three changes nothing here but still reaches
	/// Button_Gift.
	/// </summary>
	void SetButton (Button pButton) {
		if (pButton == M_bButton1) {
			M_bButton1.transform.localScale = Vector3.one * 1.1f;
			M_bButton2.transform.localScale = Vector3.one * 0.9f;
			M_bButton3.transform.localScale = Vector3.one * 0.9f;

			M_bButton1.GetComponent <Image> ().color = Color.white;
			M_bButton2.GetComponent <Image> ().color = Color.gray;
			M_bButton3.GetComponent <Image> ().color = Color.gray;
		} else if (pButton == M_bButton2) {
			M_bButton1.transform.localScale = Vector3.one * 0.9f;
			M_bButton2.transform.localScale = Vector3.one * 1.1f;
			M_bButton3.transform.localScale = Vector3.one * 0.9f;

			M_bButton1.GetComponent <Image> ().color = Color.gray;
			M_bButton2.GetComponent <Image> ().color = Color.white;
			M_bButton3.GetComponent <Image> ().color = Color.gray;
		} else if (pButton == M_bButton3) {
			M_bButton1.transform.localScale = Vector3.one * 0.9f;
			M_bButton2.transform.localScale = Vector3.one * 0.9f;
			M_bButton3.transform.localScale = Vector3.one * 1.1f;

			M_bButton1.GetComponent <Image> ().color = Color.gray;
			M_bButton2.GetComponent <Image> ().color = Color.gray;
			M_bButton3.GetComponent <Image> ().color = Color.white;
		}

		Button_Gift ();
	}

	public void Button_Gift () {
		// The int overload of Random.Range excludes its upper bound, so pRandom is 1, 2 or 3 and
		// the default branch is never reached.
		int pRandom = UnityEngine.Random.Range (1, 4);
		switch (pRandom) {
		case 1:
			StartCoroutine (GetCoinAndClose (TheGameConfig.GIFT_COIN_1));
			break;
		case 2:
			StartCoroutine (GetCoinAndClose (TheGameConfig.GIFT_COIN_2));
			break;
		case 3:
			StartCoroutine (GetCoinAndClose (TheGameConfig.GIFT_COIN_3));
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Each time the popup opens, the message is hidden and all three buttons return to normal size
	/// and white. Moving this object to the last sibling makes it draw above the other UI under the
	/// same parent.
	/// </summary>
	void OnEnable () {
		m_objMess.SetActive (false);
		this.transform.SetAsLastSibling ();
		M_bButton1.transform.localScale = Vector3.one;
		M_bButton2.transform.localScale = Vector3.one;
		M_bButton3.transform.localScale = Vector3.one;

		M_bButton1.GetComponent <Image> ().color = Color.white;
		M_bButton2.GetComponent <Image> ().color = Color.white;
		M_bButton3.GetComponent <Image> ().color = Color.white;
	}

	IEnumerator GetCoinAndClose (int pCoin) {
		// Later taps still start the coroutine and rescale the buttons, but they end here without
		// paying.
		if (m_bAllowGetGift) {
			m_bAllowGetGift = false;
			m_objMess.SetActive (true);
			// Font size follows the screen width: 1280 / 30 = 42 with integer division.
			m_objMess.GetComponentInChildren<Text> ().text = "获取 " + pCoin + " 金币!";
			m_objMess.GetComponentInChildren<Text> ().fontSize = Screen.width / 30;

			yield return new WaitForSeconds (1.5f);

			// The amount goes to GEM_USER and is saved at once, then the top bar is refreshed to
			// show it.
			TheCoinAndGem.Instance.GEM_USER += pCoin;
			TheCoinAndGem.Instance.SaveGemUser (TheCoinAndGem.Instance.GEM_USER);
			TheBarTop.Instance.ShowGem ();
			TheBarTop.Instance.TurnOnAnimationText (pCoin, true);

			yield return new WaitForSeconds (2f);
			// Closes the popup through Main_WorldSelection's field rather than through this
			// object, which needs that scene's Instance to be set.
			Main_WorldSelection.Instance.m_objScreenGiftDaily.SetActive (false);
		}
	}
}
