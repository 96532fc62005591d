/*
 * Tracks the current play session across scene loads: unscaled time elapsed while started, total
 * and per-stage death counts, and the session count. Deaths by stage are also forwarded to the
 * saved profile, which writes itself to disk. reportToUnityAnalytics sends the session's non-zero
 * stage deaths and play time as one custom event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class PlayerPersistntData : MonoBehaviour
{

    public List<int> sessionDeaths;

    public float timePlayed;

    public int todayAvailableStages = 14;

    public int totalDeath;
    public int sessionTotalDeath;

    public int sessions;

    public bool isStarted;

    public bool isFromGame;
    public static PlayerPersistntData Instance { get; set; }
    // Use this for initialization
    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

        if (isStarted)
        {

            // Unscaled time keeps counting while the time scale is zero, and StartGame and
            // StopGame do not clear it; only ResetSession does.
            timePlayed += Time.unscaledDeltaTime;

        }
    }

    public void StartGame()
    {
        isStarted = true;
        isFromGame = true;
    }

    public float StopGame()
    {
        isStarted = false;

        return timePlayed;
    }

    public void ResetSession()
    {

        sessionDeaths = new List<int>();

        // Session slots are fixed at 14 stages, fewer than the 30 the saved profile keeps.
        for (int a = 0; a < 14; a++)
        {

            sessionDeaths.Add(0);
        }


        isStarted = false;

        sessions++;

        sessionTotalDeath = 0;

        timePlayed = 0;
    }

    public void RecordDeath()
    {
        totalDeath++;
        sessionTotalDeath++;


    }

    public void RecordDeath(int stageID)
    {
        totalDeath++;
        sessionTotalDeath++;
        incrementSessionDeath(stageID);

        PlayerData.Instance._SavedData.Increment(stageID);

    }

    public void ReportTimeToSaveData(int stageID, float _time)
    {

        PlayerData.Instance._SavedData.ReportTimeInStage(stageID, _time);

    }

    public void Reset()
    {
        sessionDeaths = new List<int>();

        for (int a = 0; a < 14; a++)
        {
            sessionDeaths.Add(0);
        }
    }

    public void incrementSessionDeath(int stageID)
    {

        // Needs ResetSession or Reset to have filled the list first, and a stageID from 0 to 13.
        sessionDeaths[stageID]++;
    }

    public void reportToUnityAnalytics()
    {

        Dictionary<string, object> data = new Dictionary<string, object>();
        for (int i = 0; i < sessionDeaths.Count; i++)
        {

            if (sessionDeaths[i] > 0)
            {

                // Only stages with deaths get a key; for example, three deaths in stage 1 alone
                // yield one entry named for stage 1 with value 3.
                data.Add("Stage Deaths : " + i.ToString(), sessionDeaths[i]);
            }

        }


        data.Add("Play Session : ", timePlayed);

        try
        {
            Analytics.CustomEvent("Game Over Total Death Data", data);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);

        }
    }

    static bool zero(int z)
    {
        if (z == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    static bool One(int o)
    {
        if (o == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }



}
