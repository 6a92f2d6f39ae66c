/*
 * Button handlers for the tutorial and help scenes: reloading the current one, going to the first
 * level or the main menu, changing a label, and playing a pipe animation after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class pipe_anim : MonoBehaviour
{
	public void retry()
	{
		if (SceneManager.GetActiveScene().name=="how_to_play")
		{
			SceneManager.LoadScene("how_to_play");
		}
		else
		{
			// Any scene other than how_to_play reloads setting_help.
			SceneManager.LoadScene("setting_help");
		}
	}
	public void go_to_game()
	{
		// The Java activity handle is rebuilt on every press; Random.Range(0, 2) gives 0 or 1, so
		// mLoadAds is called on about half of them.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (UnityEngine.Random.Range(0, 2) == 1) {jo.Call("mLoadAds",false,"scence");}
		SceneManager.LoadScene("lvl_0");
	}

	public void main_menu()
	{
		SceneManager.LoadScene("main_menu");
	}
	public void change_lbl_txt()
	{
		if (SceneManager.GetActiveScene().name=="how_to_play")
		{
			// The label changes only in the how_to_play scene.
			GameObject.Find("go_to_game_txt").GetComponent<Text>().text="گرفتم";
		}
	}
	IEnumerator pipe_anim_step_b_step()
	{
		yield return new WaitForSeconds(1);
		GameObject.Find("pipe").GetComponent<Animator>().Play("pipes_anim");
	}
}
