/*
 * Forces the renderer's shared material to a fixed render queue, in edit mode as well; optionally
 * this runs only once in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIRenderQueue : MonoBehaviour
{
	public bool runOnlyOnce = false;
	public int renderQueue = 3000;

	void Start () { Update(); }

	void Update ()
	{
		if (renderer != null && renderer.sharedMaterial != null)
			renderer.sharedMaterial.renderQueue = renderQueue;

		if (runOnlyOnce && Application.isPlaying)
			enabled = false;
	}
}
