using UnityEngine;

/// <summary>
/// Destroys its own object once life seconds of frame time have elapsed.
/// </summary>
public class LifeDestory : MonoBehaviour
{
    public float life;

    // Update is called once per frame
    void Update()
    {
        life -= Time.deltaTime;
        if (life <= 0)
            Destroy(gameObject);
    }
}
