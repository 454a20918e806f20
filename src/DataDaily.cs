using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Daily challenge scores by date, saved through GameSaveData. A day with no score is unsolved.
/// </summary>
public class DataDaily : Singleton<DataDaily>
{
    private Dictionary<string, int> scores;

    public string saveDataName
    {
        get { return "DataDaily"; }
    }

    public int allTimeCrown
    {
        get { return scores.Count; }
    }

    void Awake()
    {
        string data = Singleton<GameSaveData>.Instance.Load(saveDataName);
        scores = string.IsNullOrEmpty(data) ? new Dictionary<string, int>() : JsonConvert.DeserializeObject<Dictionary<string, int>>(data);
    }

    public int GetScore(int year, int month, int day)
    {
        int score;
        scores.TryGetValue(year + "-" + month + "-" + day, out score);
        return score;
    }

    public bool Solved(int year, int month, int day)
    {
        return GetScore(year, month, day) > 0;
    }

    public int GetCompleteCount(int year, int month)
    {
        int count = 0;
        for (int day = 1; day <= DateTime.DaysInMonth(year, month); day++)
        {
            if (Solved(year, month, day))
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// True when the score is higher than that of every day of the month.
    /// </summary>
    public bool TopScoreInMonth(int year, int month, int score)
    {
        for (int day = 1; day <= DateTime.DaysInMonth(year, month); day++)
        {
            if (GetScore(year, month, day) >= score)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Keeps the best score of the day.
    /// </summary>
    public void SetTodayScore(int year, int month, int day, int score)
    {
        if (score > GetScore(year, month, day))
        {
            scores[year + "-" + month + "-" + day] = score;
            Singleton<GameSaveData>.Instance.Save(saveDataName, JsonConvert.SerializeObject(scores));
        }
    }
}
