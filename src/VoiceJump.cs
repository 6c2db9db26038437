using UnityEngine;

public class VoiceJump : MonoBehaviour
{
    public AudioSource audiosource;
    private float temp_time;
    public float restart_time;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // temp_time starts at zero, so the sound plays on the first frame and then every
        // restart_time seconds.
        temp_time -= Time.deltaTime;
        if (temp_time <= 0)
        {
            audiosource.Play();
            temp_time = restart_time;
        }

    }
}
