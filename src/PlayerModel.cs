/*
 * Keeps one process-wide PlayerData loaded from a JSON file in persistentDataPath, with a second
 * backup file as a fallback. Create must run before instance or NewSave are used: it builds the
 * instance and then either reads save.bin or starts a new save. Read falls back to the backup on a
 * null parse or any exception, and then to NewSave, and brings saves from another logic version up
 * to CURRENT_LOGIC_VERSION. Save writes the current Data back to save.bin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

//Implement Singleton Design Pattern
public class PlayerModel
{
    /// <summary>
    /// Null until Create has run.
    /// </summary>
    public static PlayerModel instance
    {
        get
        {
            return m_Instance;
        }
    }
    protected static PlayerModel m_Instance = null;
    protected string saveFile = string.Empty;
    public PlayerData Data { get; protected set; }

 public const int CURRENT_LOGIC_VERSION = 1;

    public static void Create()
    {
        if (m_Instance == null)
        {
            m_Instance = new PlayerModel();
            m_Instance.saveFile = Application.persistentDataPath + "/save.bin";
            Debug.Log("Save file : " + m_Instance.saveFile);
            if (File.Exists(m_Instance.saveFile))
            {
                m_Instance.Read();
            }
            else
            {
                // NewSave fills Data only in memory; nothing reaches disk until Save is called.
                NewSave();
            }
        }
    }

    public static void NewSave()
    {
        // A fresh save starts with skin key "0" unlocked, 500 aiGold and the current logic
        // version.
        m_Instance.Data = new PlayerData
        {
            unlockedSkins = new List<string>
            {
                "0"
            },
            aiGold = 500,
            logicVerion = CURRENT_LOGIC_VERSION
        };
    }

    public void Read()
    {
        try
        {
            string json = File.ReadAllText(saveFile);
            m_Instance.Data = JsonUtility.FromJson<PlayerData>(json);
            // Unreadable or empty JSON falls back to the backup; a good read refreshes the backup
            // when it can be written, so it holds the last valid load.
            if (m_Instance.Data == null)
            {
                LoadFromBackup();
            }
            else
            {
                SaveToBackup();
            }

            // A save from another logic version is stamped current and topped up to 500 plus 600
            // per aiRankLevel: at level 3 the floor is 2300, so 1000 gold becomes 2300 while 3000
            // stays.
            if(m_Instance.Data.logicVerion != CURRENT_LOGIC_VERSION){
                m_Instance.Data.logicVerion = CURRENT_LOGIC_VERSION;

                int goldRequire = 500 + m_Instance.Data.aiRankLevel * 600;
                if(goldRequire > m_Instance.Data.aiGold){
                    m_Instance.Data.aiGold = goldRequire;
                }
            }
        }
        catch (Exception e)
        {
            // An exception anywhere above, including in the version step, replaces Data from the
            // backup, and that load skips the version top-up.
            LoadFromBackup();
        }
    }

    private void SaveToBackup()
    {
        var fileBackup = Application.persistentDataPath + "/save_backup.bin";
        string json2 = JsonUtility.ToJson(Data);
        try
        {
            File.WriteAllText(fileBackup, json2);
        }
        catch (Exception e)
        {
            // A backup that cannot be written keeps the one before; the loaded data stays.
        }
    }

    private void LoadFromBackup()
    {
        var fileBackup = Application.persistentDataPath + "/save_backup.bin";
        // Data is not null once this returns: a failed backup read or a null parse calls NewSave,
        // and a missing backup keeps any Data already set, or starts a new save if there is none.
        if (File.Exists(fileBackup))
        {
            try
            {
                string json = File.ReadAllText(fileBackup);
                m_Instance.Data = JsonUtility.FromJson<PlayerData>(json);

            }
            catch (Exception e)
            {
                NewSave();
            }
        }

        if (m_Instance.Data == null)
        {
            NewSave();
        }
        

    }

    /// <summary>
    /// File errors from this write reach the caller, and the backup file is not touched here.
    /// </summary>
    public void Save()
    {
        string json = JsonUtility.ToJson(Data);
        File.WriteAllText(saveFile, json);
    }


}

/// <summary>
/// Saved and loaded with JsonUtility; logicVerion drives the gold top-up in Read.
/// </summary>
[Serializable]
public class PlayerData
{
    public List<string> unlockedSkins = new List<string>();
    /// <summary>
    /// Defaults to the skin key that NewSave unlocks.
    /// </summary>
    public string lastSelectedSkin = "0";
    public List<StatData> upgradedStats = new List<StatData>();
    public int coin;
    public int hextech;

    public int aiRankPoint;
    public int aiRankLevel;
    public int aiGold;

    public int continiousFail;

    public List<int> aiBuilds = new List<int>();

    public List<bool> passedAiRank3 = new List<bool>();
    public List<bool> passedAiRank5 = new List<bool>();

    public int rp;

    public int logicVerion;

}
