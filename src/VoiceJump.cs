using UnityEngine;

public class VoiceJump : MonoBehaviour
{
    public AudioSource audiosource;
    private float time_to_play;
    public float restart_time;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // time_to_play starts at zero, so the sound plays on the first frame and then every
        // restart_time seconds.
        time_to_play -= Time.deltaTime;
        if (time_to_play <= 0)
        {
            audiosource.Play();
            time_to_play = restart_time;
        }

    }
}
