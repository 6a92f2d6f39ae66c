using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Way_manager : MonoBehaviour {

	/// <summary>
	/// Gates the main tap path in Update that stores the hit object's name in Click (tutorial
	/// steps, gems, circle pipe, pipe swaps). It is cleared during loading, while a gem panel is
	/// open, after the flow speed-up, on a loss and in end_point.
	/// </summary>
	public bool allow_click = true;
	/// <summary>
	/// Gates the separate tap path that writes click_2 and calls b2t.Break_block for "block" and
	/// "block_2" objects. The gem panels leave it set, unlike allow_click, so blocks can still be
	/// broken while a panel is open.
	/// </summary>
	public bool allow_click_2 = true;
	/// <summary>
	/// Leak effect: Start stops it, and lose_time enables its emission and plays it for count_pipe
	/// seconds after the water stalls.
	/// </summary>
	public ParticleSystem ps;
	/// <summary>
	/// This and the ParticleSystems listed after it, up to water_splash_1, have their main module
	/// simulationSpeed lowered by gem_slow_motion and restored five seconds later.
	/// </summary>
	public ParticleSystem blue_fire_0;
	public ParticleSystem blue_fire_1;
	public ParticleSystem circle_bub;
	public ParticleSystem wet_drop_decore;
	public ParticleSystem steam;
	public ParticleSystem ps_bubble;
	public ParticleSystem wet_drop0;
	public ParticleSystem wet_drop1;
	public ParticleSystem wet_drop2;
	public ParticleSystem wet_drop3;
	public ParticleSystem water_splash_0;
	public ParticleSystem water_splash_1;
	/// <summary>
	/// tr.pausing is set while a gem panel is open and cleared when the panel closes; on a loss,
	/// lose_time sets tr.lifeTime to count_pipe.
	/// </summary>
	public trail tr;
	/// <summary>
	/// The water's movement vector. It is not normalized, so its length follows the distance to the
	/// current waypoint: Update moves the water faster when the target is far and slower as it
	/// closes in.
	/// </summary>
	protected Vector3 currentHeading;
	protected Vector3 targetHeading;
	/// <summary>
	/// The five transforms of the pipe the water is in, ordered from the end it entered, so index 4
	/// is always the exit and gets tag "burn". Update treats waypoints_water.Length as the end of a
	/// run and then resets the index to 4, so the array needs exactly five slots for that reset to
	/// land on the exit.
	/// </summary>
	public Transform[] waypoints_water = new Transform[5];
	/// <summary>
	/// The transform that Update moves along the waypoints; its forward vector seeds currentHeading
	/// in Start.
	/// </summary>
	public Transform xform;
	/// <summary>
	/// Name of the last entry trigger handed to allow_t_switch. Update empties it when a run
	/// through a pipe ends, and lose_time reads an empty value as "the water has not entered a next
	/// pipe".
	/// </summary>
	public string point_name;
	/// <summary>
	/// Update compares this with waypoints_water[4].name to tell that the water has crossed the
	/// exit of its current pipe.
	/// </summary>
	public string point_name_extra; // point of channels of burn .
	/// <summary>
	/// Index into waypoints_water, from 0 to 4. allow_t_switch sets it to 0 for each new pipe,
	/// Update advances it as waypoints are reached, and it stays at 4 once a run is over.
	/// </summary>
	public int targetwaypoint_water;
	/// <summary>
	/// Multiplier on the per-frame movement in Update. The gem panels set it to 0, slow motion to
	/// 0.05 and water_flow_speed to 15.
	/// </summary>
	public float speed_water = 0.5f;
	/// <summary>
	/// Value that speed_water is restored to after slow motion or a gem panel. It has no
	/// initializer, so unless set in the Inspector the water stops after those effects end.
	/// </summary>
	public float speed_water_after;
	/// <summary>
	/// Rate of the Lerp in FixedUpdate. With the default 10 and a 0.02 s physics step, t = 0.2, so
	/// the heading moves 20% of the way toward the new target on each step.
	/// </summary>
	public float bounce_water = 10.0f;
	public float bounce_water_after = 10.0f;
	/// <summary>
	/// True while the water is travelling through a pipe. Update sets it once the target index is 0
	/// and clears it after the last waypoint; the index only advances while it is true.
	/// </summary>
	public bool loop_move_cycle_of_Water;
	/// <summary>
	/// Distance within which Update counts the current waypoint as reached; with 0.5, the water has
	/// to come within half a unit.
	/// </summary>
	public float waypointRadius = 0.5f;
	/// <summary>
	/// Stays false until loading_door finishes. Update uses it to gate water motion, the
	/// elapsed-seconds count and the countdown.
	/// </summary>
	public bool loading;
	/// <summary>
	/// Set true when a tap starts a pipe swap, and false when the tapped pipe is the one already
	/// named by pipe_name_place.
	/// </summary>
	public bool allow_to_change;
	/// <summary>
	/// Set by lose_time as soon as it starts, so Update does not start another lose_time on every
	/// frame; cleared when a run through a pipe ends.
	/// </summary>
	public bool deat_time_bool;
	/// <summary>
	/// True for the five seconds of slow motion; lose_time does not declare a loss while it is set.
	/// </summary>
	public bool gem_active;
	/// <summary>
	/// Name of the last object hit through the allow_click path. Start sets it to "Click", which
	/// the pipe-swap check treats as nothing tapped yet. gem_slow_motion finds the tapped gem again
	/// by this name.
	/// </summary>
	public string Click;
	public string click_2;
	/// <summary>
	/// Base seconds for the countdown in timer_of_game; pluse_nom and slide.timer are added to it.
	/// </summary>
	public int timer_of_lvl = 100;
	/// <summary>
	/// Copies of the swap pair, kept so that de_active_col can still reach them 0.1 s after the
	/// swap starts.
	/// </summary>
	public Transform mirror_swa;
	public Transform mirror_swb;
	public Pipe_out p_out;
	public col pipe_name_place;
	public Block_2_tap b2t;
	public CameraShake cam_shak;
	public menu_script menu_scr;
	public slide slide;
	/// <summary>
	/// Bonus seconds added to the countdown; each gem in gem_slow_motion adds 3.
	/// </summary>
	public int pluse_nom;
	/// <summary>
	/// While true, Update stops the up-and-down motion of auto_pup; gem_slow_motion sets it for
	/// five seconds.
	/// </summary>
	public bool Piston;
	/// <summary>
	/// True while a blue or red gem panel is open. Update then stops counting time_extra and stops
	/// starting timer_of_game.
	/// </summary>
	public bool timer_off;
	/// <summary>
	/// Set on reaching the end trigger or pressing the flow speed-up. It stops the countdown and
	/// blocks the stall check and the loss in lose_time.
	/// </summary>
	public bool win;
	/// <summary>
	/// Set when the countdown reaches 0 or lose_time fires. It stops water motion and keeps the end
	/// trigger from counting as a win.
	/// </summary>
	public bool lose;
	/// <summary>
	/// Colour given to the counter text when exactly 10 seconds remain.
	/// </summary>
	public Color32 color_timer;
	/// <summary>
	/// Seconds elapsed since loading finished, counted through Invoke in Update. It is shown on the
	/// result boards and used by the star thresholds in end_point.
	/// </summary>
	public int time_extra;
	/// <summary>
	/// Number of pipes the water has filled. allow_t_switch adds 1 per pipe, except the centre
	/// pieces. It is used for star rating and as the leak duration in lose_time.
	/// </summary>
	public float count_pipe;
	/// <summary>
	/// Index of the loading tip, from 0 to 4, chosen in loading_door.
	/// </summary>
	public int rnd_note;
	// star rate.
	public int circle_count;
	/// <summary>
	/// Index in menu_scr.lvl_name where end_point found this scene; the star-saving branches read
	/// it again.
	/// </summary>
	public int data_counter;
	/// <summary>
	/// This and the five fields after it are star thresholds, set by end_point from the scene name
	/// and menu_scr.lvl_next.
	/// </summary>
	public int time_3;
	public int time_2;
	public int time_1;
	public int pipe_3;
	public int pipe_2;
	public int pipe_1;
	/// <summary>
	/// Set by end_point when this scene is recorded as a new entry; only then is
	/// menu_scr.counter_star_num_lvl increased.
	/// </summary>
	public bool allow_to_count;
	/// <summary>
	/// Objects tagged "center_2". Start moves them to layer 2, which is Unity's built-in Ignore
	/// Raycast layer, so tap raycasts pass through them.
	/// </summary>
	public GameObject [] center_2_point;

	/// <summary>
	/// Vector from the current waypoint to the water, recomputed each frame in Update and compared
	/// with waypointRadius.
	/// </summary>
	private Vector3 offset_way;

	/// <summary>
	/// Sets up the scene before play: layers, depths, UI states and hidden shop pieces. It then
	/// starts loading_door, which later unlocks movement and input.
	/// </summary>
	void Start(){
		win = false;
		// Found by tag once here; objects tagged later are not included.
		center_2_point = GameObject.FindGameObjectsWithTag ("center_2");
		// Placeholder countdown text, shown until the first timer_of_game after loading replaces
		// it.
		GameObject.Find ("counter").GetComponent<Text> ().text = "90";
		GameObject.Find ("again").transform.GetChild (0).GetComponent<Text> ().fontSize = 45;
		for (int c = 0; c < center_2_point.Length; c++) {
			center_2_point [c].layer = 2;
		}

		// Seeds the heading from the water's facing, so the first Lerp in FixedUpdate blends from
		// that direction instead of from zero.
		currentHeading = xform.forward;
		Click = "Click";
		click_2 = "Click";
		// Keeps the leak particles hidden until lose_time plays them.
		ps.Stop ();
		// In every scene except the ten named in this chain, all "full_water" objects are pushed
		// to z = 3.8. The listed scenes keep their authored depth.
		if (SceneManager.GetActiveScene ().name != "lvl_23")
			if (SceneManager.GetActiveScene ().name != "lvl_24")
				if (SceneManager.GetActiveScene ().name != "lvl_32")
					if (SceneManager.GetActiveScene ().name != "lvl_39")
						if (SceneManager.GetActiveScene ().name != "lvl_41")
							if (SceneManager.GetActiveScene ().name != "lvl_45")
								if (SceneManager.GetActiveScene ().name != "lvl_55")
									if (SceneManager.GetActiveScene ().name != "lvl_59")
										if (SceneManager.GetActiveScene ().name != "lvl_67")
											if (SceneManager.GetActiveScene ().name != "lvl_71") {

												f_water_p = GameObject.FindGameObjectsWithTag ("full_water");
												for (int i = 0; i < f_water_p.Length; i++) {
													f_water_p [i].transform.localPosition = new Vector3 (f_water_p [i].transform.localPosition.x, f_water_p [i].transform.localPosition.y, 3.8f);
												}

											}
		// Puts the water at the same z = 3.8 as the filled pipes.
		GameObject.Find ("Water").transform.localPosition = new Vector3 (GameObject.Find ("Water").transform.localPosition.x,GameObject.Find ("Water").transform.localPosition.y, 3.8f);

		// When the menu's particle setting is 1, the first sixteen entries of
		// menu_scr.active_particles are played, so that array must hold at least sixteen.
		if (menu_scr.particles == 1) {
			for (int x = 0; x < 16; x++) {
				menu_scr.active_particles [x].Play ();
			}
		}

		// Runs for about ten seconds. Until it sets loading and the click flags, Update neither
		// moves the water nor accepts taps.
		StartCoroutine (loading_door ());

		// The result-screen buttons get CanvasGroups here and start non-interactable. end_point
		// turns them on after the stars are shown.
		GameObject.Find ("next_again").AddComponent<CanvasGroup>();
		GameObject.Find ("quit").AddComponent<CanvasGroup>();
		GameObject.Find ("again").AddComponent<CanvasGroup>();
		GameObject.Find ("again").GetComponent<CanvasGroup> ().interactable = false;
		GameObject.Find ("next_again").GetComponent<CanvasGroup> ().interactable = false;
		GameObject.Find ("quit").GetComponent<CanvasGroup> ().interactable = false;
		// flow_speed starts dimmed. Update reads its interactable flag before starting lose_time.
		GameObject.Find ("flow_speed").GetComponent<CanvasGroup> ().alpha = 0.7f;

		// shop stuff
		if (GameObject.Find ("sh_5") != null) {
			// A shop piece whose image renderer is off is pushed back to z = 6.5. gem_slow_motion
			// later brings sh_5 or sv_2 forward to 3.8 and enables its renderer and collider, and
			// a red gem does the same for cul_1.
			if (GameObject.Find ("sh5_img").GetComponent<MeshRenderer> ().enabled == false)
				GameObject.Find ("sh_5").transform.position = new Vector3 (GameObject.Find ("sh_5").transform.position.x, GameObject.Find ("sh_5").transform.position.y, 6.5f);
		}
		if (GameObject.Find ("sv_2") != null) {
			if (GameObject.Find ("sv_2").transform.GetChild (3).GetComponent<MeshRenderer> ().enabled == false)
				GameObject.Find ("sv_2").transform.position = new Vector3 (GameObject.Find ("sv_2").transform.position.x, GameObject.Find ("sv_2").transform.position.y, 6.5f);
		}
		if (GameObject.Find ("cul_1") != null) {
			if (GameObject.Find ("cul_1").transform.GetChild (3).GetComponent<MeshRenderer> ().enabled == false)
				GameObject.Find ("cul_1").transform.position = new Vector3 (GameObject.Find ("cul_1").transform.position.x, GameObject.Find ("cul_1").transform.position.y, 6.5f);
		}
	}

	/// <summary>
	/// Update calls Invoke on this once per frame while loading and timer_off is false. The first
	/// queued call increments time_extra, and CancelInvoke drops every later one still queued.
	/// Example: calls queued at 5.00 s, 5.02 s and so on; the first fires at 6.00 s and the rest
	/// are dropped, and the next frame queues one for about 7.0 s. So the count rises about once
	/// per second.
	/// </summary>
	void timer_sett_extra(){
		time_extra++;
		CancelInvoke ("timer_sett_extra");
	}

	/// <summary>
	/// Wipes saved progress: the level counter, all eighty name and star slots (keys lvl_key0 to
	/// lvl_key79 and star_key0 to star_key79) and lvl_next, both in menu_scr and in PlayerPrefs.
	/// </summary>
	public void zero(){
		menu_scr.counter_star_num_lvl = 0;
		PlayerPrefs.SetInt ("cnt_lvl", menu_scr.counter_star_num_lvl);
		for (int z = 0; z < 80; z++) {
			menu_scr.lvl_name [z] = string.Empty;
			menu_scr.count_stars [z] = 0;
			PlayerPrefs.SetString ("lvl_key" + z.ToString (), menu_scr.lvl_name [z]);
			PlayerPrefs.SetInt ("star_key" + z.ToString (), menu_scr.count_stars [z]);
		}
		menu_scr.lvl_next = 0;
		PlayerPrefs.SetInt ("lvls", menu_scr.lvl_next);
	}

	/// <summary>
	/// Loading sequence: a tip for 4 s, then the door and mission panel for 1 s plus 5 s, then play
	/// begins. Input and movement are off throughout, and the pipe colliders are switched on
	/// partway through.
	/// </summary>
	IEnumerator loading_door(){
		loading = false;
		allow_click = false;
		allow_click_2 = false;

		// The int overload of Random.Range excludes the upper bound, so the result is 0 to 4, one
		// for each case below.
		rnd_note = Random.Range (0, 5);
		switch (rnd_note) {

		case 0:
			{
				// The switch sets note_txt to one of five fixed tip strings, one for each value of
				// rnd_note.
				GameObject.Find ("note_txt").GetComponent<Text> ().text = "每关水流速度是不一样的。";
				break;
			}
		case 1:
			{
				GameObject.Find ("note_txt").GetComponent<Text> ().text = "玩法教程可在设置或者主菜单中查看。";
				break;
			}
		case 2:
			{
				GameObject.Find ("note_txt").GetComponent<Text> ().text = "这些管道被连接在一起，最后连接到出口，启动水流加速按钮。";
				break;
			}
		case 3:
			{
				GameObject.Find ("note_txt").GetComponent<Text> ().text = "可以通过点击来揭开瓷砖，瓷砖后面可能有损坏的管道。";
				break;
			}
		case 4:
			{
				GameObject.Find ("note_txt").GetComponent<Text> ().text = "任务和时间在发电站左面板中有提示， 时间耗完则失败。";
				break;
			}

		}

		// Shows the tip alone for four seconds before the loading animation starts.
		yield return new WaitForSeconds (4f);
		GameObject.Find ("loading").GetComponent<Animator> ().Play ("loading");
		GameObject.Find ("door").GetComponent<AudioSource> ().Play ();

		// Pipe colliders are switched on only here. Before this, a tap raycast cannot hit a "Pipe"
		// object to start a swap.
		pipes_free = GameObject.FindGameObjectsWithTag ("Pipe");
		for (int c = 0; c < pipes_free.Length; c++) {
			pipes_free [c].GetComponent<Collider> ().enabled = true;
		}
		yield return new WaitForSeconds (1f);
		GameObject.Find ("panel_mission").GetComponent<Animator> ().Play ("panel_mission");
		GameObject.Find ("counter_start").GetComponent<Animator> ().Play ("cnt_counter");
		// Render queue 3500 is later than Unity's default transparent queue (3000), so "end" is
		// drawn after standard transparent objects.
		GameObject.Find ("end").GetComponent<Renderer> ().material.renderQueue = 3500;
		yield return new WaitForSeconds(5f);
		// Play begins about ten seconds after Start: 4 s, then 1 s, then 5 s.
		loading = true;
		allow_click = true;
		allow_click_2 = true;
		GameObject.Find ("panel_mission").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("loading").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("counter_start").GetComponent<Animator> ().enabled = false;
		GameObject.Find ("counter_start").GetComponent<CanvasGroup>().alpha = 0;
		// Tutorial level: shows the first hint and switches off every collider in lock_pipes, so
		// that only the pieces the tap chain in Update enables can be picked.
		if (SceneManager.GetActiveScene ().name == "lvl_0") {
			GameObject.Find ("tam_msg").GetComponent<Animator> ().Play ("tab_msg");
			foreach (GameObject c in lock_pipes) {
				c.GetComponent<Collider> ().enabled = false;	
			}
		}
	}

	/// <summary>
	/// Dispatches on the name and tag of each trigger the water enters. Entry triggers go to
	/// allow_t_switch; a "burn" exit records point_name_extra; an "end" trigger starts the win
	/// sequence.
	/// </summary>
	public void OnTriggerEnter(Collider other){

		// When the water reaches the entry points of the circle assembly, sphere_pipe's collider
		// is turned off so taps can no longer turn it.
		if (GameObject.Find ("sphere_pipe") != null && other.name == "w_point_v5_0" | other.name == "w_point_h6_0" | other.name == "w_point_cur_6_4" | other.name == "w_point_cld_6_4" | other.name == "w_point_crd_6_4" | other.name == "w_point_cul_6_4") {
			GameObject.Find ("sphere_pipe").GetComponent<Collider> ().enabled = false;	
		}

		// Exit triggers are tagged "burn" by allow_t_switch. Recording the name here lets Update
		// see that the water has passed the exit of its current pipe.
		if (other.tag == "burn") {
			point_name_extra = other.name;	
		}

		// Entry triggers inside full_pipe or full_water parents send their name to allow_t_switch,
		// which chooses the waypoint order by name.
		if (other.tag == "Water_Way" && other.transform.parent.tag == "full_pipe" | other.transform.parent.tag == "full_water") {
			point_name = other.name;
			allow_t_switch (point_name);
		}
		// Named ends of the circle assembly are sent to allow_t_switch whatever their parent's
		// tag, since those pieces are renamed and re-parented as the circle turns.
		if ((other.name == "w_point_v5_0" | other.name == "w_point_h6_4" && other.tag == "Water_Way") | (other.name == "w_point_v5_4" | other.name == "w_point_h6_0" && other.tag == "Water_Way") | (other.name == "w_point_cur_6_4" && other.tag == "Water_Way") | (other.name == "w_point_cur_6_0" && other.tag == "Water_Way") | (other.name == "w_point_cul_6_4" && other.tag == "Water_Way") | (other.name == "w_point_cul_6_0" && other.tag == "Water_Way") | (other.name == "w_point_cld_6_4" && other.tag == "Water_Way") | (other.name == "w_point_cld_6_0" && other.tag == "Water_Way") | (other.name == "w_point_crd_6_4" && other.tag == "Water_Way") | (other.name == "w_point_crd_6_0" && other.tag == "Water_Way")) {

			point_name = other.name;
			allow_t_switch (point_name);
		}

		// Water_Way triggers whose parent is tagged "circle_pipe" are passed to allow_t_switch the
		// same way.
		if (other.tag == "Water_Way" && other.transform.parent.tag == "circle_pipe") {
			point_name = other.name;
			allow_t_switch (point_name);
		}

		// The middle centre waypoint plays the water sphere animation as the water passes it.
		if (other.name == "w_point_c_3") {
			GameObject.Find ("water_sphere").GetComponent<Animator> ().Play ("water_shpere");
		}
		if (other.tag == "bubble") {
			GameObject.Find ("bubble_water").GetComponent<ParticleSystem> ().Play ();
		}
		// Reaching "end" counts as a win only if no loss has been declared. It calls mLoadAds on
		// the current Android activity through UnityPlayer with false and "scence", fills the
		// result boards and starts end_point.
		if (other.tag == "end" && !lose) {
			win = true;
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
			jo.Call("mLoadAds",false,"scence");
			// The board shows count_pipe and time_extra, each followed by a fixed unit suffix.
			GameObject.Find("num_pipe").GetComponent<Text>().text = count_pipe.ToString()+" 段";
			GameObject.Find("time_board").GetComponent<Text>().text = time_extra.ToString()+" 秒";
			StartCoroutine (end_point ());
		}
	}

	/// <summary>
	/// Maps an entry trigger's name to its pipe. It fills waypoints_water with that pipe's five
	/// w_point transforms, in name order 0 to 4 when entered at _0 and 4 to 0 when entered at _4,
	/// so index 4 is always the far end. Every case resets targetwaypoint_water to 0 and tags the
	/// exit "burn". Most cases also lock and scale the pipe, retag it "full_water" and count it. A
	/// name with no case leaves the current waypoints unchanged.
	/// </summary>
	public void allow_t_switch(string point_name){
		
		switch (point_name) {

		// Centre piece: turns off sphere_pipe's collider and loads the c waypoints. Unlike the
		// ordinary pipes, it neither counts a pipe nor retags anything.
		case "w_point_c_0": //center
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sphere_pipe").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_c_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_c_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_c_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_c_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_c_4").transform;
				// The exit gets tag "burn" so that OnTriggerEnter stores its name in
				// point_name_extra when the water gets there.
				waypoints_water [4].tag = "burn";
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// Entered from the other end, the same five points are loaded in reverse, so index 4 is
		// again the far end.
		case "w_point_c_4":
			{	
				targetwaypoint_water = 0;
				GameObject.Find ("sphere_pipe").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_c_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_c_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_c_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_c_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_c_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// Ordinary corner pipe: the collider is turned off so it can no longer be tapped or
		// swapped. The pipe is scaled to 1.2 × 1.2 × 0.2, retagged "full_water" and counted once.
		case "w_point_cld_0_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cld").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cld_0_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_0_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_0_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_0_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_0_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cld").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				// The "full_water" tag keeps the pipe out of the swap check in Update and moves
				// later triggers under it onto the full_water branch of OnTriggerEnter.
				GameObject.Find ("cld").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cld_0_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cld").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cld_0_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_0_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_0_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_0_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_0_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cld").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cld").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// Horizontal straight pipes (sh_*) are scaled to 1.75 × 1.3 × 0.2 when filled; otherwise
		// they follow the same steps as the corners.
		case "w_point_h5_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sh_5").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_h5_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_h5_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_h5_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_h5_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_h5_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sh_5").transform.localScale = new Vector3 (1.75f, 1.3f, 0.2f);
				GameObject.Find ("sh_5").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_h5_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sh_5").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_h5_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_h5_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_h5_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_h5_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_h5_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sh_5").transform.localScale = new Vector3 (1.75f, 1.3f, 0.2f);
				GameObject.Find ("sh_5").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// Vertical straight pipes (sv*) are scaled to 1.3 × 1.65 × 0.2 when filled.
		case "w_point_v0_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sv").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_v0_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_v0_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_v0_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_v0_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_v0_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sv").transform.localScale = new Vector3 (1.3f, 1.65f, 0.2f);
				GameObject.Find ("sv").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_v0_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sv").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_v0_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_v0_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_v0_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_v0_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_v0_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sv").transform.localScale = new Vector3 (1.3f, 1.65f, 0.2f);
				GameObject.Find ("sv").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_crd_0_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("crd").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_crd_0_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_crd_0_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_crd_0_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_crd_0_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_crd_0_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("crd").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("crd").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_crd_0_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("crd").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_crd_0_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_crd_0_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_crd_0_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_crd_0_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_crd_0_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("crd").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("crd").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cur_0_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cur").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cur_0_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_0_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_0_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_0_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_0_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cur").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cur").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cur_0_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cur").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cur_0_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_0_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_0_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_0_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_0_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cur").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cur").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cul_0_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cul").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cul_0_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_0_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_0_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_0_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_0_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cul").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cul").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cul_0_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cul").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cul_0_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_0_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_0_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_0_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_0_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cul").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cul").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}
		// Each numbered pipe set from _1 to _5 repeats the same pair of cases, one for each end,
		// for its own named objects.
		case "w_point_cld_1_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cld_1").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cld_1_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_1_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_1_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_1_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_1_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cld_1").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cld_1").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}
		case "w_point_cld_1_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cld_1").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cld_1_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_1_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_1_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_1_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_1_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cld_1").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cld_1").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// sh_1 follows the horizontal pattern: locked, scaled to 1.75 × 1.3 × 0.2 and counted.
		case "w_point_h1_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sh_1").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_h1_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_h1_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_h1_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_h1_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_h1_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sh_1").transform.localScale = new Vector3 (1.75f, 1.3f, 0.2f);
				GameObject.Find ("sh_1").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_h1_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sh_1").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_h1_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_h1_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_h1_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_h1_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_h1_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sh_1").transform.localScale = new Vector3 (1.75f, 1.3f, 0.2f);
				GameObject.Find ("sh_1").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// sv_1 follows the vertical pattern, scaled to 1.3 × 1.65 × 0.2.
		case "w_point_v1_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sv_1").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_v1_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_v1_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_v1_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_v1_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_v1_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sv_1").transform.localScale = new Vector3 (1.3f, 1.65f, 0.2f);
				GameObject.Find ("sv_1").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_v1_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sv_1").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_v1_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_v1_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_v1_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_v1_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_v1_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sv_1").transform.localScale = new Vector3 (1.3f, 1.65f, 0.2f);
				GameObject.Find ("sv_1").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_crd_1_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("crd_1").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_crd_1_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_crd_1_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_crd_1_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_crd_1_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_crd_1_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("crd_1").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("crd_1").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_crd_1_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("crd_1").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_crd_1_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_crd_1_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_crd_1_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_crd_1_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_crd_1_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("crd_1").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("crd_1").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cur_1_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cur_1").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cur_1_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_1_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_1_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_1_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_1_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cur_1").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cur_1").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cur_1_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cur_1").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cur_1_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_1_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_1_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_1_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_1_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cur_1").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cur_1").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cul_1_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cul_1").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cul_1_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_1_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_1_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_1_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_1_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cul_1").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cul_1").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cul_1_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cul_1").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cul_1_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_1_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_1_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_1_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_1_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cul_1").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cul_1").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}
		// Set 2 begins here with cld_2 and repeats the corner, straight and vertical cases for its
		// own names.
		case "w_point_cld_2_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cld_2").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cld_2_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_2_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_2_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_2_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_2_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cld_2").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cld_2").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}
		case "w_point_cld_2_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cld_2").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cld_2_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_2_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_2_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_2_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_2_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cld_2").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cld_2").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_h2_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sh_2").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_h2_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_h2_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_h2_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_h2_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_h2_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sh_2").transform.localScale = new Vector3 (1.75f, 1.3f, 0.2f);
				GameObject.Find ("sh_2").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_h2_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sh_2").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_h2_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_h2_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_h2_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_h2_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_h2_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sh_2").transform.localScale = new Vector3 (1.75f, 1.3f, 0.2f);
				GameObject.Find ("sh_2").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_v2_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sv_2").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_v2_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_v2_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_v2_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_v2_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_v2_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sv_2").transform.localScale = new Vector3 (1.3f, 1.65f, 0.2f);
				GameObject.Find ("sv_2").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_v2_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sv_2").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_v2_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_v2_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_v2_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_v2_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_v2_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sv_2").transform.localScale = new Vector3 (1.3f, 1.65f, 0.2f);
				GameObject.Find ("sv_2").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_crd_2_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("crd_2").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_crd_2_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_crd_2_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_crd_2_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_crd_2_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_crd_2_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("crd_2").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("crd_2").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_crd_2_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("crd_2").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_crd_2_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_crd_2_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_crd_2_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_crd_2_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_crd_2_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("crd_2").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("crd_2").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cur_2_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cur_2").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cur_2_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_2_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_2_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_2_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_2_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cur_2").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cur_2").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cur_2_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cur_2").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cur_2_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_2_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_2_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_2_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_2_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cur_2").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cur_2").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cul_2_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cul_2").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cul_2_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_2_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_2_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_2_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_2_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cul_2").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cul_2").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cul_2_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cul_2").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cul_2_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_2_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_2_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_2_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_2_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cul_2").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cul_2").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}
		// Set 3 begins here with cld_3.
		case "w_point_cld_3_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cld_3").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cld_3_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_3_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_3_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_3_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_3_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cld_3").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cld_3").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}
		case "w_point_cld_3_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cld_3").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cld_3_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_3_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_3_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_3_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_3_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cld_3").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cld_3").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_h3_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sh_3").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_h3_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_h3_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_h3_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_h3_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_h3_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sh_3").transform.localScale = new Vector3 (1.75f, 1.3f, 0.2f);
				GameObject.Find ("sh_3").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_h3_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sh_3").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_h3_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_h3_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_h3_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_h3_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_h3_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sh_3").transform.localScale = new Vector3 (1.75f, 1.3f, 0.2f);
				GameObject.Find ("sh_3").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_v3_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sv_3").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_v3_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_v3_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_v3_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_v3_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_v3_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sv_3").transform.localScale = new Vector3 (1.3f, 1.65f, 0.2f);
				GameObject.Find ("sv_3").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_v3_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sv_3").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_v3_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_v3_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_v3_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_v3_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_v3_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sv_3").transform.localScale = new Vector3 (1.3f, 1.65f, 0.2f);
				GameObject.Find ("sv_3").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_crd_3_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("crd_3").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_crd_3_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_crd_3_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_crd_3_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_crd_3_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_crd_3_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("crd_3").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("crd_3").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_crd_3_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("crd_3").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_crd_3_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_crd_3_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_crd_3_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_crd_3_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_crd_3_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("crd_3").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("crd_3").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cur_3_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cur_3").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cur_3_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_3_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_3_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_3_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_3_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cur_3").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cur_3").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cur_3_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cur_3").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cur_3_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_3_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_3_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_3_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_3_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cur_3").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cur_3").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cul_3_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cul_3").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cul_3_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_3_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_3_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_3_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_3_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cul_3").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cul_3").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cul_3_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cul_3").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cul_3_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_3_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_3_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_3_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_3_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cul_3").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cul_3").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// Set 4 has horizontal, cur, cld and cul cases but no vertical one.
		case "w_point_h4_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sh_4").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_h4_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_h4_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_h4_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_h4_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_h4_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sh_4").transform.localScale = new Vector3 (1.75f, 1.3f, 0.2f);
				GameObject.Find ("sh_4").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_h4_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("sh_4").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_h4_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_h4_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_h4_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_h4_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_h4_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("sh_4").transform.localScale = new Vector3 (1.75f, 1.3f, 0.2f);
				GameObject.Find ("sh_4").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cur_4_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cur_4").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cur_4_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_4_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_4_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_4_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_4_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cur_4").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cur_4").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cur_4_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cur_4").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cur_4_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_4_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_4_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_4_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_4_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cur_4").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cur_4").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cld_4_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cld_4").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cld_4_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_4_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_4_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_4_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_4_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cld_4").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cld_4").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}
		case "w_point_cld_4_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cld_4").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cld_4_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_4_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_4_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_4_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_4_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cld_4").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cld_4").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cul_4_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cul_4").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cul_4_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_4_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_4_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_4_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_4_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cul_4").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cul_4").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cul_4_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cul_4").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cul_4_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_4_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_4_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_4_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_4_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cul_4").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cul_4").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// Set 5 has only corner pieces under these fixed names; the v5 and cur_5 cases below are
		// handled differently.
		case "w_point_cld_5_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cld_5").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cld_5_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_5_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_5_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_5_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_5_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cld_5").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cld_5").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cld_5_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cld_5").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cld_5_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_5_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_5_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_5_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_5_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cld_5").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cld_5").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cul_5_0":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cul_5").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cul_5_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_5_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_5_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_5_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_5_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cul_5").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cul_5").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cul_5_4":
			{
				targetwaypoint_water = 0;
				GameObject.Find ("cul_5").GetComponent<Collider> ().enabled = false;
				waypoints_water [0] = GameObject.Find ("w_point_cul_5_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_5_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_5_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_5_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_5_0").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find ("cul_5").transform.localScale = new Vector3 (1.2f, 1.2f, 0.2f);
				GameObject.Find ("cul_5").tag = "full_water";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// Straight piece of the circle assembly (under its v5 name). It counts a pipe but neither
		// locks nor scales it, since the piece is renamed as the circle turns. It plays
		// active_for_attach_1 and detaches whichever curved _6 piece exists under its current
		// name.
		case "w_point_v5_0":
			{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_v5_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_v5_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_v5_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_v5_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_v5_4").transform;
				waypoints_water [4].tag = "burn";
				GameObject.Find("active_for_attach_1").GetComponent<ParticleSystem>().Play();
				// The curved piece is un-parented, so animating sphere_pipe no longer moves it. It
				// is set to z = 3.8, and its m_point ... _2 child is tagged "point" with its
				// collider on.
				if (GameObject.Find ("cur_6") != null) {
					GameObject.Find ("m_point_cur_6_2").tag = "point";
					GameObject.Find ("m_point_cur_6_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("cur_6").transform.parent = null;
					GameObject.Find ("cur_6").transform.position = new Vector3 (GameObject.Find ("cur_6").transform.position.x, GameObject.Find ("cur_6").transform.position.y, 3.8f);
				}
				if (GameObject.Find ("cld_6") != null) {
					GameObject.Find ("m_point_cld_6_2").tag = "point";
					GameObject.Find ("m_point_cld_6_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("cld_6").transform.parent = null;
					GameObject.Find ("cld_6").transform.position = new Vector3 (GameObject.Find ("cld_6").transform.position.x,GameObject.Find ("cld_6").transform.position.y, 3.8f);
				}

				if (GameObject.Find ("crd_6") != null) {
					GameObject.Find ("m_point_crd_6_2").tag = "point";
					GameObject.Find ("m_point_crd_6_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("crd_6").transform.parent = null;
					GameObject.Find ("crd_6").transform.position = new Vector3 (GameObject.Find ("crd_6").transform.position.x,GameObject.Find ("crd_6").transform.position.y, 3.8f);
				}
				if (GameObject.Find ("cul_6") != null) {
					GameObject.Find ("m_point_cul_6_2").tag = "point";
					GameObject.Find ("m_point_cul_6_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("cul_6").transform.parent = null;
					GameObject.Find ("cul_6").transform.position = new Vector3 (GameObject.Find ("cul_6").transform.position.x,GameObject.Find ("cul_6").transform.position.y, 3.8f);
				}

				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// Entering the straight piece from the far end loads the points in reverse and detaches
		// nothing.
		case "w_point_v5_4":
			{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_v5_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_v5_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_v5_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_v5_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_v5_0").transform;
				waypoints_water [4].tag = "burn";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// The cur_5 cases count a pipe and load waypoints but do not lock, scale or retag a pipe
		// object.
		case "w_point_cur_5_0":
			{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_cur_5_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_5_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_5_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_5_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_5_4").transform;
				waypoints_water [4].tag = "burn";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// From this end, cur_5 also detaches the straight circle piece: sv_5 if it is vertical
		// now, otherwise sh_6. It gets the same un-parenting, z = 3.8 and "point" tag as above.
		case "w_point_cur_5_4":
			{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_cur_5_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_5_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_5_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_5_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_5_0").transform;
				waypoints_water [4].tag = "burn";
				if (GameObject.Find ("sv_5") != null) {
					GameObject.Find ("m_point_v5_2").tag = "point";
					GameObject.Find ("m_point_v5_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("sv_5").transform.parent = null;
					GameObject.Find ("sv_5").transform.position = new Vector3 (GameObject.Find ("sv_5").transform.position.x, GameObject.Find ("sv_5").transform.position.y, 3.8f);
				} else {
					GameObject.Find ("m_point_h6_2").tag = "point";
					GameObject.Find ("m_point_h6_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("sh_6").transform.parent = null;
					GameObject.Find ("sh_6").transform.position = new Vector3 (GameObject.Find ("sh_6").transform.position.x, GameObject.Find ("sh_6").transform.position.y, 3.8f);
				}
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// Same as the v5_0 case, for when the straight piece currently carries its horizontal
		// name.
		case "w_point_h6_0":
			{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_h6_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_h6_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_h6_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_h6_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_h6_4").transform;
				waypoints_water [4].tag = "burn";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				GameObject.Find("active_for_attach_1").GetComponent<ParticleSystem>().Play();
				if (GameObject.Find ("cur_6") != null) {
					GameObject.Find ("m_point_cur_6_2").tag = "point";
					GameObject.Find ("m_point_cur_6_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("cur_6").transform.parent = null;
					GameObject.Find ("cur_6").transform.position = new Vector3 (GameObject.Find ("cur_6").transform.position.x, GameObject.Find ("cur_6").transform.position.y, 3.8f);
				}
				if (GameObject.Find ("cld_6") != null) {
					GameObject.Find ("m_point_cld_6_2").tag = "point";
					GameObject.Find ("m_point_cld_6_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("cld_6").transform.parent = null;
					GameObject.Find ("cld_6").transform.position = new Vector3 (GameObject.Find ("cld_6").transform.position.x,GameObject.Find ("cld_6").transform.position.y, 3.8f);
				}

				if (GameObject.Find ("crd_6") != null) {
					GameObject.Find ("m_point_crd_6_2").tag = "point";
					GameObject.Find ("m_point_crd_6_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("crd_6").transform.parent = null;
					GameObject.Find ("crd_6").transform.position = new Vector3 (GameObject.Find ("crd_6").transform.position.x,GameObject.Find ("crd_6").transform.position.y, 3.8f);
				}
				if (GameObject.Find ("cul_6") != null) {
					GameObject.Find ("m_point_cul_6_2").tag = "point";
					GameObject.Find ("m_point_cul_6_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("cul_6").transform.parent = null;
					GameObject.Find ("cul_6").transform.position = new Vector3 (GameObject.Find ("cul_6").transform.position.x,GameObject.Find ("cul_6").transform.position.y, 3.8f);
				}
				break;
			}

		// Horizontal far-end entry: reversed points, with no detaching.
		case "w_point_h6_4":
			{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_h6_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_h6_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_h6_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_h6_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_h6_0").transform;
				waypoints_water [4].tag = "burn";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// Entering a curved _6 piece at _0 only loads the waypoints and counts the pipe.
		case "w_point_cul_6_0":
			{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_cul_6_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_6_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_6_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_6_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_6_4").transform;
				waypoints_water [4].tag = "burn";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		// Entering a curved _6 piece at _4 plays active_for_attach, not the _1 system, and
		// detaches the straight piece under its current name.
		case "w_point_cul_6_4": // cul
			{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_cul_6_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cul_6_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cul_6_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cul_6_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cul_6_0").transform;
				waypoints_water [4].tag = "burn";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				GameObject.Find("active_for_attach").GetComponent<ParticleSystem>().Play();
				if (GameObject.Find ("sv_5") != null) {
					GameObject.Find ("m_point_v5_2").tag = "point";
					GameObject.Find ("m_point_v5_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("sv_5").transform.parent = null;
					GameObject.Find ("sv_5").transform.position = new Vector3 (GameObject.Find ("sv_5").transform.position.x,GameObject.Find ("sv_5").transform.position.y, 3.8f);
				} else {
					GameObject.Find ("m_point_h6_2").tag = "point";
					GameObject.Find ("m_point_h6_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("sh_6").transform.parent = null;
					GameObject.Find ("sh_6").transform.position = new Vector3 (GameObject.Find ("sh_6").transform.position.x,GameObject.Find ("sh_6").transform.position.y, 3.8f);
				}
				break;
			}

		// The cld_6 orientation follows the same pair of cases as cul_6.
		case "w_point_cld_6_0":
			{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_cld_6_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_6_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_6_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_6_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_6_4").transform;
				waypoints_water [4].tag = "burn";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cld_6_4":
			{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_cld_6_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cld_6_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cld_6_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cld_6_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cld_6_0").transform;
				waypoints_water [4].tag = "burn";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				GameObject.Find("active_for_attach").GetComponent<ParticleSystem>().Play();
				if (GameObject.Find ("sv_5") != null) {
					GameObject.Find ("m_point_v5_2").tag = "point";
					GameObject.Find ("m_point_v5_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("sv_5").transform.parent = null;
					GameObject.Find ("sv_5").transform.position = new Vector3 (GameObject.Find ("sv_5").transform.position.x,GameObject.Find ("sv_5").transform.position.y, 3.8f);
				} else {
					GameObject.Find ("m_point_h6_2").tag = "point";
					GameObject.Find ("m_point_h6_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("sh_6").transform.parent = null;
					GameObject.Find ("sh_6").transform.position = new Vector3 (GameObject.Find ("sh_6").transform.position.x,GameObject.Find ("sh_6").transform.position.y, 3.8f);
				}
				break;
			}

		// The crd_6 orientation follows the same pair of cases as cul_6.
		case "w_point_crd_6_0":
			{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_crd_6_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_crd_6_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_crd_6_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_crd_6_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_crd_6_4").transform;
				waypoints_water [4].tag = "burn";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_crd_6_4":{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_crd_6_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_crd_6_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_crd_6_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_crd_6_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_crd_6_0").transform;
				waypoints_water [4].tag = "burn";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				GameObject.Find("active_for_attach").GetComponent<ParticleSystem>().Play();
				if (GameObject.Find ("sv_5") != null) {
					GameObject.Find ("m_point_v5_2").tag = "point";
					GameObject.Find ("m_point_v5_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("sv_5").transform.parent = null;
					GameObject.Find ("sv_5").transform.position = new Vector3 (GameObject.Find ("sv_5").transform.position.x,GameObject.Find ("sv_5").transform.position.y, 3.8f);
				} else {
					GameObject.Find ("m_point_h6_2").tag = "point";
					GameObject.Find ("m_point_h6_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("sh_6").transform.parent = null;
					GameObject.Find ("sh_6").transform.position = new Vector3 (GameObject.Find ("sh_6").transform.position.x,GameObject.Find ("sh_6").transform.position.y, 3.8f);
				}
				break;
			}

		// The cur_6 orientation follows the same pair of cases as cul_6.
		case "w_point_cur_6_0":
			{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_cur_6_0").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_6_1").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_6_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_6_3").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_6_4").transform;
				waypoints_water [4].tag = "burn";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				break;
			}

		case "w_point_cur_6_4":
			{
				targetwaypoint_water = 0;
				waypoints_water [0] = GameObject.Find ("w_point_cur_6_4").transform;
				waypoints_water [1] = GameObject.Find ("w_point_cur_6_3").transform;
				waypoints_water [2] = GameObject.Find ("w_point_cur_6_2").transform;
				waypoints_water [3] = GameObject.Find ("w_point_cur_6_1").transform;
				waypoints_water [4] = GameObject.Find ("w_point_cur_6_0").transform;
				waypoints_water [4].tag = "burn";
				count_pipe++;
				GameObject.Find ("water_enters").GetComponent<AudioSource> ().Play ();
				GameObject.Find("active_for_attach").GetComponent<ParticleSystem>().Play();
				if (GameObject.Find ("sv_5") != null) {
					GameObject.Find ("m_point_v5_2").tag = "point";
					GameObject.Find ("m_point_v5_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("sv_5").transform.parent = null;
					GameObject.Find ("sv_5").transform.position = new Vector3 (GameObject.Find ("sv_5").transform.position.x, GameObject.Find ("sv_5").transform.position.y, 3.8f);
				} else {
					GameObject.Find ("m_point_h6_2").tag = "point";
					GameObject.Find ("m_point_h6_2").GetComponent<Collider> ().enabled = true;
					GameObject.Find ("sh_6").transform.parent = null;
					GameObject.Find ("sh_6").transform.position = new Vector3 (GameObject.Find ("sh_6").transform.position.x, GameObject.Find ("sh_6").transform.position.y, 3.8f);
				}
				break;
			}
	
		}

	}

	/// <summary>
	/// Update starts this every frame while play is running. It recomputes the countdown from level
	/// time, so no state carries over between frames.
	/// </summary>
	public IEnumerator timer_of_game(){
		// Seconds left = base + gem bonus + slide.timer - elapsed level time. Example: 100 + 3 + 0
		// - round(37.4) = 66.
		int timer = timer_of_lvl + pluse_nom + slide.timer - Mathf.RoundToInt (Time.timeSinceLevelLoad);
		GameObject.Find ("timer_p").GetComponent<Text> ().text = time_extra.ToString();
		GameObject.Find ("counter").GetComponent<Text> ().text = timer.ToString();
		// The warning colour and ticking start only when the value is exactly 10. Any value above
		// 10 restores white and stops the ticking.
		if (timer == 10) {		
			GameObject.Find ("counter").GetComponent<Text> ().color = color_timer;
			GameObject.Find ("tiktok").GetComponent<AudioSource> ().Play ();
		}
		else if (timer > 10) {		
			GameObject.Find ("counter").GetComponent<Text> ().color = Color.white;
			GameObject.Find ("tiktok").GetComponent<AudioSource> ().Stop();
		}

		// At 0 or below, the level is lost. lose is set at once so Update stops starting this
		// coroutine; the lose panel animations follow after 0.7 s and then another 0.2 s.
		if (timer <= 0) {
			lose = true;
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
			jo.Call("mLoadAds",false,"scence");
			yield return new WaitForSeconds(0.7f);
			GameObject.Find ("back_of_lose_panel").GetComponent<Animator> ().Play ("back_of_lose_panel");
			GameObject.Find ("lose_board_off").GetComponent<Animator> ().Play ("blink_1");
			GameObject.Find ("blink_light").GetComponent<AudioSource> ().Play ();
			GameObject.Find("num_pipe_l").GetComponent<Text>().text = count_pipe.ToString()+" 段";
			GameObject.Find("time_board_l").GetComponent<Text>().text = time_extra.ToString()+" 秒";
			yield return new WaitForSeconds(0.2f);
			GameObject.Find ("lose_button").GetComponent<Animator> ().Play ("lose_anim_button");
		}
	}

	/// <summary>
	/// Started by Update when the water has reached the exit of its pipe. It waits 1.1 s and then
	/// declares a loss only if the water is still stalled.
	/// </summary>
	IEnumerator lose_time(){
		var em = ps.emission;
		// Set before the wait so that Update, which checks it every frame, starts only one of
		// these per stall.
		deat_time_bool = true;
		yield return new WaitForSeconds (1.1f);
		// Any pipe entered during the 1.1 s runs allow_t_switch, which sets the index to 0, so
		// this check fails. Slow motion or a win also stop the loss.
		if (!gem_active && targetwaypoint_water == 4 && !loop_move_cycle_of_Water && point_name == string.Empty && !win) {
			// The water's collider is turned off so no further trigger can start a new run or
			// reach the end.
			GameObject.Find ("Water").GetComponent<Collider> ().enabled = false;
			lose = true;
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
			jo.Call("mLoadAds",false,"scence");
			allow_click = false;
			allow_click_2 = false;
			cam_shak.isPlaying = true;
			cam_shak.allow_to_shake ();
			cam_shak.PlayShake ();
			cam_shak.Duration = 0.8f;
			cam_shak.RotationDamper = 0.8f;
			GameObject.Find ("ignore").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("Setting").GetComponent<CanvasGroup> ().interactable = false;
			GameObject.Find ("retry_game").GetComponent<CanvasGroup> ().interactable = false;
			// The trail lasts as many seconds as pipes were filled, matching the leak duration
			// below.
			tr.lifeTime = count_pipe;
			GameObject.Find ("drop_water_edge_a").GetComponent<AudioSource> ().Play ();
			em.enabled = true;
			ps.Play ();
			GameObject.Find ("back_of_lose_panel").GetComponent<Animator> ().Play ("back_of_lose_panel");
			GameObject.Find ("lose_board_off").GetComponent<Animator> ().Play ("blink_1");
			GameObject.Find ("blink_light").GetComponent<AudioSource> ().Play ();
			GameObject.Find("num_pipe_l").GetComponent<Text>().text = count_pipe.ToString()+" 段";
			GameObject.Find("time_board_l").GetComponent<Text>().text = time_extra.ToString()+" 秒";
			GameObject.Find ("lose_button").GetComponent<Animator> ().Play ("lose_anim_button");
			// The leak effect runs for count_pipe seconds; with 6 pipes it stops after 6 s.
			yield return new WaitForSeconds (count_pipe);
			em.enabled = false;
			ps.Stop ();
		}
	}

	/// <summary>
	/// Effect of tapping a gem tagged "gem". It adds 3 s to the countdown and reveals a hidden shop
	/// piece. For five seconds it slows the water, the particles and the audio, shakes the camera
	/// and blocks the lose check, then restores everything.
	/// </summary>
	IEnumerator gem_slow_motion(){
		// These are the ParticleSystem main module structs. Setting simulationSpeed on them
		// changes the systems themselves.
		var bubble = ps_bubble.main;
		var wet0 = wet_drop0.main;
		var wet1 = wet_drop1.main;
		var wet2 = wet_drop2.main;
		var wet3 = wet_drop3.main;
		var fire_0 = blue_fire_0.main;
		var fire_1 = blue_fire_1.main;
		var steam_m = steam.main;
		var circle_bubbles = circle_bub.main;
		var wet_drop_decore_m = wet_drop_decore.main;
		var splash_0 = water_splash_0.main;
		var splash_1 = water_splash_1.main;
		GameObject.Find ("slow_motion").GetComponent<AudioSource> ().Play ();
		// Each gem raises the countdown total by 3 seconds.
		pluse_nom = pluse_nom + 3;
		// Click still holds the tapped gem's name, so the explosion is placed there and the gem is
		// hidden and made untappable.
		GameObject.Find ("gem_exp").transform.position = GameObject.Find (Click).transform.position;
		GameObject.Find (Click).GetComponent<Renderer> ().enabled = false;
		GameObject.Find (Click).GetComponent<Collider> ().enabled = false;
		GameObject.Find ("shiny").SetActive (false);
		GameObject.Find ("gem_exp").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("lamp").transform.position = new Vector3 (-6.3f, 6.2f, 6.24f);
		GameObject.Find ("Setting").GetComponent<CanvasGroup> ().interactable = false;
		gem_active = true;
		// The "gem" object reveals sh_5 except in the listed scenes; otherwise expire3 if present;
		// otherwise sv_2. Each revealed piece is moved to z = 3.8 with its renderer and collider
		// on, undoing what Start did.
		if (Click == "gem") {
			if (SceneManager.GetActiveScene ().name != "lvl_8"
				&& SceneManager.GetActiveScene ().name != "lvl_14"
				&& SceneManager.GetActiveScene ().name != "lvl_29"
				&& SceneManager.GetActiveScene ().name != "lvl_36"
				&& SceneManager.GetActiveScene ().name != "lvl_73"
				&& SceneManager.GetActiveScene ().name != "lvl_80"
				&& GameObject.Find ("sh_5") != null) {
				GameObject.Find ("sh_5").transform.position = new Vector3 (GameObject.Find ("sh_5").transform.position.x, GameObject.Find ("sh_5").transform.position.y, 3.8f);
				GameObject.Find ("sh5_img").GetComponent<Renderer> ().enabled = true;
				GameObject.Find ("sh_5").GetComponent<Collider> ().enabled = true;
			} else if (GameObject.Find ("expire3") != null) {
				GameObject.Find ("expire3").GetComponent<Renderer> ().enabled = true;
				GameObject.Find ("expire3").GetComponent<Collider> ().enabled = true;
			} else {
				GameObject.Find ("sv_2").transform.position = new Vector3 (GameObject.Find ("sv_2").transform.position.x, GameObject.Find ("sv_2").transform.position.y, 3.8f);
				GameObject.Find ("sv_2").transform.GetChild (3).GetComponent<Renderer> ().enabled = true;
				GameObject.Find ("sv_2").GetComponent<Collider> ().enabled = true;
			}
		}
		// "gem_2" always reveals sh_5.
		if (Click == "gem_2") {
			GameObject.Find ("sh_5").transform.position = new Vector3 (GameObject.Find ("sh_5").transform.position.x, GameObject.Find ("sh_5").transform.position.y, 3.8f);
			GameObject.Find ("sh5_img").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("sh_5").GetComponent<Collider> ().enabled = true;
		}
		// Slow motion: speed 0.05 and bounce 1, against the defaults of 0.5 and 10.
		speed_water = 0.05f;
		bounce_water = 1f;
		bubble.simulationSpeed = 0.3f;
		wet0.simulationSpeed = 0.3f;
		wet1.simulationSpeed = 0.3f;
		wet2.simulationSpeed = 0.3f;
		wet3.simulationSpeed = 0.3f;
		fire_0.simulationSpeed = 0.3f;
		fire_1.simulationSpeed = 0.3f;
		// Steam is slowed to 0.1 while the others go to 0.3; on restore it goes back to 0.2, not
		// 1.0.
		steam_m.simulationSpeed = 0.1f;
		circle_bubbles.simulationSpeed = 0.3f;
		wet_drop_decore_m.simulationSpeed = 0.3f;
		splash_0.simulationSpeed = 0.3f;
		splash_1.simulationSpeed = 0.3f;
		Piston = true;
		cam_shak.Duration = 1.5f;
		cam_shak.RotationDamper = 2f;
		cam_shak.isPlaying = true;
		cam_shak.allow_to_shake ();
		cam_shak.PlayShake ();
		GameObject.Find ("water_enters").GetComponent<AudioSource> ().pitch = 0.3f;
		GameObject.Find ("wet_drop_audio").GetComponent<AudioSource> ().pitch = 0.3f;
		GameObject.Find ("cylander").GetComponent<AudioSource> ().pitch = 0.3f;
		GameObject.Find ("tiktok").GetComponent<AudioSource> ().pitch = 0.3f;
		GameObject.Find ("music").GetComponent<AudioSource> ().pitch = 0.3f;
		GameObject.Find ("red_gem_block_des").GetComponent<AudioSource> ().pitch = 0.3f;
		// The effect lasts five seconds, after which speed_water and bounce_water return to their
		// _after values.
		yield return new WaitForSeconds (5f);
		gem_active = false;
		speed_water = speed_water_after;
		bounce_water = bounce_water_after;
		bubble.simulationSpeed = 1.0f;
		wet0.simulationSpeed = 1.0f;
		wet1.simulationSpeed = 1.0f;
		wet2.simulationSpeed = 1.0f;
		wet3.simulationSpeed = 1.0f;
		fire_0.simulationSpeed = 1.0f;
		fire_1.simulationSpeed = 1.0f;
		steam_m.simulationSpeed = 0.2f;
		circle_bubbles.simulationSpeed = 1.0f;
		wet_drop_decore_m.simulationSpeed = 1.0f;
		splash_0.simulationSpeed = 1.0f;
		splash_1.simulationSpeed = 1.0f;
		cam_shak.isPlaying = false;
		Piston = false;
		GameObject.Find ("lamp").transform.position = new Vector3 (-6.3f, 7.65f, 6.24f);
		GameObject.Find ("cylander").GetComponent<AudioSource> ().pitch = 1f;
		GameObject.Find ("water_enters").GetComponent<AudioSource> ().pitch = 1f;
		GameObject.Find ("wet_drop_audio").GetComponent<AudioSource> ().pitch = 1f;
		GameObject.Find ("tiktok").GetComponent<AudioSource> ().pitch = 1f;
		GameObject.Find ("music").GetComponent<AudioSource> ().pitch = 1f;
		GameObject.Find ("red_gem_block_des").GetComponent<AudioSource> ().pitch = 1f;
		GameObject.Find ("Setting").GetComponent<CanvasGroup> ().interactable = true;
	}

	/// <summary>
	/// Closes the blue gem panel. It hides the panel and stops it from catching raycasts, restores
	/// the water speed from the _after fields, and resumes taps, the trail and time counting.
	/// </summary>
	public void blue_gem_close(){
		GameObject.Find ("blue_gem").GetComponent<CanvasGroup> ().interactable = false;
		GameObject.Find ("blue_gem").GetComponent<CanvasGroup> ().alpha = 0f;
		GameObject.Find ("blue_gem").GetComponent<CanvasGroup> ().blocksRaycasts = false;
		GameObject.Find ("blue_gem").GetComponent<Animator> ().Play ("blue_gem_close");
		speed_water = speed_water_after;
		bounce_water = bounce_water_after;
		allow_click = true;
		tr.pausing = false;
		timer_off = false;
	}

	/// <summary>
	/// Same as blue_gem_close, for the red gem panel.
	/// </summary>
	public void red_gem_close(){
		GameObject.Find ("red_gemm").GetComponent<CanvasGroup> ().interactable = false;
		GameObject.Find ("red_gemm").GetComponent<CanvasGroup> ().alpha = 0f;
		GameObject.Find ("red_gemm").GetComponent<CanvasGroup> ().blocksRaycasts = false;
		GameObject.Find ("red_gemm").GetComponent<Animator> ().Play ("red_gem_close");
		speed_water = speed_water_after;
		bounce_water = bounce_water_after;
		allow_click = true;
		tr.pausing = false;
		timer_off = false;
	}

	/// <summary>
	/// Speed-up button: the water runs at speed 15 with bounce 100. Input is locked, and win is set
	/// at once, so neither the countdown nor the stall check can end the level while the water
	/// races to the end trigger.
	/// </summary>
	public void water_flow_speed(){
		speed_water = 15f;
		bounce_water = 100f;
		allow_click = false;
		allow_click_2 = false;
		win = true;
		GameObject.Find ("btn").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("water_enters").GetComponent<AudioSource> ().mute = true;
		// On the tutorial level, once the last tap step (tap_6) is done, this closes the final
		// hint.
		if (SceneManager.GetActiveScene ().name == "lvl_0" && tap_6 == 1) {
			GameObject.Find ("tam_msg_6").GetComponent<Animator> ().Play ("tab_msg_close");
		}
	}

	/// <summary>
	/// Win sequence. It locks the UI and opens the score board, chooses star thresholds, finds or
	/// adds this scene in the saved level list, then after 1 s awards 0 to 3 stars and advances the
	/// saved counter if the entry is new.
	/// </summary>
	public IEnumerator end_point(){
		allow_click = false;
		allow_click_2 = false;
		GameObject.Find ("Setting").GetComponent<CanvasGroup> ().interactable = false;
		GameObject.Find ("flow_speed").GetComponent<CanvasGroup> ().interactable = false;
		GameObject.Find ("retry_game").GetComponent<CanvasGroup> ().interactable = false;
		GameObject.Find ("score_board_holder").GetComponent<Animator> ().Play ("open_score");
		// set stars .
		if (SceneManager.GetActiveScene ().name == "lvl_24") {
			// lvl_24 has looser thresholds: 3 stars needs time_extra - 2 < 60 and fewer than 15
			// pipes.
			time_3 = 60;
			pipe_3 = 15;
			time_2 = 65;
			pipe_2 = 17;
			time_1 = 70;
			pipe_1 = 20;
		}
		else if (menu_scr.lvl_next < 16) {
			// For lvl_next below 16 the limits are 41, 45 and 60 seconds, and 18, 20 and 20 pipes.
			time_3 = 41;
			pipe_3 = 18;
			time_2 = 45;
			pipe_2 = 20;
			time_1 = 60;
			pipe_1 = 20;
		}
		// 16 ** ...
		else {
			// From lvl_next 16 on, the time limits are tighter: 36, 40 and 48 seconds.
			time_3 = 36;
			pipe_3 = 18;
			time_2 = 40;
			pipe_2 = 18;
			time_1 = 48;
			pipe_1 = 20;
		}
		// When menu_scr.set_key is 0, the saved level counter is reset to 0 before the search, so
		// this scene is written to slot 0.
		if (menu_scr.set_key == 0) {
			menu_scr.counter_star_num_lvl = 0;
			PlayerPrefs.SetInt ("cnt_lvl", menu_scr.counter_star_num_lvl);
		}
		// check scene name.
		if (menu_scr.lvl_name [0] != string.Empty) {			
			// Scans the first counter_star_num_lvl saved names. On a match it stops with
			// data_counter at that slot; without one it ends with data_counter equal to the
			// counter.
			for (data_counter = 0; data_counter < menu_scr.counter_star_num_lvl; data_counter++) {
				if (menu_scr.lvl_name [data_counter] == SceneManager.GetActiveScene ().name) {				
					// The next slot is only set while the index is below 79, which keeps
					// data_counter + 1 within the eighty slots.
					if (data_counter < 79) {
						menu_scr.find_next_lvl_win_mode = data_counter + 1;
					}
					menu_scr.lvl_name[data_counter] = SceneManager.GetActiveScene().name;
					PlayerPrefs.SetString("lvl_key"+data_counter.ToString(),menu_scr.lvl_name[data_counter]);

					// The next-level button shows only if the slot after this one is empty and
					// lvl_next is lower than that slot's index.
					if (menu_scr.lvl_name [menu_scr.find_next_lvl_win_mode] == string.Empty && menu_scr.lvl_next < menu_scr.find_next_lvl_win_mode) {				
						menu_scr.next_lvl_btn = true;
					} else {					
						menu_scr.next_lvl_btn = false;
					}

					allow_to_count = false;
					break;
				} else {
					// If the last recorded slot was checked without a match, the scene is new: the
					// button shows and it will be appended.
					if (data_counter == menu_scr.counter_star_num_lvl - 1) {					
						menu_scr.next_lvl_btn = true;
						allow_to_count = true;
					}
				}
			}

			// A new scene is written to the first unused slot, index counter_star_num_lvl.
			if (allow_to_count) {
				menu_scr.lvl_name[menu_scr.counter_star_num_lvl] = SceneManager.GetActiveScene().name;
				PlayerPrefs.SetString("lvl_key"+menu_scr.counter_star_num_lvl.ToString(),menu_scr.lvl_name[menu_scr.counter_star_num_lvl]);
			}
		} else {			
			// With no saved names at all, the scene is written at the counter's slot and treated
			// as new.
			menu_scr.lvl_name [menu_scr.counter_star_num_lvl] = SceneManager.GetActiveScene ().name;
			PlayerPrefs.SetString ("lvl_key" + menu_scr.counter_star_num_lvl.ToString (), menu_scr.lvl_name [menu_scr.counter_star_num_lvl]);
			allow_to_count = true;
			menu_scr.next_lvl_btn = true;
		}
		// Waits a second for the score board to open before showing the stars.
		yield return new WaitForSeconds (1f);
		// stars rate.
		if (((time_extra - 2) < time_3) && count_pipe < pipe_3) {
			// Example with lvl_next < 16: time_extra 40 and 12 pipes gives 38 < 41 and 12 < 18, so
			// 3 stars. The rating goes to data_counter when that slot holds this scene, otherwise
			// to counter_star_num_lvl.
			if (menu_scr.lvl_name [data_counter] != SceneManager.GetActiveScene ().name) {
				menu_scr.count_stars [menu_scr.counter_star_num_lvl] = 3;
				PlayerPrefs.SetInt ("star_key" + menu_scr.counter_star_num_lvl.ToString (), menu_scr.count_stars [menu_scr.counter_star_num_lvl]);
			} else {
				menu_scr.count_stars [data_counter] = 3;
				PlayerPrefs.SetInt ("star_key" + data_counter.ToString (), menu_scr.count_stars [data_counter]);
			}
			GameObject.Find ("score_board_on").GetComponent<Animator> ().Play ("blink");
			GameObject.Find ("blink_light").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("star_impact").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("star").GetComponent<Animator> ().Play ("star");
			yield return new WaitForSeconds (0.5f);
			GameObject.Find ("star_impact").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("star_1").GetComponent<Animator> ().Play ("star");
			yield return new WaitForSeconds (0.5f);
			GameObject.Find ("star_impact").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("star_2").GetComponent<Animator> ().Play ("star");
			// 2 star rate. 
		} else if (((time_extra - 2) < time_2) && count_pipe < pipe_2) {
			// Example: time_extra 45 and 12 pipes fails 43 < 41 but passes 43 < 45 and 12 < 20, so
			// 2 stars.
			if (menu_scr.lvl_name [data_counter] != SceneManager.GetActiveScene ().name) {
				menu_scr.count_stars [menu_scr.counter_star_num_lvl] = 2;
				PlayerPrefs.SetInt ("star_key" + menu_scr.counter_star_num_lvl.ToString (), menu_scr.count_stars [menu_scr.counter_star_num_lvl]);
			} else {
				menu_scr.count_stars [data_counter] = 2;
				PlayerPrefs.SetInt ("star_key" + data_counter.ToString (), menu_scr.count_stars [data_counter]);
			}
			GameObject.Find ("score_board_on").GetComponent<Animator> ().Play ("blink");
			GameObject.Find ("blink_light").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("star_impact").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("star").GetComponent<Animator> ().Play ("star");
			yield return new WaitForSeconds (0.5f);
			GameObject.Find ("star_impact").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("star_1").GetComponent<Animator> ().Play ("star");            // 1 star rate.
		} else if (((time_extra - 2) < time_1) && count_pipe < pipe_1) {
			// One star needs time_extra - 2 below time_1 and count_pipe below pipe_1.
			if (menu_scr.lvl_name [data_counter] != SceneManager.GetActiveScene ().name) {
				menu_scr.count_stars [menu_scr.counter_star_num_lvl] = 1;
				PlayerPrefs.SetInt ("star_key" + menu_scr.counter_star_num_lvl.ToString (), menu_scr.count_stars [menu_scr.counter_star_num_lvl]);
			} else {
				menu_scr.count_stars [data_counter] = 1;
				PlayerPrefs.SetInt ("star_key" + data_counter.ToString (), menu_scr.count_stars [data_counter]);
			}    
			GameObject.Find ("score_board_on").GetComponent<Animator> ().Play ("blink");
			GameObject.Find ("blink_light").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("star_impact").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("star").GetComponent<Animator> ().Play ("star");
		} else {
			// With no thresholds met, 0 stars are saved; a replay with a worse result overwrites
			// an earlier better rating.
			if (menu_scr.lvl_name [data_counter] != SceneManager.GetActiveScene ().name) {
				menu_scr.count_stars [menu_scr.counter_star_num_lvl] = 0;
				PlayerPrefs.SetInt ("star_key" + menu_scr.counter_star_num_lvl.ToString (), menu_scr.count_stars [menu_scr.counter_star_num_lvl]);
			} else {
				menu_scr.count_stars [data_counter] = 0;
				PlayerPrefs.SetInt ("star_key" + data_counter.ToString (), menu_scr.count_stars [data_counter]);
			}
			// In lvl_14 and lvl_15, a zero-star finish hides and disables the next_again button.
			if (SceneManager.GetActiveScene ().name == "lvl_14" | SceneManager.GetActiveScene ().name == "lvl_15") {
				GameObject.Find ("next_again").GetComponent<CanvasGroup> ().alpha = 0f;
				GameObject.Find ("next_again").GetComponent<CanvasGroup> ().blocksRaycasts = false;
				GameObject.Find ("next_again").GetComponent<CanvasGroup> ().interactable = false;
			}
		}
		// LVL lvlid counter.
		if (menu_scr.lvl_next < 79 && allow_to_count) {
			// The saved counter rises only for a newly recorded scene and only while lvl_next is
			// below 79.
			menu_scr.counter_star_num_lvl++;
			PlayerPrefs.SetInt ("cnt_lvl", menu_scr.counter_star_num_lvl);
		}
		// The result buttons become usable only now, after the stars have been shown.
		GameObject.Find ("next_again").GetComponent<CanvasGroup> ().interactable = true;
		GameObject.Find ("quit").GetComponent<CanvasGroup> ().interactable = true;
		GameObject.Find ("again").GetComponent<CanvasGroup> ().interactable = true;
	}

	/// <summary>
	/// Steers the heading once per physics step toward the current waypoint; Update then applies it
	/// as movement.
	/// </summary>
	void FixedUpdate() {	
		//face target point .
		// Move.
		targetHeading = waypoints_water [targetwaypoint_water].position - xform.position;
		// Moves the heading a fraction bounce_water × deltaTime of the way to the vector that
		// points at the waypoint; a larger bounce_water turns faster. At 100 with a 0.02 s step
		// the fraction is 2, which overshoots the target vector.
		currentHeading = Vector3.Lerp (currentHeading, targetHeading, bounce_water * Time.deltaTime);
	}

	/// <summary>
	/// Tutorial helper, called 0.7 s after a step through Invoke. It turns off the collider of each
	/// piece whose step flag is set, so that completed pieces can no longer be tapped.
	/// </summary>
	void lock_pipe(){
		if (tap_0 == 1) {
			GameObject.Find ("sh_3").GetComponent<Collider> ().enabled = false;
		}
		if (tap_1 == 1) {
			GameObject.Find ("sv").GetComponent<Collider> ().enabled = false;
		}
		if (tap_3 == 1) {
			GameObject.Find ("cur_2").GetComponent<Collider> ().enabled = false;
		}
		if (tap_4 == 1) {
			GameObject.Find ("sh_4").GetComponent<Collider> ().enabled = false;
		}
	}

	/// <summary>
	/// Tutorial pieces whose colliders loading_door turns off on lvl_0.
	/// </summary>
	public GameObject [] lock_pipes;
	public AndroidJavaClass jc;
	public AndroidJavaObject jo;
	/// <summary>
	/// Tutorial progress flags for lvl_0, each set to 1 when its step is tapped in order. lock_pipe
	/// and water_flow_speed read them.
	/// </summary>
	public int tap_0,tap_1,tap_2,tap_3,tap_4,tap_5,tap_6;
	/// <summary>
	/// Filled-pipe objects found by tag in Start and pushed to z = 3.8.
	/// </summary>
	public GameObject [] f_water_p;
	/// <summary>
	/// Objects tagged "Pipe" whose colliders loading_door turns on.
	/// </summary>
	public GameObject [] pipes_free;

	/// <summary>
	/// Each frame this does several things: queues the elapsed-second count, moves the water and
	/// advances its waypoint, watches for a stall, spins the gems, bobs auto_pup, starts the
	/// countdown, and handles a mouse tap (blocks, tutorial, gems, circle pipe, pipe swap).
	/// </summary>
	void Update () {

		// Queues timer_sett_extra every frame; that method's CancelInvoke keeps the count at about
		// one per second.
		if (loading && !timer_off) {
			Invoke ("timer_sett_extra", 1);
		}

		// The water moves only after loading and stops for good once the level is lost.
		if (loading && !lose) {
			
			// allow_t_switch resetting the index to 0 is what restarts the movement cycle for a
			// newly entered pipe.
			if (targetwaypoint_water == 0) {
				loop_move_cycle_of_Water = true;
			}

			// Movement is the heading times deltaTime times speed_water. Since the heading is not
			// normalized, speed also depends on distance to the waypoint.
			xform.position += currentHeading * Time.deltaTime * speed_water;
			offset_way = xform.position - waypoints_water [targetwaypoint_water].position;

			if (loop_move_cycle_of_Water) {
				//next waypoint 2
				if (offset_way.magnitude <= waypointRadius) {
					// Reaching a waypoint aims at the next one. The index only moves forward, so
					// each point is visited once per run.
					targetwaypoint_water++;
					//Reset 			
					if (targetwaypoint_water >= waypoints_water.Length) {
						// After the fifth waypoint, the index goes back to 4 and stays on the
						// exit. The run ends, point_name is cleared as "no next pipe yet", and the
						// stall guard is reset.
						targetwaypoint_water = 4;
						loop_move_cycle_of_Water = false;
						point_name = string.Empty;
						deat_time_bool = false;
					}
				}
			}

			// Stall check: the water is on the exit, no lose_time is pending, and the exit trigger
			// has been crossed. A loss is started only if the flow speed-up button is not
			// interactable and the level is not won.
			if (targetwaypoint_water == 4 && !deat_time_bool && point_name_extra == waypoints_water [4].name) {
				if (!GameObject.Find ("flow_speed").GetComponent<CanvasGroup> ().interactable && !win) {
					StartCoroutine (lose_time ());
				}
			}
		}
		// The angular velocities are set again every frame; the z value of 5 × deltaTime is about
		// 0.08 rad/s at 60 fps.
		GameObject.Find ("gem").GetComponent<Rigidbody> ().angularVelocity = new Vector3 (0, 0, 5 * Time.deltaTime);
		GameObject.Find ("gem_2").GetComponent<Rigidbody> ().angularVelocity = new Vector3 (0, 0, 5 * Time.deltaTime);
		GameObject.Find ("red_gem").GetComponent<Rigidbody> ().angularVelocity = new Vector3 (0, 0, 5 * Time.deltaTime);
		GameObject.Find ("circle_motor").GetComponent<Rigidbody> ().angularVelocity = new Vector3 (0, 0,1.5f* Time.deltaTime+0.5f);
		if (!Piston) {				
			// auto_pup's y moves between 6 and 7 with a one-second ramp each way, except during
			// slow motion.
			GameObject.Find ("auto_pup").transform.position = new Vector3 (GameObject.Find ("auto_pup").transform.position.x,6f + Mathf.PingPong (Time.time, 1), GameObject.Find ("auto_pup").transform.position.z);
		}			
		// A new countdown coroutine is started every frame while play runs.
		if (loading && !win && !lose && !timer_off) {
			StartCoroutine (timer_of_game());
		}		

		// Taps are read only while p_out's targetwaypoint_pipes_out is 0. The raycast hits the
		// first collider under the cursor, which is why Start moves some objects to Ignore
		// Raycast.
		if (p_out.targetwaypoint_pipes_out == 0 && Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				// that can tap.
				if (hit.collider != null && allow_click_2) {
					// click_2 is the hit name. The tag check finds the object again by that name
					// and breaks it through b2t if it is a block.
					click_2 = hit.collider.name;
					if (	GameObject.Find(click_2).tag == "block" | GameObject.Find(click_2).tag == "block_2") {
						b2t.Break_block ();
					} 
				}
				if (allow_click && hit.collider != null) {
					//Where we will tap.
					Click = hit.collider.name;
					// Tutorial chain: each step needs the previous tap_ flag. It closes one hint,
					// opens the next, enables the next piece and, for most steps, locks finished
					// pieces 0.7 s later through lock_pipe.
					if (SceneManager.GetActiveScene().name == "lvl_0"){
						
						// The first step has no flag check, so a tap on sv restarts this step
						// whenever it is hit.
						if (Click == "sv") {
							GameObject.Find ("tam_msg").GetComponent<Animator> ().Play ("tab_msg_close");
							GameObject.Find ("tam_msg_1").GetComponent<Animator> ().Play ("tab_msg");
							tap_0 = 1;
							Invoke ("lock_pipe", 0.7f);
							GameObject.Find ("cur_2").GetComponent<Collider> ().enabled = true;
						}
						if (Click == "cur_2" && tap_0 == 1) {
							GameObject.Find ("tam_msg_1").GetComponent<Animator> ().Play ("tab_msg_close");
							GameObject.Find ("tam_msg_2").GetComponent<Animator> ().Play ("tab_msg");
							GameObject.Find ("b0 (1)").GetComponent<Collider> ().enabled = true;
							tap_1 = 1;
							Invoke ("lock_pipe", 0.7f);
						}
						if (Click == "b0 (1)" && tap_1 == 1) {
							GameObject.Find ("tam_msg_2").GetComponent<Animator> ().Play ("tab_msg_close");
							GameObject.Find ("tam_msg_3").GetComponent<Animator> ().Play ("tab_msg");
							GameObject.Find ("b0 (11)").GetComponent<Collider> ().enabled = true;
							tap_2 = 1;
						}
						if (Click == "b0 (11)" && tap_2 == 1) {
							GameObject.Find ("tam_msg_3").GetComponent<Animator> ().Play ("tab_msg_close");
							GameObject.Find ("tam_msg_4").GetComponent<Animator> ().Play ("tab_msg");
							GameObject.Find ("sh_4").GetComponent<Collider> ().enabled = true;
							tap_3 = 1;
							Invoke ("lock_pipe", 0.7f);
						}
						if (Click == "sh_4" && tap_3 == 1) {
							GameObject.Find ("tam_msg_4").GetComponent<Animator> ().Play ("tab_msg_close");
							GameObject.Find ("tam_msg_5").GetComponent<Animator> ().Play ("tab_msg");
							tap_4 = 1;
						}
						// tap_4 is set just above, so a single tap on sh_4 with tap_3 set runs
						// both this block and the one before in the same frame and also enables
						// cur_4.
						if (Click == "sh_4" && tap_4 == 1) {
							GameObject.Find ("tam_msg_4").GetComponent<Animator> ().Play ("tab_msg_close");
							GameObject.Find ("tam_msg_5").GetComponent<Animator> ().Play ("tab_msg");
							GameObject.Find ("cur_4").GetComponent<Collider> ().enabled = true;
							tap_5 = 1;
							Invoke ("lock_pipe", 0.7f);
						}
						if (Click == "cur_4" && tap_5 == 1) {
							GameObject.Find ("tam_msg_5").GetComponent<Animator> ().Play ("tab_msg_close");
							GameObject.Find ("tam_msg_6").GetComponent<Animator> ().Play ("tab_msg");
							tap_6 = 1;
							Invoke ("lock_pipe", 0.7f);
						}
					}
					// Opens the blue gem panel. The water stops, taps are locked and the trail
					// pauses. timer_off stops time counting and the countdown until
					// blue_gem_close.
					if (Click == "b_gem_blue") {		
						GameObject.Find ("blue_gem").GetComponent<Animator> ().Play ("blue_gem");
						speed_water = 0.0f;					
						allow_click = false;
						tr.pausing = true;
						timer_off = true;
					}
					if (Click == "b_gem_red") {					
						GameObject.Find ("red_gemm").GetComponent<Animator> ().Play ("red_gem");
						speed_water = 0.0f;					
						allow_click = false;
						tr.pausing = true;
						timer_off = true;
					}
					// Before the slow-motion coroutine starts, the gem object is moved to z = -2.
					if (GameObject.Find (Click).tag == "gem") {
						GameObject.Find ("gem").transform.position = new Vector3 (GameObject.Find ("gem").transform.position.x, GameObject.Find ("gem").transform.position.y, -2);
						StartCoroutine (gem_slow_motion ());
					}
					// Each tap turns the circle assembly one step and renames its pieces to match
					// the new orientation. allow_t_switch dispatches on these names, so the rename
					// decides which case runs when the water enters.
					if (GameObject.Find (Click).tag == "circle_pipe") {
						GameObject.Find ("circle_pipe").GetComponent<AudioSource> ().Play ();
						if (circle_count == 0) {
							// Step 0 to 1: the straight piece goes from v5 to h6 names, and the
							// curved piece from cur_6 to cul_6.
							GameObject.Find ("sphere_pipe").GetComponent<Animator> ().Play ("circle_of_pipes_1");
							GameObject.Find ("sv_5").name = "sh_6";
							GameObject.Find ("m_point_v5_0").name = "m_point_h6_0";
							GameObject.Find ("point_v5_1").name = "point_h6_1";
							GameObject.Find ("m_point_v5_2").name = "m_point_h6_2";
							GameObject.Find ("w_point_v5_4").name = "w_point_h6_4";
							GameObject.Find ("w_point_v5_3").name = "w_point_h6_3";
							GameObject.Find ("w_point_v5_2").name = "w_point_h6_2";
							GameObject.Find ("w_point_v5_1").name = "w_point_h6_1";
							GameObject.Find ("w_point_v5_0").name = "w_point_h6_0";
							GameObject.Find ("cur_6").name = "cul_6";
							GameObject.Find ("m_point_cur_6_0").name = "m_point_cul_6_0";
							GameObject.Find ("point_cur_6_1").name = "point_cul_6_1";		
							GameObject.Find ("m_point_cur_6_2").name = "m_point_cul_6_2";
							GameObject.Find ("w_point_cur_6_4").name = "w_point_cul_6_4";
							GameObject.Find ("w_point_cur_6_3").name = "w_point_cul_6_3";
							GameObject.Find ("w_point_cur_6_2").name = "w_point_cul_6_2";
							GameObject.Find ("w_point_cur_6_1").name = "w_point_cul_6_1";
							GameObject.Find ("w_point_cur_6_0").name = "w_point_cul_6_0";
						}
						if (circle_count == 1) {
							// Step 1 to 2: the straight piece goes back to v5, and the curved
							// piece from cul_6 to cld_6.
							GameObject.Find ("sphere_pipe").GetComponent<Animator> ().Play ("circle_of_pipes_2");
							GameObject.Find ("sh_6").name = "sv_5";
							GameObject.Find ("m_point_h6_0").name = "m_point_v5_0";
							GameObject.Find ("point_h6_1").name = "point_v5_1";
							GameObject.Find ("m_point_h6_2").name = "m_point_v5_2";
							GameObject.Find ("w_point_h6_4").name = "w_point_v5_4";
							GameObject.Find ("w_point_h6_3").name = "w_point_v5_3";
							GameObject.Find ("w_point_h6_2").name = "w_point_v5_2";
							GameObject.Find ("w_point_h6_1").name = "w_point_v5_1";
							GameObject.Find ("w_point_h6_0").name = "w_point_v5_0";
							GameObject.Find ("cul_6").name = "cld_6";
							GameObject.Find ("m_point_cul_6_0").name = "m_point_cld_6_0";
							GameObject.Find ("point_cul_6_1").name = "point_cld_6_1";		
							GameObject.Find ("m_point_cul_6_2").name = "m_point_cld_6_2";
							GameObject.Find ("w_point_cul_6_4").name = "w_point_cld_6_4";
							GameObject.Find ("w_point_cul_6_3").name = "w_point_cld_6_3";
							GameObject.Find ("w_point_cul_6_2").name = "w_point_cld_6_2";
							GameObject.Find ("w_point_cul_6_1").name = "w_point_cld_6_1";
							GameObject.Find ("w_point_cul_6_0").name = "w_point_cld_6_0";
						}
						if (circle_count == 2) {
							// Step 2 to 3: the straight piece goes to h6, and the curved piece
							// from cld_6 to crd_6.
							GameObject.Find ("sphere_pipe").GetComponent<Animator> ().Play ("circle_of_pipes_3");
							GameObject.Find ("sv_5").name = "sh_6";
							GameObject.Find ("m_point_v5_0").name = "m_point_h6_0";
							GameObject.Find ("point_v5_1").name = "point_h6_1";
							GameObject.Find ("m_point_v5_2").name = "m_point_h6_2";
							GameObject.Find ("w_point_v5_4").name = "w_point_h6_4";
							GameObject.Find ("w_point_v5_3").name = "w_point_h6_3";
							GameObject.Find ("w_point_v5_2").name = "w_point_h6_2";
							GameObject.Find ("w_point_v5_1").name = "w_point_h6_1";
							GameObject.Find ("w_point_v5_0").name = "w_point_h6_0";
							GameObject.Find ("cld_6").name = "crd_6";
							GameObject.Find ("m_point_cld_6_0").name = "m_point_crd_6_0";
							GameObject.Find ("point_cld_6_1").name = "point_crd_6_1";		
							GameObject.Find ("m_point_cld_6_2").name = "m_point_crd_6_2";
							GameObject.Find ("w_point_cld_6_4").name = "w_point_crd_6_4";
							GameObject.Find ("w_point_cld_6_3").name = "w_point_crd_6_3";
							GameObject.Find ("w_point_cld_6_2").name = "w_point_crd_6_2";
							GameObject.Find ("w_point_cld_6_1").name = "w_point_crd_6_1";
							GameObject.Find ("w_point_cld_6_0").name = "w_point_crd_6_0";
						}
						if (circle_count == 3) {
							// Step 3 to 0: the straight piece goes to v5, and the curved piece
							// from crd_6 back to cur_6, which completes the four-state cycle.
							GameObject.Find ("sphere_pipe").GetComponent<Animator> ().Play ("circle_of_pipes_4");
							GameObject.Find ("sh_6").name = "sv_5";
							GameObject.Find ("m_point_h6_0").name = "m_point_v5_0";
							GameObject.Find ("point_h6_1").name = "point_v5_1";
							GameObject.Find ("m_point_h6_2").name = "m_point_v5_2";
							GameObject.Find ("w_point_h6_4").name = "w_point_v5_4";
							GameObject.Find ("w_point_h6_3").name = "w_point_v5_3";
							GameObject.Find ("w_point_h6_2").name = "w_point_v5_2";
							GameObject.Find ("w_point_h6_1").name = "w_point_v5_1";
							GameObject.Find ("w_point_h6_0").name = "w_point_v5_0";
							GameObject.Find ("crd_6").name = "cur_6";
							GameObject.Find ("m_point_crd_6_0").name = "m_point_cur_6_0";
							GameObject.Find ("point_crd_6_1").name = "point_cur_6_1";		
							GameObject.Find ("m_point_crd_6_2").name = "m_point_cur_6_2";
							GameObject.Find ("w_point_crd_6_4").name = "w_point_cur_6_4";
							GameObject.Find ("w_point_crd_6_3").name = "w_point_cur_6_3";
							GameObject.Find ("w_point_crd_6_2").name = "w_point_cur_6_2";
							GameObject.Find ("w_point_crd_6_1").name = "w_point_cur_6_1";
							GameObject.Find ("w_point_crd_6_0").name = "w_point_cur_6_0";
						}
						// circle_count wraps from 3 to 0, so the next tap continues the cycle.
						circle_count++;
						if (circle_count > 3) {
							circle_count = 0;
						}
					}
					// Red gem: hides the gem, plays its effects and shakes the camera. It reveals
					// expire4 and, if present, cul_1, bringing cul_1 to z = 3.8 and enabling its
					// collider and child 3's renderer.
					if (GameObject.Find (Click).tag == "red_gem") {
						GameObject.Find ("red_gem").GetComponent<Collider> ().enabled = false;
						GameObject.Find ("red_gem").GetComponent<Renderer> ().enabled = false;
						GameObject.Find ("red_shiny").SetActive (false);
						GameObject.Find ("red_gem_exp").GetComponent<ParticleSystem> ().Play ();
						GameObject.Find ("red_gem_block_des").GetComponent<AudioSource> ().Play ();
						cam_shak.isPlaying = true;
						cam_shak.allow_to_shake ();
						cam_shak.PlayShake ();
						cam_shak.Duration = 0.8f;
						cam_shak.RotationDamper = 0.8f;
						if (GameObject.Find ("expire4") != null) {
							GameObject.Find ("expire4").GetComponent<Collider> ().enabled = true;
							GameObject.Find ("expire4").GetComponent<Renderer> ().enabled = true;
						}
						if (GameObject.Find ("cul_1") != null) {
							GameObject.Find ("cul_1").transform.position = new Vector3 (GameObject.Find ("cul_1").transform.position.x, GameObject.Find ("cul_1").transform.position.y, 3.8f);
							GameObject.Find ("cul_1").GetComponent<Collider> ().enabled = true;
							GameObject.Find ("cul_1").transform.GetChild (3).GetComponent<Renderer> ().enabled = true;
						}
					}
					// "expire" pieces only play the ignore sound.
					if (GameObject.Find (Click).tag == "expire") {
						GameObject.Find ("ignore").GetComponent<AudioSource> ().Play ();
					}
				}
			}
			// Right now if its pipe 
			if (Click != "Click" && Ret_first_letter (Click) != 'b' && GameObject.Find (Click).tag == "Pipe" | GameObject.Find (Click).tag == "full_pipe" && GameObject.Find (Click).tag != "full_water") {
				// A - object.   -----
				p_out.Switch_A = GameObject.Find (Click).transform;
				// Tapping a pipe other than the one named by pipe_name_place pairs the two as
				// Switch_A and Switch_B. Both colliders and p1's are turned off, and p_out begins
				// moving them; the actual move is done by p_out.
				if (p_out.Switch_A.name != pipe_name_place.Pipe_name) {
					// B - object.  ------	
					p_out.Switch_B = GameObject.Find (pipe_name_place.Pipe_name).transform;
					p_out.Switch_A.GetComponent<Collider> ().enabled = false;
					p_out.Switch_B.GetComponent<Collider> ().enabled = false;
					GameObject.Find ("p1").GetComponent<Collider> ().enabled = false;
					mirror_swa = p_out.Switch_A;
					mirror_swb = p_out.Switch_B;
					// The children's colliders are turned off 0.1 s later through mirror_swa and
					// mirror_swb.
					StartCoroutine (de_active_col ());
					p_out.loop_move_cycle_of_Pipes_out = true;
					// The loop flag is set before set_waypoint_of_a_to_b is called, the same order
					// used here for every swap.
					p_out.set_waypoint_of_a_to_b ();
					allow_to_change = true;
					GameObject.Find ("pipe_snd").GetComponent<AudioSource> ().Play ();
				} else {
					allow_to_change = false;
				}
			}
		}

	}

	/// <summary>
	/// After 0.1 s, turns off the colliders of the first three children of both swapped pipes. Each
	/// pipe needs at least three children, each with a Collider.
	/// </summary>
	IEnumerator de_active_col(){
		yield return new WaitForSeconds (0.1f);
		for (int k = 0; k < 3; k++) {
			mirror_swa.GetChild (k).GetComponent<Collider> ().enabled = false;
			mirror_swb.GetChild (k).GetComponent<Collider> ().enabled = false;
		}
	}

	/// <summary>
	/// Returns the first character. On an empty string this indexer throws
	/// IndexOutOfRangeException.
	/// </summary>
	public char Ret_first_letter(string str)
	{
		return str [0];
	}

	/// <summary>
	/// Returns the character at index 1; throws IndexOutOfRangeException when the string is shorter
	/// than two characters.
	/// </summary>
	public char Ret_second_letter(string str)
	{
		return str [1];
	}

	/// <summary>
	/// Returns the character at index 2; throws IndexOutOfRangeException when the string is shorter
	/// than three characters.
	/// </summary>
	public char Ret_third_letter(string str)
	{
		return str [2];
	}

}
