using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The deals: the lines of Resources/SolvableData, each in CardSolvableRound's format, read on first
/// use.
/// </summary>
public class SolvableData
{
	private static SolvableData instance;

	public List<string> lines = new List<string>();

	public static SolvableData Instance {
		get {
			if( instance == null ) {
				instance = new SolvableData();
			}
			return instance;
		}
	}

	private SolvableData() {
		TextAsset data = (TextAsset)Resources.Load("SolvableData");
		foreach( string line in data.text.Split('\n') ) {
			if( line.Trim().Length > 0 ) {
				lines.Add(line.Trim());
			}
		}
	}
}
