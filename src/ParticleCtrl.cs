using UnityEngine;

public class ParticleCtrl : MonoBehaviour
{
    public float PlayBackSpeed;
    public bool IsAwakeOnStart;

    private ParticleSystem m_PS;

    // Use this for initialization
    void Start()
    {
        m_PS = GetComponent<ParticleSystem>();
        // Playback speed is applied only once in Start. Later changes to PlayBackSpeed have no
        // effect.
        m_PS.playbackSpeed = PlayBackSpeed;

        if ( IsAwakeOnStart )
        {
            m_PS.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
