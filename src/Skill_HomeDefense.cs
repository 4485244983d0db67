/*
 * Plays a chain of explosions when enabled, each after a random 0.2–0.3 s gap, then deactivates
 * itself one second after the last; enemies that enter its trigger meanwhile explode after a 0.5–1
 * s delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill_HomeDefense : MonoBehaviour
{
    public GameObject[] m_arrExplosion;
    void OnEnable()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        for (int i=0;i< m_arrExplosion.Length; i++)
        {
            yield return new WaitForSeconds(Random.Range(0.2f, 0.3f));
            m_arrExplosion[i].SetActive(true);
            if(i == m_arrExplosion.Length - 1)
            {
                yield return new WaitForSeconds(1f);
                gameObject.SetActive(false);
            }
            
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "isEnemy" || other.gameObject.tag == "isEnemy_Airplane")
        {
            StartCoroutine(IE_Destroy(other.gameObject));
        }
    }

    /// <summary>
    /// Deactivating this object stops its coroutines, so an enemy whose delay has not run out by
    /// then is left untouched.
    /// </summary>
    IEnumerator IE_Destroy(GameObject other)
    {
        yield return new WaitForSeconds(Random.Range(0.5f, 1f));
        other.GetComponent<TheEnemy>().Explosion();
        other.SetActive(false);
    }

}
