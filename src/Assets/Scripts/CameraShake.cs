/*
 * Shakes the local position with a coroutine while isPlaying is set and elapsed is below Duration,
 * then puts the object back where the shake began. The shaking flag keeps a second coroutine from
 * starting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//相机震动：isPlaying 时震动 Duration 秒，按 RotationDamper 减弱，然后回到原位
public class CameraShake : MonoBehaviour {

	public bool isPlaying;
	public float Duration = 1f;
	public float RotationDamper = 1f;
	public float magnitude = 0.2f;
	private float elapsed;
	private bool shaking;

	/// <summary>
	/// PlayShake does not reset elapsed, so a later shake ends at once unless this is called first.
	/// </summary>
	public void allow_to_shake(){
		elapsed = 0f;
	}

	public void PlayShake(){
		if (!shaking) {
			StartCoroutine (shake ());
		}
	}

	IEnumerator shake(){
		shaking = true;
		Vector3 origin = transform.localPosition;
		while (isPlaying && elapsed < Duration) {
			// The shake weakens as time passes: magnitude 0.2 and RotationDamper 1 give 0.2 at the
			// start and 0.1 after one second.
			float power = magnitude / (1f + RotationDamper * elapsed);
			transform.localPosition = origin + new Vector3 (Random.Range (-power, power), Random.Range (-power, power), 0);
			elapsed += Time.deltaTime;
			yield return null;
		}
		transform.localPosition = origin;
		isPlaying = false;
		shaking = false;
	}
}
