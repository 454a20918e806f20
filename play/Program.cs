using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the game and runs its frames; one typed command a line, until quit or the end of the input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Player.Start(args.Contains("--debug"));
		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null)
				lines.Add(line);
			lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();
		while (!lines.IsCompleted) {
			if (!lines.TryTake(out string line, 15))
				Engine.Frame();
			else if (line.Trim() == "quit")
				break;
			else
				Player.Execute(line);
		}
		Player.Execute("quit");
	}
}
