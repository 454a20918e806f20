/*
 * Keeps two persistent score records, both stored as JSON through GameSaveData: scoreDataList,
 * with every finished game and the newest first, and day7Status, a window of seven daily entries
 * holding each day's best score. InitData runs on Awake. It loads the window and resets both
 * records when today is not in the window or an earlier day in it has a score of zero.
 * SetTodayScore records a game, and the getters build ranked views. Dates are compared as strings
 * in the 'yyyy-M-d' format, so Today and ResetData must use the same format.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

public class ScoreData {
	public int score;
	public int moves;
	public int time;
	public string date;
	public ScoreData() {
	}

	public string ToString() {
		return "ScoreData date = " + date + ", score = " + score;
	}
}

public class ScoreStats : Singleton<ScoreStats> {
	public List<ScoreData> scoreDataList = new List<ScoreData>();
	public List<ScoreData> day7Status = new List<ScoreData>();

	void Awake() {
		InitData();
	}

	private string Today() {
		return System.DateTime.Now.ToString ("yyyy-M-d");
	}
	
	/// <summary>
	/// Builds a fresh window that starts today and runs six days ahead, all scores zero. It then
	/// saves the window and an emptied game list, so the history of finished games is lost too.
	/// </summary>
	private void ResetData() {
		day7Status.Clear ();
		for (int i = 0; i < 7; i++) {
			System.DateTime d = System.DateTime.Now.AddDays (i);
			ScoreData scoreData = new ScoreData ();
			scoreData.date = d.ToString ("yyyy-M-d");
			scoreData.score = 0;
			scoreData.time = 0;
			scoreData.moves = 0;
			day7Status.Add (scoreData);
		}

		string jday7Status = JsonConvert.SerializeObject (day7Status);
		Debug.Log ("ResetData day7Status json = " + jday7Status);
		Singleton<GameSaveData>.Instance.Save ("day7Status", jday7Status);

		scoreDataList.Clear ();
		string jscoreDataList = JsonConvert.SerializeObject (scoreDataList);
		Debug.Log ("ResetData scoreDataList json = " + jscoreDataList);
		Singleton<GameSaveData>.Instance.Save ("scoreDataList", jscoreDataList);
	}

	private void InitData() {
		string jday7Status = Singleton<GameSaveData>.Instance.Load("day7Status");
		if (string.IsNullOrEmpty (jday7Status)) {
			ResetData ();
		} else {
			day7Status = JsonConvert.DeserializeObject<List<ScoreData>> (jday7Status);
		}

		string today = Today ();
		bool found = false;
		bool miss = false;
		// Walks forward from the window's first day. A zero-score day met before today counts as
		// missed. For example, if the window started three days ago and the day before yesterday
		// scored 0, it resets.
		for (int i = 0; i < day7Status.Count; i++) {
			if (day7Status [i].date == today) {
				found = true;
				break;
			} else if (day7Status [i].score == 0) {
				miss = true;
				break;
			}
		}
		Debug.Log ("ScoreStats found = " + found + ", miss = " + miss);
		// A missing today, such as after the seventh day has passed, also resets the window and
		// the game list.
		if (miss || found == false) {
			ResetData ();
		} else {
			string jScoreDataList = Singleton<GameSaveData>.Instance.Load("scoreDataList");
			Debug.Log ("jScoreDataList = " + jScoreDataList);
			if (!string.IsNullOrEmpty (jScoreDataList)) {
				scoreDataList = JsonConvert.DeserializeObject<List<ScoreData>> (jScoreDataList);
			}
		}

		Debug.Log ("===== scoreDataList ");
		foreach (ScoreData scoreData in scoreDataList) {
			Debug.Log (scoreData.ToString ());
		}
		Debug.Log ("===== scoreDataList end");

		Debug.Log ("===== day7Status ");
		foreach (ScoreData scoreData in day7Status) {
			Debug.Log (scoreData.ToString ());
		}
		Debug.Log ("===== day7Status end");
	}

	public void SetTodayScore(int score, int moves, int time) {
		Debug.Log ("SetTodayScore score " + score + ", moves = " + moves);
		string today = Today ();
		ScoreData scoreData = new ScoreData ();
		scoreData.date = today;
		scoreData.moves = moves;
		scoreData.score = score;
		scoreData.time = time;
		// Inserting at the front keeps the newest games first, which GetTodayTopScore relies on.
		scoreDataList.Insert (0, scoreData);
		string jscoreDataList = JsonConvert.SerializeObject (scoreDataList);
		Singleton<GameSaveData>.Instance.Save ("scoreDataList", jscoreDataList);

		for (int i = 0; i < day7Status.Count; i++) {
			// Only a better score replaces the day's best, and the window is saved only in that
			// case.
			if (day7Status [i].date == today && score > day7Status [i].score) {
				day7Status [i].score = score;
				string jday7Status = JsonConvert.SerializeObject (day7Status);
				Singleton<GameSaveData>.Instance.Save ("day7Status", jday7Status);
				break;
			}
		}
	}

	public List<ScoreData> GetTodayTopScore() { // 排行榜
		List<ScoreData> result = new List<ScoreData>();
		string today = Today ();
		// Stops at the first entry not dated today, so only the leading run of today's games is
		// collected. It then sorts them by score, highest first.
		foreach (ScoreData scoreData in scoreDataList) {
			if (scoreData.date != today) {
				break;
			}
			result.Add (scoreData);
		}

		if (result.Count > 0) {
			result.Sort (delegate(ScoreData x, ScoreData y) {
				return y.score.CompareTo (x.score);
			});
		}

		return result;
	}

	public List<ScoreData> Get7DaysTopScore() {  // 排行榜
		List<ScoreData> result = new List<ScoreData>();
		if (day7Status.Count > 0) {
			// Sorts a copy so the order of day7Status is kept. The entries themselves are still
			// shared.
			result.AddRange (day7Status);
			result.Sort (delegate(ScoreData x, ScoreData y) {
				return y.score.CompareTo (x.score);
			});
		}
		return result;
	}

	/// <summary>
	/// Returns the live window entry, so editing it changes day7Status. Returns null when today is
	/// not in the window.
	/// </summary>
	public ScoreData GetTodayHighScore() {  // 今日最高分
		string today = Today ();
		foreach (ScoreData scoreData in day7Status) {
			if (today == scoreData.date) {
				return scoreData;
			}
		}
		return null;
	}

	public List<ScoreData> Get7DaysStatus() {  // 近7日状态
		return day7Status;
	}
}
