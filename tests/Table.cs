using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as play/ does, on fresh PlayerPrefs, and drives it with the start's typed commands.
/// </summary>
public abstract class Table
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs.json");
	protected GameControl gc;

	protected Table()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
	}

	/// <summary>
	/// Scene 1 at once: the login scene's wait has a test of its own.
	/// </summary>
	protected GameControl Start(bool debug = false)
	{
		Player.Start(debug);
		Engine.LoadLevel(1);
		Run("wait 0.1");
		return gc = GameControl.gameControl;
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Player.Execute(line);
	}

	protected static void Click(Component c)
	{
		Run("click " + c.gameObject.GetInstanceID());
	}

	protected static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		}
		finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected void Tap(CardBase card)
	{
		Click(card);
		for (int i = 0; i < 100 && !gc.isWin && !(gc.Clickable() && Tops().TrueForAll(c => c.state == CardBase.State.ide && c.clickable)); i++)
			Run("wait 0.02");
	}

	protected List<CardBase> Tops()
	{
		List<CardBase> tops = gc.cardAnchorList.ConvertAll(a => a.GetTopCard());
		tops.Add(gc.cardDraw.GetTopCard());
		tops.RemoveAll(c => c == null);
		return tops;
	}

	protected int OnSites()
	{
		return gc.cardSiteList.Sum(s => s.cardStack.Count);
	}

	/// <summary>
	/// Plays a deal of the deals file: a top card that a site takes, else a draw.
	/// </summary>
	protected void PlayUntil(Func<bool> done)
	{
		for (int i = 0; i < 300 && !done(); i++) {
			CardSlot site = null;
			Tap(Tops().Find(c => Singleton<MoveRule>.Instance.SmartMoveSite(c, c.slot, ref site)) ?? gc.cardDeck.GetTopCard());
		}
	}

	/// <summary>
	/// Starts on a saved game: the slots given, the others empty.
	/// </summary>
	protected GameControl Resume(string gameType, Dictionary<string, string> slots)
	{
		Dictionary<string, string> save = new Dictionary<string, string> {
			["gameLine"] = "0-13", ["gameType"] = gameType, ["gameDateTime"] = DateTime.Today.Ticks.ToString(),
			["CardDeck"] = "[]", ["CardDraw"] = "[]", ["MoveHistory"] = "[]",
			["Stats"] = "{\"score\":300,\"moves\":60,\"timeElapse\":100}",
		};
		for (int i = 0; i < 11; i++)
			save[i < 4 ? "CardSite_" + i : "CardAnchor_" + (i + 2)] = "[]";
		foreach (var slot in slots)
			save[slot.Key] = slot.Value;
		File.WriteAllText(prefs, JsonSerializer.Serialize(save));
		return Start();
	}

	/// <summary>
	/// Every card on the sites but the Kings of the suits given, which lie face up on the first columns.
	/// </summary>
	protected GameControl ResumeNearWin(string gameType, params int[] kings)
	{
		Dictionary<string, string> slots = new Dictionary<string, string>();
		for (int suit = 0; suit < 4; suit++)
			slots["CardSite_" + suit] = "[" + Items(Enumerable.Range(1, kings.Contains(suit) ? 12 : 13).Select(r => (suit, r)), true) + "]";
		for (int i = 0; i < kings.Length; i++)
			slots["CardAnchor_" + (6 + i)] = "[" + Items(new[] { (kings[i], 13) }, true) + "]";
		return Resume(gameType, slots);
	}

	protected static string Items(IEnumerable<(int suit, int rank)> cards, bool flip)
	{
		return string.Join(",", cards.Select(c => "{\"suit\":" + c.suit + ",\"rank\":" + c.rank + ",\"flip\":" + (flip ? "true" : "false") + "}"));
	}

	protected static CardBase Card(CardSlot slot, int fromTop = 0)
	{
		return slot.cardStack[slot.cardStack.Count - 1 - fromTop];
	}
}
