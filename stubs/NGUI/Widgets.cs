// Small working replacement for the NGUI widgets that the game calls (no registry serves NGUI): each
// keeps what it shows and prints it for the start's screen.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
}

public class UISprite : UIWidget
{
	public string spriteName;

	public override string ToString() { return "sprite " + spriteName; }
}

public class UILabel : UIWidget
{
	public string text;

	public override string ToString() { return "\"" + text + "\""; }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	public override string ToString() { return "texture " + (mainTexture == null ? "none" : mainTexture.name); }
}

public class UIPanel : MonoBehaviour
{
	public int depth;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 640;
}

public class UIProgressBar : MonoBehaviour
{
	public float value;

	public override string ToString() { return "bar " + value.ToString("0.00"); }
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// Nothing scrolls on the console screen, so there is no offset to take back.
	/// </summary>
	public void ResetPosition()
	{
	}
}

/// <summary>
/// Lays its active children out in rows of maxPerLine cells in the Update after repositionNow is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
	public float cellWidth = 100f;
	public float cellHeight = 100f;
	public int maxPerLine = 4;

	void Update()
	{
		if (!repositionNow)
			return;
		repositionNow = false;
		int i = 0;
		for (int c = 0; c < transform.childCount; c++) {
			Transform child = transform.GetChild(c);
			if (!child.gameObject.activeSelf)
				continue;
			child.localPosition = new Vector3(i % maxPerLine * cellWidth, -(i / maxPerLine) * cellHeight, 0f);
			i++;
		}
	}
}

public class UITable : UIGrid
{
}

public class UIAtlas : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();

	public string GetSprite(string name)
	{
		return spriteNames.Contains(name) ? name : null;
	}
}

public static class NGUITools
{
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent) {
			T found = t.GetComponent<T>();
			if (found != null)
				return found;
		}
		return null;
	}
}
