/*
 * Builds, in the engine's object list, the objects each scene's scripts look up, and drives those
 * scenes from outside. open fills the build list and loads a scene through a layout callback;
 * lay_out picks the menu, levels, help or level layout, assembled from thing, collider, cell and
 * pipe. play runs whole frames, tap turns an object's world position into a screen tap, and press
 * calls a public parameterless void method on a menu_script, pipe_anim or Way_manager. seen
 * reports only what changed since its last call, keeping earlier states in shown_before and
 * clearing the engine log and activity calls. lay_frame must run before pipe and water_at, because
 * pipes copy the water and p_out it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//宿主：做 Unity 和场景的事——按场景摆出脚本要找的物体，接好检视器里的引用，跑帧，传入点击和按钮
public static class Host
{
	/// <summary>
	/// Each name becomes a root object with an AudioSource in lay_common; level sounds are added
	/// only when lay_common gets true.
	/// </summary>
	public static readonly string[] level_sounds = { "star_impact", "cylander", "slow_motion", "water_enters", "block_sound", "pipe_snd", "tiktok", "ignore", "stick", "blink_light", "drop_water_edge_a", "door", "red_gem_block_des" };
	public static readonly string[] menu_sounds = { "slider", "btn", "wet_drop_audio", "music" };
	/// <summary>
	/// lay_frame makes each of these names an object carrying a Text, an Animator, a CanvasGroup or
	/// nothing, in that order.
	/// </summary>
	static readonly string[] level_texts = { "counter", "timer_p", "note_txt", "num_pipe", "time_board", "num_pipe_l", "time_board_l", "lvl_p" };
	static readonly string[] level_animators = { "loading", "panel_mission", "back_of_lose_panel", "lose_board_off", "lose_button", "score_board_holder", "score_board_on", "star", "star_1", "star_2", "exit_panel", "tam_msg", "tam_msg_1", "tam_msg_2", "tam_msg_3", "tam_msg_4", "tam_msg_5", "tam_msg_6" };
	static readonly string[] level_groups = { "flow_speed", "Setting", "retry_game" };
	static readonly string[] level_things = { "next_again", "quit", "auto_pup", "lamp", "shiny", "red_shiny" };
	//按钮所在的 CanvasGroup：不可交互时按不下去
	static readonly Dictionary<string, string> button_groups = new Dictionary<string, string> { ["water_flow_speed"] = "flow_speed", ["next_lvl"] = "next_again", ["set_key_num"] = "start_continue", ["start_game"] = "start_continue", ["select_levels"] = "levels" };
	/// <summary>
	/// Last reported state per object name, as a quoted text or shown/hidden, plus the " particles"
	/// key; lay_out clears it so the first seen after a load reports every non-empty state.
	/// </summary>
	static Dictionary<string, string> shown_before = new Dictionary<string, string>();

	/// <summary>
	/// Set by lay_frame; pipe copies both into every point_detector it builds, so pipes built
	/// before lay_frame hold whatever these held then.
	/// </summary>
	public static Way_manager water;
	public static Pipe_out p_out;

	//从这个场景开始：构建列表是 main_menu、lvl_0..lvl_79、levels、how_to_play、setting_help；lay 换掉场景的摆法
	public static void open(string scene, Action<string> lay = null)
	{
		// Build indices: main_menu 0, lvl_i at i + 1 (lvl_0 is 1, lvl_79 is 80), then levels 81,
		// how_to_play 82, setting_help 83.
		Engine.scenes = new List<string> { "main_menu" };
		Engine.scenes.AddRange(Enumerable.Range(0, 80).Select(i => "lvl_" + i));
		Engine.scenes.AddRange(new[] { "levels", "how_to_play", "setting_help" });
		// Must be set before Open, which clears every object and calls LayOut at once.
		Engine.LayOut = lay ?? lay_out;
		Engine.Open(scene);
	}

	public static void play(float seconds)
	{
		// Frames = seconds / 0.02 rounded: play(1) runs 50 frames, play(0.1f) 5, play(10.5f) 525.
		for (int i = 0; i < Mathf.RoundToInt(seconds / Engine.step); i++)
		{
			Engine.Frame();
		}
	}

	//点击棋盘上的物体：把它的位置变成屏幕点
	public static void tap(string name)
	{
		// Throws if no active object has that name; the tap is only read during the next Frame, so
		// a play must follow.
		Engine.Tap(Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position));
	}

	public static void key(KeyCode key)
	{
		Engine.Key(key);
	}

	//按下场景里按钮调用的公开方法；所在的 CanvasGroup 不可交互时返回 false
	public static bool press(string method)
	{
		// Only methods listed in button_groups are gated; if the group's object is not found, the
		// button counts as pressable.
		CanvasGroup group = button_groups.ContainsKey(method) ? GameObject.Find(button_groups[method])?.GetComponent<CanvasGroup>() : null;
		if (group != null && !group.interactable)
		{
			return false;
		}
		// Throws if no script declares the method; scripts are searched in creation order, so the
		// first one declaring it is called.
		MonoBehaviour script = scripts().First(s => button(s, method) != null);
		button(script, method).Invoke(script, null);
		return true;
	}

	public static bool is_button(string method)
	{
		return scripts().Any(s => button(s, method) != null);
	}

	static IEnumerable<MonoBehaviour> scripts()
	{
		// Only active Untagged objects are searched, each giving up to three scripts.
		return GameObject.FindGameObjectsWithTag("Untagged").SelectMany(g => new MonoBehaviour[] { g.GetComponent<menu_script>(), g.GetComponent<pipe_anim>(), g.GetComponent<Way_manager>() }).Where(s => s != null);
	}

	static MethodInfo button(MonoBehaviour script, string method)
	{
		// DeclaredOnly and Type.EmptyTypes keep only parameterless public instance methods
		// declared on the script's own type; a non-void return is then refused.
		MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
		return m != null && m.ReturnType == typeof(void) ? m : null;
	}

	//玩家看到的：场景、变了的文字、图标和粒子、播放的动画和声音、安卓活动收到的调用
	public static string seen()
	{
		List<string> lines = new List<string> { $"scene {SceneManager.GetActiveScene().name}, {Time.timeSinceLevelLoad:0.0} s in" };
		List<string> changed = new List<string>();
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Untagged"))
		{
			Text text = g.GetComponent<Text>();
			Image image = g.GetComponent<Image>();
			// A Text wins over an Image on the same object; objects with neither are skipped.
			string now = text != null ? "\"" + text.text + "\"" : image != null ? (image.enabled ? "shown" : "hidden") : null;
			// Empty texts are never reported and leave the old value stored, so a text that clears
			// and then returns to its old value is not reported again.
			if (now != null && now != "\"\"" && (!shown_before.TryGetValue(g.name, out string was) || was != now))
			{
				changed.Add(g.name + " " + now);
				shown_before[g.name] = now;
			}
		}
		List<ParticleSystem> systems = GameObject.FindGameObjectsWithTag("Untagged").Select(g => g.GetComponent<ParticleSystem>()).Where(p => p != null).ToList();
		// For example "3 of 28"; reported only when this string differs from the last one.
		string playing = systems.Count(p => p.isPlaying) + " of " + systems.Count;
		if (!shown_before.TryGetValue(" particles", out string before) || before != playing)
		{
			changed.Add("particles playing " + playing);
			shown_before[" particles"] = playing;
		}
		if (changed.Count > 0)
		{
			lines.Add("shown: " + string.Join(", ", changed));
		}
		// "anim " is 5 characters and "sound " 6; Distinct keeps the first occurrence of each and
		// its order.
		List<string> anims = Engine.Log.Where(l => l.StartsWith("anim ")).Select(l => l.Substring(5)).Distinct().ToList();
		List<string> sounds = Engine.Log.Where(l => l.StartsWith("sound ")).Select(l => l.Substring(6)).Distinct().ToList();
		if (anims.Count > 0)
		{
			lines.Add("animations: " + string.Join(", ", anims));
		}
		if (sounds.Count > 0)
		{
			lines.Add("sounds: " + string.Join(", ", sounds));
		}
		if (AndroidJavaObject.calls.Count > 0)
		{
			lines.Add("activity: " + string.Join(", ", AndroidJavaObject.calls));
		}
		// Clearing makes the next call report only what happens after this one.
		Engine.Log.Clear();
		AndroidJavaObject.calls.Clear();
		// The newline plus two spaces indents every line after the scene line.
		return string.Join("\n  ", lines);
	}

	public static void lay_out(string scene)
	{
		shown_before.Clear();
		if (scene == "main_menu")
		{
			lay_menu();
		}
		else if (scene == "levels")
		{
			lay_common(false);
		}
		else if (scene == "how_to_play" || scene == "setting_help")
		{
			lay_help();
		}
		else
		{
			// Every other name, including every lvl_ scene, gets the same small level.
			lay_level();
		}
	}

	// ---- pieces ----

	public static GameObject thing(string name, float x = 0, float y = 0, string tag = "Untagged", Transform parent = null, float z = 3.8f)
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.parent = parent;
		// A child sits at z 0 in its parent; a root defaults to z 3.8, in front of the camera at z
		// -10.
		g.transform.localPosition = new Vector3(x, y, parent == null ? z : 0);
		return g;
	}

	public static T with<T>(string name) where T : Component, new()
	{
		return thing(name).AddComponent<T>();
	}

	public static Collider collider(GameObject g, float radius, bool enabled = true)
	{
		Collider c = g.AddComponent<Collider>();
		c.radius = radius;
		c.enabled = enabled;
		return c;
	}

	//格子：管道掉回的位置
	public static GameObject cell(string name, float x, float y)
	{
		GameObject c = thing(name, x, y, "center_2");
		collider(c, 0.3f);
		return c;
	}

	//管道的种类：sv -> v0，sh_1 -> h1，cur -> cur_0，cld_2 -> cld_2
	static string kind(string pipe)
	{
		// Traced: "sv_3" gives 'v' + "3" = "v3"; "sh" gives "h0"; "cru" gives "cru_0".
		if (pipe[0] == 's')
		{
			return pipe[1] + (pipe.Length > 2 ? pipe.Substring(3) : "0");
		}
		return pipe.Length > 3 ? pipe : pipe + "_0";
	}

	static Vector3 end_of(char side)
	{
		// Half a unit toward the side; any letter other than u, d or l means right.
		return side == 'u' ? new Vector3(0, 0.5f, 0) : side == 'd' ? new Vector3(0, -0.5f, 0) : side == 'l' ? new Vector3(-0.5f, 0, 0) : new Vector3(0.5f, 0, 0);
	}

	// A pipe as the scripts expect it: the root (tag Pipe, collider, off until the level opens the pipes); child 0 and child 2 the
	// end points (tag point, point_detector); child 1 the middle (center_it); child 3 the image; then the waypoints w_point_<kind>_0..4.
	// Straight pipes run up (sv) or right (sh); a curve c<a><b> runs from its side a to its side b (u, d, l, r).
	public static GameObject pipe(string name, float x, float y, string tag = "Pipe", bool shown = true)
	{
		string k = kind(name);
		// a is where water enters: the bottom for sv, the left for sh, the side named by the
		// second letter for a curve; b is the opposite end unless a curve names its own.
		Vector3 a = name[0] == 's' ? (name[1] == 'v' ? end_of('d') : end_of('l')) : end_of(name[1]);
		Vector3 b = Vector3.zero - a;
		if (name[0] == 'c')
		{
			b = end_of(name[2]);
		}
		GameObject root = thing(name, x, y, tag);
		// The scale stretches the children: a straight pipe's ends sit 0.65 world units from its
		// centre across and 0.55 along.
		root.transform.localScale = name[0] == 'c' ? new Vector3(1f, 1f, 0.2f) : new Vector3(1.3f, 1.1f, 0.2f);
		// Pipe-tagged roots start untappable; other tags such as full_water get an enabled
		// collider.
		collider(root, 0.5f, tag != "Pipe");
		for (int i = 0; i < 3; i++)
		{
			// Child order is relied on: 0 and 2 are the end points, 1 the centre, 3 the image, 4
			// to 8 the waypoints that water_at reads.
			GameObject point = thing((i == 1 ? "point_" : "m_point_") + k + "_" + i, 0, 0, i == 1 ? "Untagged" : "point", root.transform);
			point.transform.localPosition = i == 0 ? a : i == 2 ? b : Vector3.zero;
			collider(point, i == 1 ? 0.1f : 0.25f);
			if (i == 1)
			{
				point.AddComponent<center_it>();
			}
			else
			{
				point_detector detector = point.AddComponent<point_detector>();
				detector.p_out = p_out;
				detector.water_det = water;
			}
		}
		thing(name == "sh_5" ? "sh5_img" : name + "_img", 0, 0, "Untagged", root.transform).AddComponent<MeshRenderer>().enabled = shown;
		for (int i = 0; i < 5; i++)
		{
			// Waypoints go a, halfway to the centre, centre, halfway to b, b; for sv the local y
			// values are -0.5, -0.25, 0, 0.25, 0.5.
			Vector3 at = i < 2 ? Vector3.Lerp(a, Vector3.zero, i / 2f) : Vector3.Lerp(Vector3.zero, b, (i - 2) / 2f);
			collider(thing("w_point_" + k + "_" + i, at.x, at.y, "Water_Way", root.transform), 0.1f);
		}
		return root;
	}

	static void sounds(string[] names)
	{
		foreach (string n in names)
		{
			with<AudioSource>(n);
		}
	}

	static ParticleSystem[] systems(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => with<ParticleSystem>(name + i)).ToArray();
	}

	//每个场景都有的：相机、menu_script、菜单声音、声音图标、退出面板
	static menu_script lay_common(bool level_sources)
	{
		// Size 6 shows 12 world units over 1920 pixels, 160 pixels per unit, centred at y 1.5.
		GameObject camera = thing("Main Camera", 0, 1.5f, "MainCamera", null, -10);
		camera.AddComponent<Camera>().orthographicSize = 6;
		camera.AddComponent<CameraShake>();
		menu_script menu = with<menu_script>("menu");
		sounds(menu_sounds);
		if (level_sources)
		{
			sounds(level_sounds);
			// Sixteen systems fx_0 to fx_15; lay_frame hands the first twelve to the water.
			menu.active_particles = systems("fx_", 16);
			with<Text>("lvl_p");
		}
		with<Image>("sound_ico_on");
		with<Animator>("exit_panel");
		with<Animator>("board_img");
		return menu;
	}

	public static void lay_menu()
	{
		menu_script menu = lay_common(false);
		menu.active_particles_main_menu = systems("menu_fx_", 12);
		with<Image>("check");
		with<Text>("start_btn");
		with<Text>("num_of_lvl");
		// With this group not interactable, press("select_levels") returns false on the main menu.
		with<CanvasGroup>("levels").interactable = false;
		with<CanvasGroup>("start_continue");
		with<Animator>("frame");
	}

	public static void lay_help()
	{
		lay_common(true);
		with<pipe_anim>("help");
		with<Text>("go_to_game_txt");
		with<Animator>("pipe");
	}

	// The level's frame without a board: the scripts, the spare place, the water, the gems and every UI, sound, animator and
	// particle object that Start, Update and the coroutines look up. The board goes on with pipe(), cell() and water_at().
	public static void lay_frame()
	{
		// lay_common first so the fx systems exist, then water and p_out before any pipe.
		menu_script menu = lay_common(true);
		water = with<Way_manager>("Water");
		p_out = with<Pipe_out>("pipes_out");
		water.menu_scr = menu;
		water.p_out = p_out;
		p_out.Water_Detect = water;
		foreach (string n in level_texts)
		{
			with<Text>(n);
		}
		foreach (string n in level_animators)
		{
			with<Animator>(n);
		}
		foreach (string n in level_groups)
		{
			with<CanvasGroup>(n);
		}
		// press("water_flow_speed") returns false until something sets this group interactable.
		GameObject.Find("flow_speed").GetComponent<CanvasGroup>().interactable = false;
		foreach (string n in level_things)
		{
			thing(n);
		}
		// The parent setter keeps the world position, so txt stays at the board's origin under
		// again.
		with<Text>("txt").transform.parent = thing("again").transform;
		with<Animator>("counter_start").gameObject.AddComponent<CanvasGroup>();
		foreach (string n in new[] { "red_gemm", "blue_gem" })
		{
			with<Animator>(n).gameObject.AddComponent<CanvasGroup>();
		}
		foreach (string n in new[] { "gem_exp", "red_gem_exp" })
		{
			with<ParticleSystem>(n);
		}
		ParticleSystem[] fx = menu.active_particles;
		water.ps = with<ParticleSystem>("leak");
		water.blue_fire_0 = fx[0];
		water.blue_fire_1 = fx[1];
		water.circle_bub = fx[2];
		water.wet_drop_decore = fx[3];
		water.steam = fx[4];
		water.ps_bubble = fx[5];
		water.wet_drop0 = fx[6];
		water.wet_drop1 = fx[7];
		water.wet_drop2 = fx[8];
		water.wet_drop3 = fx[9];
		water.water_splash_0 = fx[10];
		water.water_splash_1 = fx[11];
		water.cam_shak = GameObject.Find("Main Camera").GetComponent<CameraShake>();
		water.slide = with<slide>("slide");
		water.b2t = with<Block_2_tap>("tiles");
		water.b2t.water_det = water;
		water.tr = water.gameObject.AddComponent<trail>();
		water.xform = water.transform;
		water.color_timer = new Color32(255, 60, 40, 255);
		water.lock_pipes = new GameObject[0];
		water.speed_water = water.speed_water_after = 0.2f;
		water.bounce_water_after = water.bounce_water;
		water.waypointRadius = 0.1f;
		collider(water.gameObject, 0.2f);
		//备用位置 p2 和活动航点 p1 不挡点击（第 2 层）
		GameObject p1 = thing("p1", 2.2f, 0);
		GameObject p2 = thing("p2", 2.2f, 2.7f);
		// Raycast skips layer 2, so taps pass through p1 and p2, which still take part in trigger
		// contacts.
		p1.layer = p2.layer = 2;
		collider(p1, 0.3f);
		collider(p2, 0.3f);
		// One col component serves both the water and the spare place.
		water.pipe_name_place = p_out.col = p2.AddComponent<col>();
		p_out.Switch_A = thing("x", 2.2f, -3.5f).transform;
		p_out.Switch_B = thing("y", 2.2f, -3.5f).transform;
		p_out.switch_speed = 15;
		p_out.bounce_pipe = 50;
		foreach (string n in new[] { "gem", "gem_2", "red_gem", "circle_motor" })
		{
			// gem stands at x 1.2, gem_2, red_gem and circle_motor at -1.2; only gem and red_gem
			// get their own tags.
			thing(n, n == "gem" ? 1.2f : -1.2f, -1.7f, n == "red_gem" ? "red_gem" : n == "gem" ? "gem" : "Untagged").AddComponent<Rigidbody>();
		}
		foreach (string n in new[] { "gem", "red_gem" })
		{
			collider(GameObject.Find(n), 0.4f);
			GameObject.Find(n).AddComponent<MeshRenderer>();
		}
		collider(thing("b_gem_blue", 1.2f, -2.7f), 0.4f);
		collider(thing("b_gem_red", -1.2f, -2.7f), 0.4f);
		GameObject end = thing("end", 0, 0, "end");
		end.AddComponent<MeshRenderer>();
		collider(end, 0.3f);
	}

	//水从这根满水管道的 _0 航点出发
	public static void water_at(GameObject source)
	{
		// Child 4 is waypoint _0, the entry end a; children 4 to 8 become the water's route in
		// order.
		water.transform.position = source.transform.GetChild(4).position;
		for (int i = 0; i < 5; i++)
		{
			water.waypoints_water[i] = source.transform.GetChild(4 + i);
		}
	}

	// The small level: water rises from the full pipe sv; the cells above it hold the wrong pipes sh_1 and sh_2, the end sits
	// above them; sv_1 waits at the spare place p2 and sv_3 in the cell above it. A tile covers cld, the gems reveal sh_5, expire4 and cul_1.
	public static void lay_level()
	{
		lay_frame();
		// A y scale of 1.65 puts the source's ends 0.825 units above and below its centre.
		GameObject source = pipe("sv", 0, 0, "full_water");
		source.transform.localScale = new Vector3(1.3f, 1.65f, 0.2f);
		water_at(source);
		GameObject.Find("end").transform.position = new Vector3(0, 4.6f, 3.8f);
		cell("c1", 0, 1.815f);
		pipe("sh_1", 0, 1.815f);
		cell("c2", 0, 3.63f);
		pipe("sh_2", 0, 3.63f);
		cell("c3", 2.2f, 4.3f);
		pipe("sv_3", 2.2f, 4.3f);
		pipe("sv_1", 2.2f, 2.7f);
		cell("c4", -2.2f, 3.63f);
		pipe("cld", -2.2f, 3.63f);
		// At z 3 the tile is nearer the camera than the board at 3.8, so a ray at its screen point
		// reaches the tile first.
		GameObject tile = thing("b_tile", -2.2f, 3.63f, "block_2", null, 3f);
		tile.AddComponent<MeshRenderer>();
		collider(tile, 0.6f);
		cell("c5", -2.2f, 1.815f);
		pipe("sh_5", -2.2f, 1.815f, "Pipe", false);
		cell("c6", -2.2f, 0);
		pipe("cul_1", -2.2f, 0, "Pipe", false);
		GameObject expire = thing("expire4", -2.2f, -1.7f, "expire");
		expire.AddComponent<MeshRenderer>().enabled = false;
		collider(expire, 0.4f, false);
	}
}
