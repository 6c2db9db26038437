/*
 * Tracks which scenes have been unlocked and finished, and saves that progress as JSON in data.txt
 * under the app's persistent data path. RoleMgr is a lazily created singleton that holds the live
 * RoleData, and DataSave reads and writes that object through RoleMgr.Instance. Init must run
 * before progress is read. It loads the file, or when the file is absent it creates it, unlocks
 * scene 11 and saves. Reset puts progress back in that same starting state.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

namespace Assets.Scripts.Logic
{
    public class Platform
    {
        public static PLATFORM platform = PLATFORM.PC;
    }


    /// <summary>
    /// JsonUtility only serializes classes marked Serializable and writes their public fields, so
    /// both lists reach the file.
    /// </summary>
    [Serializable]
    public class RoleData
    {
        public List<int> unlock_unfinish_scenes = new List<int>();  //解锁了但未完成的场景
        public List<int> unlock_finish_scenes = new List<int>();    //已完成的场景
    }

    public static class DataSave
    {
        public readonly static string filepath = Application.persistentDataPath + "/data.txt";

        public static void Save()
        {
            string json = JsonUtility.ToJson(RoleMgr.Instance.roledata);
            File.WriteAllText(filepath, json);
        }

        public static bool LoadFile()
        {
            if (File.Exists(filepath))
            {
                string json = File.ReadAllText(filepath);
                // Replaces the whole RoleData object, so any reference still held to the previous
                // object no longer reflects saved progress.
                RoleMgr.Instance.roledata = JsonUtility.FromJson<RoleData>(json);

                return true;
            }
            else
            {
                FileInfo file = new FileInfo(filepath);
                if (!file.Exists)
                {
                    StreamWriter sw = file.CreateText();
                    sw.Close();
                    sw.Dispose();
                }
                // False tells Init that default progress must be seeded and written.
                return false;
            }
        }
    }


    public class RoleMgr
    {
        private static RoleMgr instance;
        public static RoleMgr Instance
        {
            get
            {
                if (instance == null)
                    instance = new RoleMgr();
                return instance;
            }
        }

        public RoleData roledata = new RoleData();

        /// <summary>
        /// Set once Init finishes. TOSelect checks it, and because the singleton is static, the
        /// save loads only once per run.
        /// </summary>
        public bool init = false;

        public bool CheckSceneFinished(int id)
        {
            return roledata.unlock_finish_scenes.Contains(id);
        }

        public bool CheckSceneUnlock(int id)
        {
            return roledata.unlock_unfinish_scenes.Contains(id);
        }

        public void Init()
        {
            if(!DataSave.LoadFile())
            {

                roledata.unlock_unfinish_scenes.Add(11);
                DataSave.Save();
            }
            init = true;
        }

        public void Reset()
        {
            roledata.unlock_unfinish_scenes.Clear();
            roledata.unlock_finish_scenes.Clear();
            roledata.unlock_unfinish_scenes.Add(11);
            DataSave.Save();
        }


    }


}

public enum BLOCKTYPE
{
    BLACK = 1,
    WHITE = 2
}

namespace Assets.Scripts.Logic
{

    public enum PLATFORM
    {
        PC = 1,
        PHONE = 2,
    }
}
