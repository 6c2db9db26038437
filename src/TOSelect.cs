/*
 * Moves the controlled sprite one step left or right, either from the A and D keys in Update or
 * from MoveLeft and MoveRight. A press toward the side it is not facing only turns it. A press
 * toward the side it faces moves it, unless that side's check reports a block. Input is ignored
 * once enter_scene is set or while the bottom check reports dangling. After a move, the position
 * snaps to a 0.2 grid.
 */
using UnityEngine;
using Assets.Scripts.Logic;

public class TOSelect : MonoBehaviour
{
    /// <summary>
    /// Facing direction. When left is false, flipX is true and the sprite faces right.
    /// </summary>
    private bool left = true;
    public float speed_move;
    public BlockCheck left_check;
    public BlockCheck right_check;
    public BlockCheck bottom_check;
    public AudioSource move_audio;
    public AudioSource light_audio;
    public AudioSource down_audio;
    public SpriteRenderer sprite_renderer;
    public bool start = true;

    public bool enter_scene;
    public int scene_id;
    public GameObject start_effect;
    public Transform camera_transform;
    void Start()
    {
        // RoleMgr is static, so its init flag stops the save from reloading when this scene loads
        // again.
        if (!RoleMgr.Instance.init)
            RoleMgr.Instance.Init();
    }

    void Update()
    {
        // Runs on the first frame only and places the start effect at the sprite's position.
        if (start)
        {
            start_effect.SetActive(true);
            start_effect.transform.position = transform.position;
            start = false;
        }

        if (enter_scene)
            return;
        // No turning or moving is allowed while the bottom check reports dangling.
        if (bottom_check.CheckDangling())
            return;

        if (Input.GetKeyDown(KeyCode.D))
        {
            if (left)
            {
                left = false;
                sprite_renderer.flipX = true;
            }
            else
            {
                if (!right_check.CheckIsBlocked())
                    transform.position += new Vector3(speed_move, 0, 0);
            }
            move_audio.Play();
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            if (!left)
            {
                left = true;
                sprite_renderer.flipX = false;
            }
            else
            {
                if (!left_check.CheckIsBlocked())
                    transform.position -= new Vector3(speed_move, 0, 0);
            }
            move_audio.Play();
        }

        // Checked again after the move. If the new spot dangles, the grid snap and rotation reset
        // are skipped.
        if (bottom_check.CheckDangling())
            return;
        Vector3 position = transform.position;
        // Rounds to the nearest multiple of 0.2. For example, x 1.03 gives round(5.15) = 5, which
        // becomes 1.0.
        position.x = (float)System.Math.Round(position.x / 0.2f) * 0.2f;
        position.y = (float)System.Math.Round(position.y / 0.2f) * 0.2f;
        transform.position = position;
        transform.localRotation = Quaternion.identity;
    }

    public void MoveRight()
    {
        if (enter_scene)
            return;
        if (bottom_check.CheckDangling())
            return;
        if (left)
        {
            left = false;
            sprite_renderer.flipX = true;
        }
        else
        {
            if (!right_check.CheckIsBlocked())
                transform.position += new Vector3(speed_move, 0, 0);
        }
        move_audio.Play();
        Vector3 position = transform.position;
        position.x = (float)System.Math.Round(position.x / 0.2f) * 0.2f;
        position.y = (float)System.Math.Round(position.y / 0.2f) * 0.2f;
        transform.position = position;
    }

    public void MoveLeft()
    {
        if (enter_scene)
            return;
        if (bottom_check.CheckDangling())
            return;
        if (!left)
        {
            left = true;
            sprite_renderer.flipX = false;
        }
        else
        {
            if (!left_check.CheckIsBlocked())
                transform.position -= new Vector3(speed_move, 0, 0);
        }
        move_audio.Play();
        Vector3 position = transform.position;
        position.x = (float)System.Math.Round(position.x / 0.2f) * 0.2f;
        position.y = (float)System.Math.Round(position.y / 0.2f) * 0.2f;
        transform.position = position;
    }


    public void Quit()
    {
        Application.Quit();
    }
}
