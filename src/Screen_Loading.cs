/*
 * Fades its black image as m_fTime counts down, then destroys the object at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Screen_Loading : MonoBehaviour
{
	public float m_fTime;

	void Update ()
	{
		m_fTime -= Time.deltaTime;
		if (m_fTime <= 0f) {
			Destroy (gameObject);
		}

		GetComponent<Image> ().color = Color.black * m_fTime;
	}
}
