/*
 * Steers the object toward the target given to SetTarget, aiming 0.1 units to the target's right,
 * and speeds up every frame up to MaxSpeed. It does nothing until SetTarget is called, and removes
 * itself when the object is disabled.
 */
using UnityEngine;

public class MoveToPlayer : MonoBehaviour
{
    GameObject m_Target;
    public float AccSpeed = 0.1f;
    public float MaxSpeed = 5f;
    float m_CurrSpeed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if ( m_Target == null )
        {
            return;
        }

        Vector3 target = m_Target.transform.position;
        target.x += 0.1f;

        // z is dropped, so the object moves only in the XY plane.
        Vector3 direction = new Vector3( target.x, target.y, 0 ) - new Vector3( transform.position.x, transform.position.y, 0 );
        direction = Vector3.Normalize( direction );

        // Speed grows per frame, not per second: with AccSpeed 0.1 it reaches a MaxSpeed of 5
        // after 50 frames.
        m_CurrSpeed += AccSpeed;
        if ( m_CurrSpeed > MaxSpeed )
        {
            m_CurrSpeed = MaxSpeed;
        }

        transform.Translate( direction * m_CurrSpeed * Time.deltaTime );
    }

    public void SetTarget( GameObject target, float acc, float maxspeed )
    {
        m_Target = target;
        AccSpeed = acc;
        MaxSpeed = maxspeed;
    }

    void OnDisable()
    {
        // Removes only this component, so reuse needs SetTarget on a fresh one.
        Destroy( this );
    }
}
