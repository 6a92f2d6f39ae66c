/*
 * Keeps the recent world positions of the object in points, oldest first, with their times in a
 * parallel list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//水流的尾迹：保留最近 lifeTime 秒经过的点
public class trail : MonoBehaviour {

	public float lifeTime = 1f;
	public bool pausing;
	public List<Vector3> points = new List<Vector3> ();
	private List<float> times = new List<float> ();

	void Update () {
		if (pausing) {
			return;
		}
		points.Add (transform.position);
		times.Add (Time.time);
		// Both lists are trimmed together so that each index matches. While pausing is set,
		// nothing is added and nothing expires.
		while (times.Count > 0 && Time.time - times [0] > lifeTime) {
			points.RemoveAt (0);
			times.RemoveAt (0);
		}
	}
}
