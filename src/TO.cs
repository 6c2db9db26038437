using UnityEngine;
using Assets.Scripts.Logic;

/// <summary>
/// The level's character. Win finishes the scene, unlocks the next one and saves; a repeat changes
/// nothing. RoleData holds scenes only, so the level ids are not stored.
/// </summary>
public class TO : MonoBehaviour
{
    public bool end;

    public void Win(int sceneid, int unlock_sceneid, int levelid, int unlock_levelid)
    {
        RoleMgr role = RoleMgr.Instance;
        if (role.CheckSceneFinished(sceneid))
            return;
        role.roledata.unlock_unfinish_scenes.Remove(sceneid);
        role.roledata.unlock_finish_scenes.Add(sceneid);
        if (!role.CheckSceneUnlock(unlock_sceneid) && !role.CheckSceneFinished(unlock_sceneid))
            role.roledata.unlock_unfinish_scenes.Add(unlock_sceneid);
        DataSave.Save();
    }
}
