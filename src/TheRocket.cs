/*
 * Steers a rocket toward a target each frame while the game is in the Playing state, turning its
 * nose toward the target as it goes. On arrival it plays the explosion sound and damages the enemy
 * if that enemy is still active. It then shows a rocket explosion from ObjectPolling and
 * deactivates itself instead of being destroyed.
 */
using UnityEngine;

public class TheRocket : MonoBehaviour
{
    public float m_fSpeed = 4;
    public int m_iDam;
    public Transform m_tranTarget;
    Vector3 m_vTarget;
    public GameObject m_objExplosion;
    Quaternion m_quaGoalDirection;
    public ThePlayer m_PlayerShotMe;
    TheEnemy m_theEnemy;
    Transform m_tranThis;
    Vector3 m_vMoveDirection;
    float pAngle;

    void Start()
    {
        m_theEnemy = m_tranTarget.gameObject.GetComponent<TheEnemy>();
        m_tranThis = transform;
    }

    void Update()
    {
        if (TheGameStatus.Instance.m_eGamestatus == TheGameStatus.GAME_STATUS.Playing)
        {
            // If the target is destroyed in flight, m_vTarget keeps its last position, so the
            // rocket still flies there and explodes.
            if (m_tranTarget != null)
            {
                m_vTarget = m_tranTarget.position;
            }
            Move();
            Rotation(m_vTarget);
        }
    }

    void Move()
    {
        m_tranThis.position = Vector2.MoveTowards(m_tranThis.position, m_vTarget, Time.deltaTime * m_fSpeed);
        // MoveTowards lands exactly on the target once the remaining distance fits in one step,
        // which is what lets this equality test become true.
        if (m_tranThis.position == m_vTarget)
        {
            TheAudio.Instance_So.Explosion();
            // The enemy is looked up again on impact; a target destroyed in flight is none, and one
            // killed in flight is inactive and is not hit again.
            m_theEnemy = m_tranTarget != null ? m_tranTarget.GetComponent<TheEnemy>() : null;
            if (m_theEnemy != null && m_theEnemy.gameObject.activeSelf)
            {
                m_theEnemy.HitButllet(m_PlayerShotMe.m_iDamBullet);
            }
            ObjectPolling.Instance.ShowFireBullet((int)E_EnemyId.Rocket, m_tranThis.position);
            gameObject.SetActive(false);
        }
    }

    void Rotation(Vector2 pTran)
    {
        // The vector points from the target to the rocket, and adding 90 degrees turns the
        // sprite's up axis toward the target. Example: a rocket straight below its target gives
        // (0, -d); atan2 gives -90, plus 90 is 0, so there is no rotation.
        m_vMoveDirection = (m_tranThis.position - m_vTarget);
        if (m_vMoveDirection != Vector3.zero)
        {
            pAngle = Mathf.Atan2(m_vMoveDirection.y, m_vMoveDirection.x) * Mathf.Rad2Deg + 90;
            m_quaGoalDirection = Quaternion.AngleAxis(pAngle, Vector3.forward);
        }
        if (m_tranThis.rotation != m_quaGoalDirection)
        {
            m_tranThis.rotation = Quaternion.Lerp(m_tranThis.rotation, m_quaGoalDirection, Time.deltaTime * 10);
        }
    }
}
