/*
 * Animates a sprite object in one of two ways, chosen by m_eTyleTranform. Rotation turns it about
 * the z axis by m_fSetSpeed degrees every frame. Color fades its SpriteRenderer from opaque to
 * transparent over m_fSetSpeed seconds and then disables the object. The Move option does nothing
 * in Update.
 */
using UnityEngine;

public class ModuleAboutTranform : MonoBehaviour {

	public enum TYLE_TRANFORM { Rotation, Move, Color};
	public TYLE_TRANFORM m_eTyleTranform;

	public float m_fSetSpeed;
	float m_fSpeed;

	Color m_cColor = Color.white;
	Transform m_tranThis;
	SpriteRenderer m_sptThis;

	// Use this for initialization
	void Start () {
		m_fSpeed = m_fSetSpeed;
		switch (m_eTyleTranform) {
		case TYLE_TRANFORM.Rotation:
			m_tranThis = this.transform;
			break;
		case TYLE_TRANFORM.Color:
			m_sptThis = GetComponent<SpriteRenderer> ();
			break;
		default:
			break;
		}
	}

	// Update is called once per frame
	void Update () {
		if (m_eTyleTranform == TYLE_TRANFORM.Rotation) {
			// The angle is added per frame, so the turning rate depends on the frame rate.
			m_tranThis.eulerAngles += Vector3.forward * m_fSpeed;
		}
		else if (m_eTyleTranform == TYLE_TRANFORM.Color) {
			// m_fSpeed counts down in seconds, and alpha is the remaining fraction. With 2 seconds
			// set, alpha is 0.5 after 1 second.
			m_fSpeed -= Time.deltaTime;
			m_cColor.a = m_fSpeed / m_fSetSpeed;
			m_sptThis.color = m_cColor;
			if (m_fSpeed <= 0f) {
				// The timer is reset before disabling because Start does not run again on
				// re-enable, so the next activation restarts the fade from full opacity.
				m_fSpeed = m_fSetSpeed;
				this.gameObject.SetActive (false);
			}
		}
	}
}
