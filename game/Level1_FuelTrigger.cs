/*
 * At tutorial step 10.5, a player entering this trigger starts a one-second wait.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable()]
public class Level1_FuelTrigger : MonoBehaviour {
	public void OnTriggerEnter(Collider hit)  {
		if (hit.gameObject.tag == "Player" && Tutorial.TC == 10.5f) StartCoroutine(WaitTrig());
	}

	public IEnumerator WaitTrig()  {
		// After the wait, FuelBlock2 is destroyed and the step advances to 11.
		yield return new WaitForSeconds(1);
		Destroy(GameObject.Find("FuelBlock2"));
		Tutorial.TC = 11;

	}
}
