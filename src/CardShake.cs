/*
 * Passes shake-end and flip-end animation events to callbacks, skipping unset ones.
 */
using UnityEngine;

public class CardShake : MonoBehaviour {
	public Callback cb;
	public Callback flipCB;

	public void OnShakeStop() {
		if( cb != null ) {
			cb();
		}
	}

	public void OnFlipStop() {
		if( flipCB != null ) {
			flipCB();
		}
	}
}
