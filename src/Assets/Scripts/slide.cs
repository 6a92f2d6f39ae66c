/*
 * Holds a single number that other scripts read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class slide : MonoBehaviour {

	public int timer;//本关额外秒数，加到倒计时
}
