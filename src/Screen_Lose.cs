/*
 * Runs the game-over popup, where each button click goes through SetButton. SetButton reloads a
 * scene, shows a note about buying hearts, spends gems for hearts, or calls
 * AndroidTool.single.CallAdEvent with WatchVideo and a callback. Buying or finishing the video
 * starts a two-second coroutine on this component. That coroutine adds hearts to Main_Gameplay,
 * sets the game status back to Playing and hides the popup, so play resumes without reloading the
 * scene. Start stores the component in the static Instance and wires the buttons. OnEnable hides
 * the note and starts an interstitial coroutine each time the popup opens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
public class Screen_Lose : MonoBehaviour
{
	public static Screen_Lose	Instance;

	public Button		m_buRestart;
	public Button		m_buLevelSelection;
	public Button		m_buLevelSelection2;
	public Button		m_buShowScreenNote;
	public Button		m_buMenu;
	public Button		m_WathchVideo;
	public Button		m_buBuyLife;
	
	public GameObject	m_objScreenNote;
	
	public Text			m_txtTitle;
	public Text			m_txtGetLife_1;
	public Text			m_txtGetLife_2;
	public Text			m_txtRestart;
	public Text			m_txtLevelSelection;
	public Text			m_txtMenu;
	
	void 				Start ()
	{
		// Instance is set only once Start runs, which needs the object active; until then it holds
		// null or a value left from an earlier scene.
		Instance	= this;
		ListenButton();
		ResizeText();
		
		AndroidTool.single.Ad2Func();
		
	}

	void 				ListenButton ()
	{
		// Each lambda passes its own button so SetButton can tell them apart by reference; both
		// level-selection buttons share one branch.
		m_buRestart.onClick.AddListener(() => SetButton(m_buRestart));
		m_buLevelSelection.onClick.AddListener(() => SetButton(m_buLevelSelection));
		m_buLevelSelection2.onClick.AddListener(() => SetButton(m_buLevelSelection2));
		m_buMenu.onClick.AddListener(() => SetButton(m_buMenu));
		m_WathchVideo.onClick.AddListener(() => SetButton(m_WathchVideo));
		m_buBuyLife.onClick.AddListener(() => SetButton(m_buBuyLife));
		m_buShowScreenNote.onClick.AddListener(() => SetButton(m_buShowScreenNote));	
	}		
	
	void 				SetButton (Button pButton)
	{
		if (pButton == m_buRestart) {
			AndroidTool.single.Ad2Func();

			TheAudio.Instance_So.Click(1f);
			SceneManager.LoadScene(TheConstDefine.NAME_SCENE_GAMEPLAY);
		}else if(pButton == m_buLevelSelection || pButton == m_buLevelSelection2) {
			TheAudio.Instance_So.Click(1f);
			SceneManager.LoadScene(TheConstDefine.NAME_SCENE_LEVEL_SELECTION);
		}else if(pButton == m_buMenu) {
			TheAudio.Instance_So.Click(1f);
			SceneManager.LoadScene(TheConstDefine.NAME_SCENE_WORLD_SELECTION);
		}else if(pButton == m_WathchVideo) {
			TheAudio.Instance_So.Click(1f);
			// The reload coroutine starts only through the callback handed to CallAdEvent, and it
			// runs on this component.
			AndroidTool.single.CallAdEvent(AndroidToolEnum.WatchVideo, () => StartCoroutine(ReloadGameplay_WatchAds(2f)));
		}else if(pButton == m_buShowScreenNote) {
			TheAudio.Instance_So.Click(1f);
			m_objScreenNote.SetActive(true);
			m_objScreenNote.GetComponentInChildren<Text>().text = "You'll get " + TheGameConfig.NUM_LIFE_WHEN_BUY_LIFE + " hearts !";
			m_objScreenNote.GetComponentInChildren<Button>().GetComponentInChildren<Text>().text = TheGameConfig.PRICE_WHEN_BUY_LIFE_AT_GAME_OVER.ToString();
		}else if(pButton == m_buBuyLife) {
			TheAudio.Instance_So.Click(1f);
			
			// The check uses <=, so exactly enough gems is enough: with a price of 10 and 10 gems
			// the user ends with 0. Otherwise the top bar's IAP screen opens and nothing is spent.
			if(TheGameConfig.PRICE_WHEN_BUY_LIFE_AT_GAME_OVER <= TheCoinAndGem.Instance.GEM_USER) {
				TheCoinAndGem.Instance.GEM_USER	-= TheGameConfig.PRICE_WHEN_BUY_LIFE_AT_GAME_OVER;
				TheCoinAndGem.Instance.SaveGemUser(TheCoinAndGem.Instance.GEM_USER);
				TheBarTop.Instance.TurnOnAnimationText(TheGameConfig.PRICE_WHEN_BUY_LIFE_AT_GAME_OVER,false);
				TheBarTop.Instance.ShowGem();
				// Hearts are granted two seconds later in ReloadGameplay, not here; deactivating
				// the popup before then stops the coroutine with it.
				StartCoroutine(ReloadGameplay(2f));
			}else {
				TheAudio.Instance_So.Click(1f);
				TheBarTop.Instance.m_objScreenIAP.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Adds the bought hearts, resumes play and writes the label after the increment so it shows
	/// the new total; hiding the popup comes last because it ends this coroutine.
	/// </summary>
	IEnumerator		ReloadGameplay (float pTime)
	{
		yield return new WaitForSeconds(pTime);

		Main_Gameplay.Instance.m_iCurrentHeart		+= TheGameConfig.NUM_LIFE_WHEN_BUY_LIFE;
		TheGameStatus.Instance.m_eGamestatus		= TheGameStatus.GAME_STATUS.Playing;
		Main_Gameplay.Instance.m_txtCurrentHeart.text = Main_Gameplay.Instance.m_iCurrentHeart.ToString();
		
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Same steps as ReloadGameplay but adds NUM_LIFE_WHEN_WATCH_VIDEO_REWARD; unlike
	/// ReloadGameplay it is public.
	/// </summary>
	public	IEnumerator		ReloadGameplay_WatchAds (float pTime)
	{
		yield return new WaitForSeconds(pTime);
		
		Main_Gameplay.Instance.m_iCurrentHeart		+= TheGameConfig.NUM_LIFE_WHEN_WATCH_VIDEO_REWARD;
		TheGameStatus.Instance.m_eGamestatus		= TheGameStatus.GAME_STATUS.Playing;
		Main_Gameplay.Instance.m_txtCurrentHeart.text = Main_Gameplay.Instance.m_iCurrentHeart.ToString();
		
		gameObject.SetActive(false);
	}
	
	void	ResizeText ()
	{
		// Sizes use integer division of screen width: 1080 px wide gives 36 and 27.
		m_txtGetLife_1.fontSize				= Screen.width/30;
		m_txtLevelSelection.fontSize		= Screen.width/40;
	}
	
	void	OnEnable ()
	{
		// The note starts hidden on every opening, and the interstitial coroutine runs on this
		// component, so it stops if the popup is hidden first.
		m_objScreenNote.SetActive(false);
		StartCoroutine(TheGameStatus.Instance.IE_ShowInterstitial(1.5f));
	}
}
