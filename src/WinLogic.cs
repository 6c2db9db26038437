/*
 * Each frame, when to_transform is within 0.1 units of this goal, it turns on the enter and win
 * effects, sets to_logic.end and calls to_logic.Win with the scene and level ids. Otherwise it
 * hides the enter effect.
 */
using UnityEngine;

public class WinLogic : MonoBehaviour
{
    public Transform to_transform;
    public TO to_logic;
    public GameObject enter_effect;
    public GameObject win_effect;
    public int sceneid;
    public int unlock_sceneid;
    public int levelid;
    public int unlock_levelid;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Vector2.Distance(to_transform.position, transform.position) < 0.1)
        {
            enter_effect.SetActive(true);
            win_effect.SetActive(true);
            to_logic.end = true;
            to_logic.Win(sceneid, unlock_sceneid,levelid,unlock_levelid);
        }
        else
        {
            enter_effect.SetActive(false);
        }
    }
}
