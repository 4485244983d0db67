/*
 * Holds one configuration record per platform build: store ids, links, logo, purchase keys, emails
 * and ad ids. On Awake it copies the record whose ePlatform equals the inspector's m_ePlatform
 * into the static MAIN_PLATFORM, so other scenes can read it without a reference. Start keeps the
 * object alive across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PlatformManager : MonoBehaviour {

	public enum PLATFORM_MANAGER {
		ANDROID_RealCombat,
		ANDROID_RealCombat2,
		ANDROID_ToyWar,
		ANDROID_Survival,
		IOS_RealCombat,
		iOS_TowerDefenseToyWar_2018
	};

	public List<ID_GAME> LIST_ID_GAME_CONFIG = new List<ID_GAME> ();

	[System.Serializable]
	public struct ID_GAME {
		public string NAME_GAME;
		[Space(50), Header ("_________________[NEW GAME]________________")]
		public PLATFORM_MANAGER ePlatform;
		public string strBundleId;
		public string strLinkMoreGame;
		public string strLinkLike;
		public string strFacebook;
		public Sprite sprLogoPNG;


		[Header ("---------------Key id IAP----------------")]
		public List<string> LIST_IAP_KEY;

		[Header ("---------------EMAL----------------")]
		public string strEmailReport;
		public string strEmailUser;

		[Space(10), Header ("---------------ADMOB----------------")]
		public string strAdmob_IdPublisher;
		public string strAdmob_Id_Banner;
		public string strAdmob_Id_Interstitital;
		public string strAdmob_Id_VideoReward;

		[Space(10), Header ("---------------UNITY ADS----------------")]
		public string strUnityAds;
	}

	[Space(20), Header ("MAIN_PLATFORM")]
	public PLATFORM_MANAGER m_ePlatform;
	public static ID_GAME MAIN_PLATFORM;

	[Header ("")]
	public List<string> CONFIG_NAME_OF_MAP;

	public static PlatformManager Instance { get; set; }

	void Awake () {
		Instance = this;

		// If two entries share a platform, the first one wins. With no match, MAIN_PLATFORM keeps
		// its default value, whose reference fields are null.
		for (int i = 0; i < LIST_ID_GAME_CONFIG.Count; i++) {
			if (m_ePlatform == LIST_ID_GAME_CONFIG [i].ePlatform) {
				MAIN_PLATFORM = LIST_ID_GAME_CONFIG [i];
				break;
			}
		}
	}

	void Start () {
		// Survives scene loads, so Instance and this object's lists stay reachable in later
		// scenes.
		DontDestroyOnLoad (this.gameObject);
	}
}
