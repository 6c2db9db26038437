/*
 * Plays the win transition. For time_camera seconds it zooms the camera in and pans it toward
 * to_transform. For life_time seconds after that it fades and shrinks to_transform's sprite. Then
 * it loads the Main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinEffect : MonoBehaviour
{
    public float time_camera;
    public float life_time;
    public float time_internal;
    public GameObject main_camera;
    public Transform to_transform;
    public SpriteRenderer to_sprie_renderer;
    Vector3 camera_velocity;
    // Start is called before the first frame update
    void Start()
    {
        // The fade rate per second. For example, life_time 2 gives 0.5 alpha per second.
        time_internal = 1 / life_time;
        // A velocity that covers the gap from the camera to the target in exactly time_camera
        // seconds.
        camera_velocity = (to_transform.position - main_camera.transform.position) / time_camera;
        // Zeroing z keeps the camera at its current depth.
        camera_velocity.z = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (time_camera > 0)
        {
            time_camera -= Time.deltaTime;
            main_camera.GetComponent<Camera>().orthographicSize -= Time.deltaTime;
            main_camera.transform.position += camera_velocity * Time.deltaTime;
        }
        else
        {
            if(life_time > 0)
            {
                // The step is clamped to the time left, so the total alpha removed is exactly 1.
                // For example, at 0.5 per second with 0.03 seconds left and a frame of 0.1, the
                // step is 0.015.
                float step = time_internal * System.Math.Min(Time.deltaTime, life_time);
                life_time -= Time.deltaTime;
                to_sprie_renderer.color -= new Color(0, 0, 0, step);
                to_transform.localScale -= new Vector3(step * 0.5f, step * 0.5f, step * 0.5f);

            }
            else
            {
                SceneManager.LoadScene("Main");
            }
        }
    }
}
