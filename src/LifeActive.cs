using UnityEngine;

/// <summary>
/// Activates gameobject once delay seconds have passed, then keeps calling SetActive(true) every
/// frame after that.
/// </summary>
public class LifeActive : MonoBehaviour
{
    public float delay;
    public GameObject gameobject;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        delay -= Time.deltaTime;
        if (delay <= 0)
        {
            gameobject.SetActive(true);
        }
    }
}
