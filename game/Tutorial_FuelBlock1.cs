/*
 * When the player enters at tutorial step 7, the step becomes 8 after a one-second wait.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable()]
public class Tutorial_FuelBlock1 : MonoBehaviour {
	public void OnTriggerEnter(Collider hit)  {
		if (hit.gameObject.tag == "Player" && Tutorial.TC == 7) StartCoroutine(WaitTrig());
	}

	public IEnumerator WaitTrig()  {
		yield return new WaitForSeconds(1);
		Tutorial.TC = 8;
	}
}
