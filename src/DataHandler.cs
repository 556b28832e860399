/*
 * Persists game progress and settings in Unity's PlayerPrefs, one key per value. Booleans are
 * written as the strings "True" or "False" and read back with Convert.ToBoolean. Counts, scores
 * and stars are stored as ints. Per-level values use keys built as "Level" + number + suffix. Each
 * getter reads the same key that its matching setter writes.
 */
using UnityEngine;
using System;

//********Save Game*********

public static class DataHandler {

    //****first time running****
    //for tutorial

    public static bool GetFirstTimeRuningStatus()
    {
        try
        {
            // PlayerPrefs.GetString returns an empty string for an unset key, and
            // Convert.ToBoolean rejects that with an exception.
            return Convert.ToBoolean(PlayerPrefs.GetString("FirstTimeRuning"));
        }
        catch
        {
            // Any parse failure, including a key that was never written, counts as a first run.
            return true;
        }
    }

    public static void SetFirstTimeRunningStatus(bool pbStatus)
    {
        // Once "False" is stored, the getter stops falling back to true.
        PlayerPrefs.SetString("FirstTimeRuning", pbStatus == true? "True" : "False");
    }

    //****golden ball****
   
    public static int GetGoldenBallCollected()
    {
        // GetInt returns 0 for an unset key, so a new save reads zero here and in the other int
        // getters.
        return PlayerPrefs.GetInt("GoldenBallCollected");
    }

    public static void SetGoldenBallCollected(int piCount)
    {
        PlayerPrefs.SetInt("GoldenBallCollected", piCount);
    }

    public static bool GetLevelGoldenBallCollected(int piLevel)
    {
        // There is no catch here, so the key must already hold "True" or "False" (any case) or
        // Convert.ToBoolean throws. For level 3 the key is "Level3GoldenBallCollected", with no
        // separator.
        return Convert.ToBoolean(PlayerPrefs.GetString("Level" + piLevel + "GoldenBallCollected"));
    }

    public static void SetLevelGoldenBallCollected(int piLevel, bool pbStatus)
    {
        PlayerPrefs.SetString("Level" + piLevel + "GoldenBallCollected", pbStatus == true? "True" : "False");
    }

    //****score****

    public static int GetLevelBestScore(int piLevel)
    {
        return PlayerPrefs.GetInt("Level" + piLevel + "BestScore");
    }

    public static void SetLevelBestScore(int piLevel, int piScore)
    {
        // This overwrites the stored value unconditionally, so any comparison with the previous
        // best belongs to the caller.
        PlayerPrefs.SetInt("Level" + piLevel + "BestScore", piScore);
    }

    //**********Music And Sound***********
    //_Sound

    public static bool GetSoundStatus()
    {
        // The same precondition as the per-level golden ball flag applies: the key must be set
        // before it is read.
        return Convert.ToBoolean(PlayerPrefs.GetString("SoundStatus"));
    }

    public static void SetSoundStatus(bool pbStatus)
    {
        PlayerPrefs.SetString("SoundStatus", pbStatus == true? "True" : "False");
    }

    //_Music

    public static bool GetMusicStatus()
    {
        return Convert.ToBoolean(PlayerPrefs.GetString("MusicStatus"));
    }

    public static void SetMusicStatus(bool pbStatus)
    {
        PlayerPrefs.SetString("MusicStatus", pbStatus == true? "True" : "False");
    }

    //********LevelLocked***********
    //LevelComplete

    public static int GetLevelCompleted()
    {
        return PlayerPrefs.GetInt("LevelCompleted");
    }

    public static void SetLevelCompleted(int piLevel)
    {
        PlayerPrefs.SetInt("LevelCompleted", piLevel);
    }

    public static int GetLevelStar(int piLevel)
    {
        return PlayerPrefs.GetInt("Level" + piLevel + "Star");
    }

    public static void SetLevelStar(int piLevel, int piStarCount)
    {
        PlayerPrefs.SetInt("Level" + piLevel + "Star", piStarCount);
    }

    //AdsRemoved

    public static bool GetAdsRemoved()
    {
        return Convert.ToBoolean(PlayerPrefs.GetString("AdsRemoved"));
    }

    public static void SetAdsRemoved(bool pbAdsRemoved)
    {
        PlayerPrefs.SetString("AdsRemoved", pbAdsRemoved == true? "True" : "False");
    }

    //LevelLocked

    public static bool GetLevelLocked()
    {
        return Convert.ToBoolean(PlayerPrefs.GetString("LevelLocked"));
    }

    public static void SetLevelLocked(bool pbLevelLocked)
    {
        PlayerPrefs.SetString("LevelLocked", pbLevelLocked == true? "True" : "False");
    }
}
