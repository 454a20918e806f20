/*
 * Receives an SDK callback's type and message and only logs them.
 */
using UnityEngine;

namespace Meta
{
	internal class MetaSdkCallback
	{
		public MetaSdkCallback ()
		{
		}

		public void GetOnInvokeGame (int type, string msg)
		{
			Debug.Log ("MetaSdkCallback type = " + type + " , msg = " + msg);
		}
	}
}
