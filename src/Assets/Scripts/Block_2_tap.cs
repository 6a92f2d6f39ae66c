/*
 * Breaks the tile whose name water_det.click_2 holds. A block_2 tile becomes a block on the first
 * tap; a block is hidden, loses its collider and plays block_sound on the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//点击瓷砖：block_2 点两次，block 点一次就碎
public class Block_2_tap : MonoBehaviour {

	public Way_manager water_det;

	public void Break_block(){
		GameObject block = GameObject.Find (water_det.click_2);
		// A tile with any other tag is left unchanged.
		if (block.tag == "block_2") {
			block.tag = "block";
		} else if (block.tag == "block") {
			block.GetComponent<Renderer> ().enabled = false;
			block.GetComponent<Collider> ().enabled = false;
			GameObject.Find ("block_sound").GetComponent<AudioSource> ().Play ();
		}
	}
}
