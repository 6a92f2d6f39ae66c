/*
 * Moves two switch transforms toward a pair of waypoints on each physics step while the
 * Way_manager allows changes. Start binds the waypoint arrays to the scene objects p1 and p2 in
 * crossed order and shrinks the tagged point and water-way markers. The click handler moves p1
 * onto the clicked pipe and, when loop_move_cycle_of_Pipes_out is set, starts a timed coroutine.
 * That coroutine swaps the targets, rebinds the switches to x and y and stops movement.
 * FixedUpdate also re-enables the mirror-switch colliders once each time col.loaded is raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pipe_out : MonoBehaviour
{
	public Way_manager Water_Detect;//检测水状态
	public col col;
	protected Vector3 currentHeading_out;//转子朝向
	protected Vector3 targetHeading_out,targetHeading_out_b;//目标航向
	protected Vector3 currentHeading_out_b;//管道腿的朝向
	/// <summary>
	/// Both arrays hold p1 and p2 in opposite order, so at any index Switch_A heads to one point
	/// and Switch_B to the other; Start overwrites whatever the inspector set.
	/// </summary>
	public Transform[] waypoints_pipes_out = new Transform[2];
	public Transform[] waypoints_pipes_in = new Transform[2];
	public Transform Switch_A,Switch_B;//旋转器开关的变换
	/// <summary>
	/// Shared index into both waypoint arrays: 0 sends A toward p1 and B toward p2, and 1 swaps
	/// them.
	/// </summary>
	public int targetwaypoint_pipes_out;
	public float switch_speed=1f,bounce_pipe=1f;//转换速度
	public bool loop_move_cycle_of_Pipes_out;
	//存储管道点的坐标
	public float x,y,z;
	public GameObject[] pipes_points;
	public GameObject[] pipes_water_way;
	void Start()
	{
		//转子朝向
		currentHeading_out = Switch_A.forward;
		currentHeading_out_b = Switch_B.forward;
		//活动航点
		waypoints_pipes_out[0] = GameObject.Find("p1").transform;
		waypoints_pipes_out[1] = GameObject.Find("p2").transform;
		waypoints_pipes_in[0] = GameObject.Find("p2").transform;
		waypoints_pipes_in[1] = GameObject.Find("p1").transform;
		//查看管点
		pipes_points = GameObject.FindGameObjectsWithTag("point");
		for (int i = 0; i < pipes_points.Length; i++)
		{
			// Point markers get 0.47 on x and y and water-way markers 0.2, keeping z at 1.
			pipes_points[i].transform.localScale = new Vector3(0.47f,0.47f,1);
		}
		pipes_water_way = GameObject.FindGameObjectsWithTag("Water_Way");
		for (int i = 0; i < pipes_water_way.Length; i++)
		{
			pipes_water_way[i].transform.localScale = new Vector3(0.2f,0.2f,1);
		}
	}
	void FixedUpdate()
	{
		if (Water_Detect.allow_to_change)
		{
			// The heading is not normalized, so the distance moved per step grows with the
			// heading's length, which the Lerp below pulls toward the vector to the waypoint;
			// inside FixedUpdate Time.deltaTime is the fixed step length.
			Switch_A.position += currentHeading_out * Time.deltaTime * switch_speed;//AB方向
			Switch_B.position += currentHeading_out_b * Time.deltaTime * switch_speed;//CD方向
			//点在物体到达航点之前检查
			targetHeading_out = waypoints_pipes_out[targetwaypoint_pipes_out].position - Switch_A.position;
			// Blends the heading a fraction bounce_pipe * dt toward the target: with bounce_pipe 1
			// and dt 0.02, a heading of (1,0,0) and a target of (0,1,0) give (0.98,0.02,0).
			currentHeading_out= Vector3.Lerp(currentHeading_out, targetHeading_out, bounce_pipe * Time.deltaTime);
			targetHeading_out_b = waypoints_pipes_in[targetwaypoint_pipes_out].position - Switch_B.position;
			currentHeading_out_b= Vector3.Lerp(currentHeading_out_b, targetHeading_out_b, bounce_pipe * Time.deltaTime);
		}
		//重新启用镜像开关的碰撞体
		if (col.loaded)
		{
			if (Water_Detect.mirror_swa != null && Water_Detect.mirror_swb != null)
			{
				// Each mirror switch needs at least three children with colliders; clearing
				// col.loaded makes this block run once per raise.
				for (int i = 0; i < 3 ; i++)
				{
					Water_Detect.mirror_swa.GetChild(i).GetComponent<Collider>().enabled=true;
					Water_Detect.mirror_swb.GetChild(i).GetComponent<Collider>().enabled=true;
					col.loaded = false;
				}
			}
			
		}
	}
	//设置航点到点击的管道
	public void set_waypoint_of_a_to_b()
	{
		// The single | evaluates both tag checks; if Click names no active object, Find returns
		// null and reading its tag throws.
		if (GameObject.Find(Water_Detect.Click).tag=="Pipe"|GameObject.Find(Water_Detect.Click).tag=="full_pipe")
		{
			x = GameObject.Find (Water_Detect.Click).transform.position.x;
			y = GameObject.Find (Water_Detect.Click).transform.position.y;
			z = GameObject.Find (Water_Detect.Click).transform.position.z;
			//设置p1到管道坐标
			GameObject.Find("p1").transform.position = new Vector3(x,y,z);
			if (loop_move_cycle_of_Pipes_out)
			{
				StartCoroutine(time_of_move());			
			}
		}
		

	}
	IEnumerator time_of_move()
	{
		// Index 1 sends Switch_A toward p2 and Switch_B toward p1 for the 0.3 s wait.
		targetwaypoint_pipes_out=1;	
		// Clearing the flag at once keeps further clicks from starting a second coroutine while
		// this one runs.
		loop_move_cycle_of_Pipes_out = false;
		yield return new WaitForSeconds (0.3f);
		GameObject.Find("p1").GetComponent<Collider>().enabled = true;
		Switch_A.GetComponent<Collider>().enabled = true;
		Switch_B.GetComponent<Collider>().enabled = true;
		GameObject.Find("p1").tag="Center";
		// The switches are rebound to x and y, but both heading fields keep their old values, so
		// the new switches start with those headings when movement resumes.
		Switch_A = GameObject.Find("x").transform;
		Switch_B = GameObject.Find("y").transform;
		loop_move_cycle_of_Pipes_out = false;
		// Stops the movement block in FixedUpdate until the Way_manager sets the flag again.
		Water_Detect.allow_to_change=false;
		yield return new WaitForSeconds (0.2f);
		// Restores the index so the next run starts with A toward p1.
		targetwaypoint_pipes_out=0;	
	}
}
