/*
 * Preallocates hidden copies of effect prefabs at startup and hands them out on request, so
 * gameplay turns on an existing object at a position instead of instantiating one. Init, called
 * from Awake, fills one array per effect with clones parked at HIDE_POSION under this transform.
 * It also replaces four prefab fields with a single scene instance each. Each Show method scans
 * its array for the first inactive object, activates it and moves it to the requested position;
 * when all are active the request is dropped. A clone becomes available again simply by being
 * inactive. Other scripts reach the pool through the static Instance.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 219

public class ObjectPolling : MonoBehaviour {

	public static ObjectPolling Instance;

	/// <summary>
	/// Position every pooled clone is created at, before a Show call moves it.
	/// </summary>
	public Vector2 HIDE_POSION = new Vector2 (500f, 500f);

	public GameObject m_preShadowExplosion;
	public GameObject m_preBloodDie;
	public GameObject m_preFireBullet_Soldier;
	public GameObject m_preCircleDistance;
	public GameObject m_preFireBullet_Canon;
	public GameObject m_preFireBullet_Airplane;
	public GameObject m_preFireBullet_Rocket;

	public GameObject[] m_arrShadowExplosion;
	public GameObject[] m_arrCircleDistance;
	public GameObject[] m_arrFireBullet_Soldier;
	public GameObject[] m_arrFireBullet_Canon;
	public GameObject[] m_arrFireBullet_Airplane;
	public GameObject[] m_arrFireBullet_Rocket;
	public GameObject[] m_arrTextBlood;

	public GameObject m_preProperties;
	public GameObject m_preSmockingBuilding;
	public GameObject m_objEffLevelUp;
	public GameObject[] m_arrEffLevelUp;

	// Hieu ung no khi airplane cham nha
	public GameObject m_preHomeExplosionByAirplane;

	// anh sang khi no hoac ban tien
	public GameObject m_objLight;

	public GameObject m_objExplosionAirplane;
	public GameObject[] m_arrExplosionAirplane;

	void Awake () {
		// GetComponent on its own object returns this same component.
		Instance = this.GetComponent<ObjectPolling> ();
		Init ();
	}

	/// <summary>
	/// Pool sizes are 20 shadow explosions, 10 of each of the four bullet kinds, 5 range circles,
	/// 30 level-up effects and 5 airplane explosions. m_arrTextBlood is not built here;
	/// ShowTextBlood uses whatever array that field already holds.
	/// </summary>
	void Init () {
		Init_ShadowExplosion (20);
		Init_FireBullet (10);
		Init_CircleDistance (5);
		Init_LevelUp (30);
		Init_ExplosionAirplane (5);

		// From here these four fields hold one scene instance instead of the prefab, so each of
		// these effects can be shown only once at a time. Init_LevelUp has already run, so its 30
		// clones come from m_objEffLevelUp as it was before this reassignment.
		m_preProperties = Instantiate (m_preProperties, HIDE_POSION, Quaternion.identity);
		m_preSmockingBuilding = Instantiate (m_preSmockingBuilding, HIDE_POSION, Quaternion.identity);
		m_objEffLevelUp = Instantiate (m_objEffLevelUp, HIDE_POSION, Quaternion.identity);
		m_preHomeExplosionByAirplane = Instantiate (m_preHomeExplosionByAirplane, HIDE_POSION, Quaternion.identity);
	}

	#region Effect Home by Airplane

	/// <summary>
	/// Uses the single instance made in Init. A call while it is still active is ignored rather
	/// than moving it.
	/// </summary>
	public void ShowExploisionAtHomeByAirplane(Vector2 pPosion) {
		if (!m_preHomeExplosionByAirplane.activeInHierarchy) {
			m_preHomeExplosionByAirplane.SetActive (true);
			m_preHomeExplosionByAirplane.transform.position = pPosion;
		}
	}

	#endregion

	#region Level Up

	/// <summary>
	/// Each Init_ method follows the same pattern: allocate p_iNumber slots, clone the source into
	/// each at HIDE_POSION, and parent the clone under this object.
	/// </summary>
	void Init_LevelUp (int p_iNumber) {
		m_arrEffLevelUp = new GameObject[p_iNumber];
		for (int i = 0; i < m_arrEffLevelUp.Length; i++) {
			m_arrEffLevelUp [i] = Instantiate (m_objEffLevelUp, HIDE_POSION, Quaternion.identity);
			m_arrEffLevelUp [i].transform.SetParent (this.transform);
		}
	}

	/// <summary>
	/// Takes the first inactive of the 30 level-up slots; with all 30 active, nothing is shown.
	/// </summary>
	public void ShowEffLevelUp (Vector2 pPosion) {
		for (int i = 0; i < m_arrEffLevelUp.Length; i++) {
			if (!m_arrEffLevelUp [i].activeInHierarchy) {
				m_arrEffLevelUp [i].SetActive (true);
				m_arrEffLevelUp [i].transform.position = pPosion;
				break;
			}
		}
	}

	#endregion

	#region ShadowExplosion

	void Init_ShadowExplosion (int p_iNumber) {
		m_arrShadowExplosion = new GameObject[p_iNumber];
		for (int i = 0; i < m_arrShadowExplosion.Length; i++) {
			m_arrShadowExplosion [i] = Instantiate (m_preShadowExplosion, HIDE_POSION, Quaternion.identity);
			m_arrShadowExplosion [i].transform.SetParent (this.transform);
		}
	}

	/// <summary>
	/// pScale replaces whatever scale the reused clone kept from its previous use.
	/// </summary>
	public void ShowShadowExplosion (Vector2 pPosion, Vector3 pScale) {
		for (int i = 0; i < m_arrShadowExplosion.Length; i++) {
			if (!m_arrShadowExplosion [i].activeInHierarchy) {
				m_arrShadowExplosion [i].SetActive (true);
				m_arrShadowExplosion [i].transform.localScale = pScale;
				m_arrShadowExplosion [i].transform.position = pPosion;
				break;
			}
		}
	}

	#endregion

	#region ExplosionAirplane

	void Init_ExplosionAirplane (int p_iNumber) {
		m_arrExplosionAirplane = new GameObject[p_iNumber];
		for (int i = 0; i < m_arrExplosionAirplane.Length; i++) {
			m_arrExplosionAirplane [i] = Instantiate (m_objExplosionAirplane, HIDE_POSION, Quaternion.identity);
			m_arrExplosionAirplane [i].transform.SetParent (this.transform);
		}
	}

	/// <summary>
	/// Same scan as ShowShadowExplosion but without scaling, over 5 slots.
	/// </summary>
	public void ShowExplosionAirplane (Vector2 pPosion) {
		for (int i = 0; i < m_arrExplosionAirplane.Length; i++) {
			if (!m_arrExplosionAirplane [i].activeInHierarchy) {
				m_arrExplosionAirplane [i].SetActive (true);
				m_arrExplosionAirplane [i].transform.position = pPosion;
				break;
			}
		}
	}

	#endregion

	#region FireBullet

	/// <summary>
	/// The four bullet pools share p_iNumber, so the call in Init gives each of them 10 clones.
	/// </summary>
	void Init_FireBullet (int p_iNumber) {
		// solidier
		m_arrFireBullet_Soldier = new GameObject[p_iNumber];
		for (int i = 0; i < m_arrFireBullet_Soldier.Length; i++) {
			m_arrFireBullet_Soldier [i] = Instantiate (m_preFireBullet_Soldier, HIDE_POSION, Quaternion.identity);
			m_arrFireBullet_Soldier [i].transform.SetParent (this.transform);
		}

		// Canon
		m_arrFireBullet_Canon = new GameObject[p_iNumber];
		for (int i = 0; i < m_arrFireBullet_Canon.Length; i++) {
			m_arrFireBullet_Canon [i] = Instantiate (m_preFireBullet_Canon, HIDE_POSION, Quaternion.identity);
			m_arrFireBullet_Canon [i].transform.SetParent (this.transform);
		}

		// Airplane
		m_arrFireBullet_Airplane = new GameObject[p_iNumber];
		for (int i = 0; i < m_arrFireBullet_Canon.Length; i++) {
			m_arrFireBullet_Airplane [i] = Instantiate (m_preFireBullet_Airplane, HIDE_POSION, Quaternion.identity);
			m_arrFireBullet_Airplane [i].transform.SetParent (this.transform);
		}

		// Rocket
		m_arrFireBullet_Rocket = new GameObject[p_iNumber];
		for (int i = 0; i < m_arrFireBullet_Canon.Length; i++) {
			m_arrFireBullet_Rocket [i] = Instantiate (m_preFireBullet_Rocket, HIDE_POSION, Quaternion.identity);
			m_arrFireBullet_Rocket [i].transform.SetParent (this.transform);
		}
	}

	/// <summary>
	/// pId picks a pool by its E_EnemyId value, and any other id shows nothing. Each branch
	/// activates at most one bullet flash.
	/// </summary>
	public void ShowFireBullet (int pId, Vector2 pPosion) {
		switch (pId) {
		// solider
		case (int)E_EnemyId.Soldier:
			for (int i = 0; i < m_arrFireBullet_Soldier.Length; i++) {
				if (!m_arrFireBullet_Soldier [i].activeInHierarchy) {
					m_arrFireBullet_Soldier [i].SetActive (true);
					m_arrFireBullet_Soldier [i].transform.position = pPosion;
					break;
				}
			}
			break;
		// canon
		case (int)E_EnemyId.Canon:
			for (int i = 0; i < m_arrFireBullet_Canon.Length; i++) {
				if (!m_arrFireBullet_Canon [i].activeInHierarchy) {
					m_arrFireBullet_Canon [i].SetActive (true);
					m_arrFireBullet_Canon [i].transform.position = pPosion;
					break;
				}
			}
			break;
		// Airplane
		case (int)E_EnemyId.Airplane:
			for (int i = 0; i < m_arrFireBullet_Airplane.Length; i++) {
				if (!m_arrFireBullet_Airplane [i].activeInHierarchy) {
					m_arrFireBullet_Airplane [i].SetActive (true);
					m_arrFireBullet_Airplane [i].transform.position = pPosion;
					break;
				}
			}
			break;

		// Rocket
		case (int)E_EnemyId.Rocket:
			for (int i = 0; i < m_arrFireBullet_Rocket.Length; i++) {
				if (!m_arrFireBullet_Rocket [i].activeInHierarchy) {
					m_arrFireBullet_Rocket [i].SetActive (true);
					m_arrFireBullet_Rocket [i].transform.position = pPosion;
					break;
				}
			}
			break;
		default:
			break;
		}
	}

	#endregion

	#region CircleDistance

	void Init_CircleDistance (int p_iNumber) {
		m_arrCircleDistance = new GameObject[p_iNumber];
		for (int i = 0; i < m_arrCircleDistance.Length; i++) {
			m_arrCircleDistance [i] = Instantiate (m_preCircleDistance, HIDE_POSION, Quaternion.identity);
			m_arrCircleDistance [i].transform.SetParent (this.transform);
		}
	}

	public void ShowCircleDistance (Vector2 pPosion, float pScale) {
		for (int i = 0; i < m_arrCircleDistance.Length; i++) {
			if (!m_arrCircleDistance [i].activeInHierarchy) {
				m_arrCircleDistance [i].SetActive (true);
				// The scale is uniform in x and y, so 1.5 gives 1.5 on both. z becomes 0 because a
				// Vector2 converts to a Vector3 with zero z.
				m_arrCircleDistance [i].transform.localScale = Vector2.one * pScale;
				m_arrCircleDistance [i].transform.position = pPosion;
				break;
			}
		}
	}

	#endregion

	#region TextBlood

	/// <summary>
	/// Takes the first inactive entry and writes "- " plus the amount into the first Text on it or
	/// its children, so 25 becomes "- 25". Its position is left as it was.
	/// </summary>
	public void ShowTextBlood (int pBlood) {
		for (int i = 0; i < m_arrTextBlood.Length; i++) {
			if (!m_arrTextBlood [i].activeInHierarchy) {
				m_arrTextBlood [i].SetActive (true);
				m_arrTextBlood [i].GetComponentInChildren<Text> ().text = "- " + pBlood;
				break;
			}
		}
	}

	#endregion
}
