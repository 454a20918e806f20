/*
 * Parses one text line into groups of cards: '|' splits the groups, spaces split the tokens, and
 * each token in the form 'suit-rank' becomes a CardSolvableItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardSolvableRound
{
	public List<List<CardSolvableItem>> cardList = new List<List<CardSolvableItem>>();
	public CardSolvableRound(string line) {
		string[] groups = line.Split(new char[]{'|'});
		foreach(string group in groups) {
			List<CardSolvableItem> items = new List<CardSolvableItem>();
			string[] tokens = group.Trim().Split(new char[]{' '});
			foreach (string item in tokens) {
				// Skips empty tokens left by extra spaces, so a blank group still adds an empty
				// list.
				if (!string.IsNullOrEmpty(item))
					items.Add(new CardSolvableItem(item));
			}
			cardList.Add(items);
		}
	}
}
	
public class CardSolvableItem {
	public CardBase.Suit suit;
	public int rank;
	public CardSolvableItem(string s) {
		string[] parts = s.Split(new char[]{'-'});
		int sIndex = int.Parse(parts[0]);
		int rIndex = int.Parse(parts[1]);
		suit = (CardBase.Suit)TranslateIndexToSuit(sIndex);
		rank = rIndex;
	}

	/// <summary>
	/// Remaps the suit index: 0→2, 1→1, 2→3, 3→0. Any other value gives 0.
	/// </summary>
	private int TranslateIndexToSuit(int s) {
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
