/*
 * Keeps the last center_2 object this trigger has entered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//管道中间点：记录管道所在的格子
public class center_it : MonoBehaviour
{
	public GameObject tip_name;//管道所在的格子（center_2）
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "center_2")
		{
			tip_name = other.gameObject;
		}
	}
}
