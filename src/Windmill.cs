using UnityEngine;

public class Windmill : MonoBehaviour
{
    public float angle;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins around z at angle degrees per second, independent of frame rate.
        transform.Rotate(Vector3.forward, Time.deltaTime * angle);
    }
}
