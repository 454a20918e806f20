/*
 * Touches SolvableData.Instance, waits two seconds, then loads scene index 1.
 */
using UnityEngine;
using System.Collections;

public class LoginScene : MonoBehaviour {

	IEnumerator Start () {
        yield return SolvableData.Instance;
        yield return new WaitForSeconds(2f);
        Application.LoadLevel(1);
	}
}
