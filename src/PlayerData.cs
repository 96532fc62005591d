/*
 * Keeps one save profile alive across scene loads, stored as UTF-8 JSON in Persist.period under
 * the persistent data path. Awake publishes the singleton, and Start loads the file or falls back
 * to a fresh profile. Once the profile is loaded, Update adds unscaled play time to it.
 * SavedData's counters save through the singleton on each change, and the profile is also written
 * when the app loses focus. A byte-array form lets another store's copy replace the local one only
 * while nothing has been played locally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;





public class PlayerData : MonoBehaviour
{

    public SavedData _SavedData;
    public SavedData SavedDataGPG;

    public bool profileLoaded;
    public static PlayerData Instance { get; set; }
    public bool withSavedGame;

    // Use this for initialization
    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        LoadPlayerProfile();
    }

    // Update is called once per frame
    void Update()
    {
        if (profileLoaded)
        {
            _SavedData.unscaledPlayTime += Time.unscaledDeltaTime;
        }
    }

    public void SavePlayerProfile()
    {
        byte[] bytes = Encoding.UTF8.GetBytes(JsonUtility.ToJson(_SavedData));
        // File.Create truncates any existing file, so each save replaces the whole profile.
        FileStream file = File.Create(Application.persistentDataPath + "/Persist.period");
        file.Write(bytes, 0, bytes.Length);
        file.Close();
    }

    public void LoadPlayerProfile()
    {
        if (File.Exists(Application.persistentDataPath + "/Persist.period"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/Persist.period", FileMode.Open);
            StreamReader reader = new StreamReader(file, Encoding.UTF8);
            try
            {
                _SavedData = JsonUtility.FromJson<SavedData>(reader.ReadToEnd());
            }
            catch (Exception)
            {
                // Unreadable JSON ends up as a fresh profile rather than an error.
                _SavedData = null;
            }
            file.Close();

            if (_SavedData == null)
            {
                _SavedData = new SavedData();
            }
        }
        else
        {
            _SavedData = new SavedData();


        }


        profileLoaded = true;

    }

    public byte[] ProfileToByteArray()
    {
        return Encoding.UTF8.GetBytes(JsonUtility.ToJson(_SavedData));
    }

    public SavedData ByteArrayToProfile(byte[] Data)
    {
        if (Data != null && Data.Length > 0)
        {
            SavedDataGPG = JsonUtility.FromJson<SavedData>(Encoding.UTF8.GetString(Data));
            CompareData(SavedDataGPG);
            return SavedDataGPG;
        }
        // With null or empty input the previously received copy is returned, which is null if none
        // was ever received.
        return SavedDataGPG;
    }

    public void CompareData(SavedData PSD)
    {
        // Only a profile with no recorded play is overwritten, and the adopted copy is written to
        // disk at once.
        if (_SavedData.hasPlayed == false)
        {
            _SavedData = PSD;
            SavePlayerProfile();
        }
        else
        {

        }


    }

    void OnApplicationFocus(bool focus)
    {
        if (focus == false)
        {
            SavePlayerProfile();
        }
        else
        {

        }
    }

}

[System.Serializable]
public class SavedData
{

    public double unscaledPlayTime;


    public List<int> deathInStage;
    public List<float> timeInStage;
    public bool isPurchasing;
    public bool hasPlayed;
    public bool isCompleted;


    public SavedData()
    {
        deathInStage = new List<int>();
        timeInStage = new List<float>();
        isPurchasing = false;
        // Both lists start with 30 zeroed slots, so stage IDs 0 to 29 are valid; any other ID
        // throws in the list indexer.
        for (int a = 0; a < 30; a++)
        {
            deathInStage.Add(0);



        }

        for (int b = 0; b < 30; b++)
        {

            timeInStage.Add(0);

        }
    }



    public void ReportTimeInStage(int stageID, float time)
    {
        hasPlayed = true;
        timeInStage[stageID] += time;
        PlayerData.Instance.SavePlayerProfile();
    }

    public void Increment(int stageID)
    {
        hasPlayed = true;
        deathInStage[stageID]++;
        PlayerData.Instance.SavePlayerProfile();
    }

    public TimeSpan GetTimeFormattedNoConvert()
    {


        float totalTime = 0;
        foreach (float i in timeInStage)
        {
            totalTime += i;
        }



        // Sums the per-stage seconds: for example, 30.5 and 90 give 120.5, which is 2 minutes 0.5
        // seconds.
        return TimeSpan.FromSeconds(totalTime);


    }


    public int GetAllDeaths()
    {
        int totalDeaths = 0;

        foreach (int i in deathInStage)
        {
            totalDeaths += i;
        }

        return totalDeaths;
    }

    /// <summary>
    /// Raises the flag and saves it, like Increment and ReportTimeInStage.
    /// </summary>
    public void DoPurchase()
    {
        // The save runs even if the flag was already set.
        if (isPurchasing == false)
        {
            isPurchasing = true;
        }
        PlayerData.Instance.SavePlayerProfile();

    }

}
