using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable()]
public class Tutorial_Triggers : MonoBehaviour
{
	public GameObject TutorialLeft;
	public GameObject TutorialRight;

	public void Start()
	{
		TutorialLeft = GameObject.Find("TutorialLeft");
		TutorialRight = GameObject.Find("TutorialRight");
	}

	/// <summary>
	/// The trigger's role comes from its object name. Each branch advances TC only from an expected
	/// step, so entering out of order changes nothing.
	/// </summary>
	public void OnTriggerEnter(Collider hit)
	{
		// If this is the first trigger in level
		if (transform.name == "Trigger1") {
			// If the colliding object is the player and the tutorial is at step 2
			if (hit.gameObject.tag == "Player" && Tutorial.TC == 2) Tutorial.TC = 3;
		}// End First Collider Check
		else if (transform.name == "TriggerFloor"){
			// Landing from 3.75 returns the step to 3.5. Leaving the floor at 3.5 sets 3.75, so
			// 3.75 means the player is off the floor.
			if (hit.gameObject.tag == "Player") {
				if (Tutorial.TC == 3) Tutorial.TC = 3.5f;
				else if (Tutorial.TC == 3.75f) Tutorial.TC = 3.5f;
			}// End check gameobject
		}// End Floor Trigger Enter check
		else if (transform.name == "Trigger2") {
			// Trigger2 only advances while the player is off the floor after step 3.5.
			if (hit.gameObject.tag == "Player" && Tutorial.TC == 3.75f) Tutorial.TC = 4;
		}// End Second Collider Check
		else if (transform.name == "Trigger3") { // Start third Collider Check
			if (hit.gameObject.tag == "Player") {
				// First Fuel Block Check
				if (Tutorial.TC == 7) Tutorial.TC = 8;

				// The left hint is hidden here at any step.
				TutorialLeft.guiText.enabled = false;
			}
		}// End third Collider Check
		else if (transform.name == "Trigger4") { // Start fourth Collider Check
			if (hit.gameObject.tag == "Player") TutorialRight.guiText.enabled = false;
		}// End fourth Collider Check
		else if (transform.name == "ArrowTrigger") {
			// The left hint shows for steps 5.5 to 8 and the right hint for steps 9 to 11.
			if (hit.gameObject.tag == "Player")
				if (Tutorial.TC == 5.5f || Tutorial.TC == 6 || Tutorial.TC == 6.5f || Tutorial.TC == 8)
					TutorialLeft.guiText.enabled = true;
				else if (Tutorial.TC == 9 || Tutorial.TC == 9.5f || Tutorial.TC == 10 || Tutorial.TC == 10.5f || Tutorial.TC == 11)
					TutorialRight.guiText.enabled = true;
		}
	}// End OnTriggerEnter

	public void OnTriggerStay(Collider hit)
	{
		if (transform.name == "Trigger3") {
			if (hit.gameObject.tag == "Player" && Tutorial.TC == 7) {
			}
		}
	}

	public void OnTriggerExit(Collider hit)
	{
		if (transform.name == "TriggerFloor") {
			if (hit.gameObject.tag == "Player" && Tutorial.TC == 3.5f) Tutorial.TC = 3.75f;
		}// End Player Check
		else if (transform.name == "ArrowTrigger") {
			if (hit.gameObject.tag == "Player")
				if (Tutorial.TC == 8) TutorialLeft.guiText.enabled = false;
				else if (Tutorial.TC == 11) TutorialRight.guiText.enabled = false;
		}
	}

	public IEnumerator WaitThenDestroy(object step)
	{
		yield return new WaitForSeconds(1);
		// step must hold a boxed float; it becomes the new step after one second.
		Tutorial.TC = RuntimeServices.UnboxSingle(step);
	}// End WaitThenDestroy
}
