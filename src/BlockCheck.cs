using UnityEngine;

/// <summary>
/// A probe beside or under the walker: blocked when a 2D collider covers its position, dangling
/// when none does.
/// </summary>
public class BlockCheck : MonoBehaviour
{
    public bool CheckIsBlocked()
    {
        return Physics2D.OverlapPoint(transform.position) != null;
    }

    public bool CheckDangling()
    {
        return !CheckIsBlocked();
    }
}
