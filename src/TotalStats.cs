/*
 * Keeps lifetime statistics separately for draw-1 and draw-3 modes, each saved as JSON under its
 * own key. Awake loads both records and creates and saves zeroed ones when a key is empty.
 * SetGameStats updates one mode's record after a game and saves it. The IsNewBest methods compare
 * a result against that record, and GetTotalStats merges both modes. Throughout, a best moves or
 * best time of 0 means nothing has been recorded yet, so minimums skip zeros. Mode 1 selects
 * draw-1 and any other value selects draw-3.
 */
using Newtonsoft.Json;
using UnityEngine;

public class TotalStats : Singleton<TotalStats>
{
    #region private header
    public class Stats
    {
        public int gamePlayed;
        public int gameWon;
        public int winningStreak;
        public bool lastGameResult;
        public int bestMoves;
        public int bestScore;
        /// <summary>
        /// Not set in the constructor, so it starts at the int default of 0.
        /// </summary>
        public int bestTime;
        public int cumulativeScore;

        public Stats()
        {
            gamePlayed = 0;
            gameWon = 0;
            winningStreak = 0;
            lastGameResult = false;
            bestMoves = 0;
            bestScore = 0;
            cumulativeScore = 0;
        }

        public string ToString()
        {
            return "Stats gamePlayed = " +  gamePlayed + ",gameWon = " + gameWon + ",winningStreak = " + winningStreak +
            ",lastGameResult = " + lastGameResult + ",bestMoves = " + bestMoves + ",bestScore = " + bestScore +
            ",bestTime = " + bestTime + ",cumulativeScore = " + cumulativeScore;
        }

        public string WinPercentage()
        {
            // Checking gameWon first also covers gamePlayed 0, so the division below never divides
            // by zero.
            if(gamePlayed == 0 || gameWon == 0){
                return "0%";
            }
            // For example, 3 wins out of 7 rounds to 0.4286, which is shown as roughly 42.86%.
            return (System.Math.Round((float)gameWon / gamePlayed,4)*100).ToString()+"%";
        }

        public string BestTime()
        {
            if (bestTime == 0)
            {
                // 0 means no winning time has been recorded. Otherwise Utils.FormatTime formats
                // the seconds.
                return "--:--";
            }
            return Utils.FormatTime(bestTime);
        }
    }

    #endregion
    public Stats draw1ModelStats = null;
    public Stats draw3ModelStats = null;

    void Awake()
    {
        string data = Singleton<GameSaveData>.Instance.Load("draw1ModelStats");
        // An empty or missing save starts that mode fresh and writes the zeroed record back
        // immediately.
        if (string.IsNullOrEmpty(data))
        {
            ResetDraw1Data();
        }
        else
        {
            draw1ModelStats = JsonConvert.DeserializeObject<Stats>(data);
        }
        string data2 = Singleton<GameSaveData>.Instance.Load("draw3ModelStats");
        if (string.IsNullOrEmpty(data2))
        {
            ResetDraw3Data();
        }
        else
        {
            draw3ModelStats = JsonConvert.DeserializeObject<Stats>(data2);
        }
    }

    public Stats GetTotalStats()
    {
        Stats stats = new Stats();
        stats.gamePlayed = draw1ModelStats.gamePlayed + draw3ModelStats.gamePlayed;
        stats.gameWon = draw1ModelStats.gameWon + draw3ModelStats.gameWon;
        // The combined streak is the larger of the two per-mode streaks, not their sum.
        stats.winningStreak = draw1ModelStats.winningStreak > draw3ModelStats.winningStreak ? 
            draw1ModelStats.winningStreak : draw3ModelStats.winningStreak;
        // This takes the minimum of the two, but a 0 means no record. For example, 0 and 95 first
        // give 0, and the fallback below gives 95. If both are 0 the result stays 0.
        stats.bestMoves = draw1ModelStats.bestMoves < draw3ModelStats.bestMoves?
            draw1ModelStats.bestMoves : draw3ModelStats.bestMoves;
        if (stats.bestMoves == 0) // one mode has no saved value
        {
            stats.bestMoves = System.Math.Max(draw1ModelStats.bestMoves, draw3ModelStats.bestMoves);
        }
        stats.bestScore = draw1ModelStats.bestScore > draw3ModelStats.bestScore ? 
            draw1ModelStats.bestScore : draw3ModelStats.bestScore;
        
        // This is a minimum that ignores zeros. If only one mode has a time, that time is used. If
        // both have one, the smaller wins. If neither has one, the result is 0.
        if (draw1ModelStats.bestTime == 0 && draw3ModelStats.bestTime != 0)
        {
            stats.bestTime = draw3ModelStats.bestTime;
        }
        else if (draw1ModelStats.bestTime != 0 && draw3ModelStats.bestTime == 0)
        {
            stats.bestTime = draw1ModelStats.bestTime;
        }
        else if (draw1ModelStats.bestTime != 0 && draw3ModelStats.bestTime != 0)
        {
            stats.bestTime = draw1ModelStats.bestTime < draw3ModelStats.bestTime ? 
                draw1ModelStats.bestTime : draw3ModelStats.bestTime;
        }
        else
        {
            stats.bestTime = 0;
        }
            
        stats.cumulativeScore = draw1ModelStats.cumulativeScore + draw3ModelStats.cumulativeScore;
        return stats;
    }

    private void ResetDraw1Data()
    {
        draw1ModelStats = new Stats();
        string data = JsonConvert.SerializeObject(draw1ModelStats);
        Singleton<GameSaveData>.Instance.Save("draw1ModelStats", data);
    }

    private void ResetDraw3Data()
    {
        draw3ModelStats = new Stats();
        string data = JsonConvert.SerializeObject(draw3ModelStats);
        Singleton<GameSaveData>.Instance.Save("draw3ModelStats", data);
    }

    public void ResetData()
    {
        ResetDraw1Data();
        ResetDraw3Data();
    }

    public Stats GetDraw1Stats()
    {
        return draw1ModelStats;
    }

    public Stats GetDraw3Stats()
    {
        return draw3ModelStats;
    }

    public bool IsNewBestScore(int mode,int score)
    {
        // Every non-1 mode, including invalid values, reads the draw-3 record.
        Stats stats = mode == 1 ? draw1ModelStats : draw3ModelStats;
        Debug.Log("IsNewBestScore mode = " + mode + ", score = " + score + ", stats.bestScore = "+stats.bestScore);
        return score > stats.bestScore;
    }

    public bool IsNewBestMoves(int mode, int moves)
    {
        Stats stats = mode == 1 ? draw1ModelStats : draw3ModelStats;
        Debug.Log("IsNewBestScore mode = " + mode + ", moves = " + moves + ", stats.bestMoves = "+stats.bestMoves);

        // Any move count beats an empty record.
        if (stats.bestMoves == 0) // no save value 
        {
            return true;
        }

        return moves < stats.bestMoves;
    }

    public bool IsNewBestTime(int mode, int time)
    {
        Stats stats = mode == 1 ? draw1ModelStats : draw3ModelStats;
        Debug.Log("IsNewBestScore mode = " + mode + ", time = " + time + ", stats.bestTime = "+stats.bestTime);

        if (stats.bestTime == 0) // no save value 
        {
            return true;
        }
        // Only a strictly faster time counts as a new best.
        return time < stats.bestTime;
    }

    public void SetGameStats(int mode, bool result, int score, int moves, int time)
    {
        Debug.Log("TotalStats SetGameStats mode "+mode+ ", result = "+result+", score = "+score+", moves = "+moves+", time = "+time);
        Stats stats = mode == 1 ? draw1ModelStats : draw3ModelStats;
        // Every call counts as a game played, whether the game was won or lost.
        ++stats.gamePlayed;
        if (result){
            ++stats.gameWon;
        }
        // The streak grows when both this game and the previous one in this mode were won; else a
        // win starts it at one and a loss ends it.
        if(result && stats.lastGameResult)
        {
            ++stats.winningStreak;
        }
        else
        {
            stats.winningStreak = result ? 1 : 0;
        }
        stats.lastGameResult = result;
        // Bests are updated for every game, whatever its result. A zero record takes this game's
        // moves, and after that only a smaller non-zero count replaces it.
        if(stats.bestMoves == 0) // no save value 
        {
            stats.bestMoves = moves;
        }
        if (moves != 0 && stats.bestMoves > moves)
        {
            stats.bestMoves = moves;
        }
        // A zero best score takes this game's score, and after that only a higher score replaces
        // it.
        if (stats.bestScore == 0)
        {
            stats.bestScore = score;
        }
        if (score > stats.bestScore)
        {
            stats.bestScore = score;
        }
        // Best time follows the same rule as best moves: fill an empty record, then keep the
        // smaller non-zero value.
        if(stats.bestTime == 0) // no save value 
        {
            stats.bestTime = time;
        }
        if(time != 0 && stats.bestTime > time)
        {
            stats.bestTime = time;
        }
        stats.cumulativeScore += score;

        // Only the updated mode's record is saved, under the key that Awake reads back.
        string data = JsonConvert.SerializeObject(stats);
        if(mode == 1)
        {
            Singleton<GameSaveData>.Instance.Save("draw1ModelStats", data);   
        }
        else
        {
            Singleton<GameSaveData>.Instance.Save("draw3ModelStats", data);   
        }
    }
}
