/*
 * Tracks the current game's score, move count and play time as a singleton, and converts them to
 * and from JSON. Play time is the seconds banked in timeElapse plus the live interval since
 * startTime. Pause banks the live interval, StartCounting opens a new one, and the first AddMoves
 * while paused starts the clock. The time property formats the total as mm:ss or hh:mm:ss, and
 * returns the last formatted string while paused or before counting starts. The scoring methods
 * change score and return the amount applied.
 */
using UnityEngine;
using Newtonsoft.Json;

public class Stats : Singleton<Stats>
{
    /// <summary>
    /// Cached display string, refreshed by UpdateTime and FromJsonString.
    /// </summary>
    string lastFormatTime = null;

    public string saveDataName
    {
        get { return "Stats"; }
    }

    public int score{get;private set;}
	public int moves{ get;private set;}
	public int timeElapse{ get;private set;}

	/// <summary>
	/// Unix time in seconds when counting last started. 0 means it has not started since Reset.
	/// </summary>
	private int startTime = 0;
	public string time {
		get {
			if (startTime == 0) {
				return lastFormatTime;
			}
			if (pause) {
				return lastFormatTime;
			}
			UpdateTime ();
			return lastFormatTime;
		}
	}

	public bool pause {
		get;
		private set;
	}

	void Awake()
	{
		Reset ();
	}
		
	void UpdateTime()
	{	
        // For example, a total of 3725 s gives hour 1, minu 125/60 = 2 and second 5, shown as
        // "01:02:05". A total of 125 s shows as "02:05".
        int timeAdd = Utils.GetUnixTime() - startTime;
		timeAdd += timeElapse;

        int hour = timeAdd / 3600;

        int minu = timeAdd % 3600;
        minu = minu / 60;

        int second = timeAdd % 60;

        if (hour == 0)
        {
            lastFormatTime = string.Format("{0:D2}:{1:D2}", minu, second);
        }
        else
        {
            lastFormatTime = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minu, second);
        }	
	}

    public class StatsData
    {
        public int score;
        public int moves;
        public int timeElapse;
    }

    public string ToJsonString()
    {
        StatsData data = new StatsData();
        data.moves = moves;
        data.score = score;
        data.timeElapse = timeElapse;
        return JsonConvert.SerializeObject(data);
    }

    public void FromJsonString(string data)
    {
        StatsData d = JsonConvert.DeserializeObject<StatsData>(data);

        // The display is rebuilt from the loaded seconds alone. startTime and pause are left as
        // they were.
        lastFormatTime = "00:00";
        moves = d.moves;
        score = d.score;
        timeElapse = d.timeElapse;
        int timeAdd = timeElapse;

        int hour = timeAdd / 3600;

        int minu = timeAdd % 3600;
        minu = minu / 60;

        int second = timeAdd % 60;

        if (hour == 0)
        {
            lastFormatTime = string.Format("{0:D2}:{1:D2}", minu, second);
        }
        else
        {
            lastFormatTime = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minu, second);
        }
        Debug.Log ("Stats FromJsonString moves = " + moves + ", score = " + score + ", timeElapse = "+ timeElapse + ", lastFormatTime = "+lastFormatTime);
    }

    public void AddMoves()
    {
        // The first move made while paused restarts the clock.
        if (pause) {
            StartCounting();
        }
		moves++;
    }

	public int Move2Site()
	{
		score+=10;
		return 10;
	}

	public void MinusScore(int s)
	{
		score-=s;
		// Score is clamped at zero, so a penalty larger than the score leaves 0.
		if (score < 0)
		{
			score = 0;
		}
	}

	public int MoveOutSite()
	{
		score-=10;
		if(score<0){
			score=0;
		}
		return -10;
	}
	public int FlipCard()
	{
		score+=5;
		return 5;
	}

	public int DrawCard()
	{
		score+=5;
		return 5;
	}

	public void StartCounting()
	{
		startTime = Utils.GetUnixTime ();
		pause = false;
	}

    public void SetWin()
    {
        Debug.Log ("SetWin score = "+score+", (300/timeElapse) * 30 = "+(300/timeElapse) * 30);
		// Both terms use integer division. For example, timeElapse 100 and moves 104 give 3*80 +
		// 0*300 = 240, and any move count above 52 adds nothing from the second term.
		score+= 300 / timeElapse * 80 + 52 / moves * 300;
        // Scores are submitted only when socialSignedIn returns 1. The time is submitted in
        // milliseconds.
        if(Singleton<MelroRexAndroid>.Instance.socialSignedIn() == 1)
        {
            Singleton<MelroRexAndroid>.Instance.submitScore(Singleton<MelroRexAndroid>.Instance.scoreLeaderBoard, score);
            Singleton<MelroRexAndroid>.Instance.submitScore(Singleton<MelroRexAndroid>.Instance.movesLeaderBoard, moves);
            Singleton<MelroRexAndroid>.Instance.submitScore(Singleton<MelroRexAndroid>.Instance.timeLeaderBoard, timeElapse * 1000);
        }
    }

    public void Pause()
    {	
		if (startTime != 0 && !pause) {
			// Banks the interval since the last StartCounting into timeElapse, once.
			timeElapse += Utils.GetUnixTime () - startTime;
		}

		pause = true;
	}

    public void Reset()
    {
        // After Reset the clock is paused with no start time, so time shows "00:00" until
        // StartCounting.
        pause = true;
        score = 0;
        moves = 0;
        startTime = 0;
		timeElapse = 0;
        lastFormatTime = "00:00";
    }
}
