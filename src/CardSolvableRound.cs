using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Parses one deal line. Groups are split by '|', and cards within a group by spaces. Empty groups
/// stay as empty lists.
/// </summary>
public class CardSolvableRound
{
	public List<List<CardSolvableItem>> cardList = new List<List<CardSolvableItem>>();
	public CardSolvableRound(string line) {
		string[] sa = line.Split(new char[]{'|'});
		foreach(string s in sa) {
			string s2 = s.Trim();
			List<CardSolvableItem> foo = new List<CardSolvableItem>();
			string[] s3a = s2.Split(new char[]{' '});
			foreach (string item in s3a) {
				if (!string.IsNullOrEmpty(item))
					foo.Add(new CardSolvableItem(item));
			}
			cardList.Add(foo);
		}
	}
}
	
public class CardSolvableItem {
	public CardBase.Suit suit;
	public int rank;
	public CardSolvableItem(string s) {
		// Each token is two numbers joined by '-', suit then rank. A token without '-' or with
		// non-numeric parts throws.
		string[] sa = s.Split(new char[]{'-'});
		int sIndex = int.Parse(sa[0]);
		int rIndex = int.Parse(sa[1]);
		suit = (CardBase.Suit)TranslateIxveTorSuit(sIndex);
		rank = rIndex;
	}

	/// <summary>
	/// Maps the data's suit numbers to CardBase.Suit values as 0→2, 1→1, 2→3 and 3→0. Any other
	/// input gives 0.
	/// </summary>
	private int TranslateIxveTorSuit(int s) {
		int suit = 0;
		switch (s) {
		case 0:
			suit = 2;
			break;
		case 1:
			suit = 1;
			break;
		case 2:
			suit = 3;
			break;
		case 3:
			suit = 0;
			break;
		}
		return suit;
	}
}
