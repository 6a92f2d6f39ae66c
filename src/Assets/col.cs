/*
 * Records the last Pipe or full_pipe that enters the trigger; nothing here clears loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//备用位置p2：记录到达这里的管道
public class col : MonoBehaviour
{
	public string Pipe_name;//在备用位置的管道
	public bool loaded;//管道刚到达
	void OnTriggerEnter(Collider other)
	{
		if (other.tag=="Pipe"|other.tag=="full_pipe")
		{
			Pipe_name = other.name;
			loaded = true;
		}
	}
}
