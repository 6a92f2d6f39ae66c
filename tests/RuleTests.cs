/*
 * Tests the scoring and board rules on larger layouts. Some tests play a level to a win and read
 * the stars and slots saved in PlayerPrefs. Others build a board with Game.board, placing a source
 * and pieces through Host.pipe, Host.thing and Host.collider, then check where pieces snap, which
 * way the water runs, when a leak loses, and how the circle pipe and the tutorial advance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

//大棋盘上的玩法和玩法背后的规则
public class RuleTests
{
	//赢小关卡：time_extra 从接好时的这个值算起，再多 pipes 段管道
	static int stars(string scene, int lvls, int time_extra, int pipes)
	{
		// The win's stars are read from slot 0 with fallback 9, so a level that saved nothing
		// returns 9.
		Game.open(scene, ("key_num", 1), ("lvls", lvls));
		Game.join_all();
		Host.water.time_extra = time_extra;
		Host.water.count_pipe += pipes;
		Game.press("water_flow_speed");
		Host.play(4);
		return PlayerPrefs.GetInt("star_key0", 9);
	}

	[Fact]
	public void stars_follow_time_and_pipe_count_per_level_range()
	{
		// On lvl_3, time 10 with no extra pipes gives 3 stars, 15 extra pipes gives 2, time 50
		// gives 1 and 17 extra pipes gives 0.
		Assert.Equal(new[] { 3, 2, 1, 0 }, new[] { stars("lvl_3", 3, 10, 0), stars("lvl_3", 3, 10, 15), stars("lvl_3", 3, 50, 0), stars("lvl_3", 3, 10, 17) });
		// lvl_24 still gives 3 stars at time 50 and gives 2 with 12 extra pipes, so its limits are
		// looser than those of lvl_3.
		Assert.Equal(new[] { 3, 2 }, new[] { stars("lvl_24", 24, 50, 0), stars("lvl_24", 24, 10, 12) });
		// Time 37 keeps 3 stars on lvl_3 but gives 2 on lvl_16, where 15 extra pipes give 1.
		Assert.Equal(new[] { 3, 2, 1 }, new[] { stars("lvl_3", 3, 37, 0), stars("lvl_16", 16, 37, 0), stars("lvl_16", 16, 10, 15) });
	}

	[Fact]
	public void a_replayed_level_keeps_its_slot()
	{
		Game.open("lvl_3", ("key_num", 1), ("lvls", 3));
		Game.win();
		Game.press("next_lvl");
		Game.win();
		// Replaying lvl_3 with 15 extra pipes overwrites slot 0 with 2 stars and leaves slot 1 and
		// cnt_lvl 2 alone. next_lvl then loads lvl_1, one past the replayed win's slot 0.
		Host.open("lvl_3");
		Game.join_all();
		Host.water.count_pipe += 15;
		Game.press("water_flow_speed");
		Host.play(4);
		Assert.Equal((2, "lvl_3", 3, "lvl_4", 2), (PlayerPrefs.GetInt("star_key0"), PlayerPrefs.GetString("lvl_key0"), PlayerPrefs.GetInt("star_key1"), PlayerPrefs.GetString("lvl_key1"), PlayerPrefs.GetInt("cnt_lvl")));
		Assert.False(Game.menu.next_lvl_btn);
		Game.press("next_lvl");
		Assert.Equal("lvl_1", Game.scene);
	}

	[Fact]
	public void next_level_past_78_goes_by_the_slot_of_the_win()
	{
		Game.open("lvl_79", ("key_num", 1), ("lvls", 79));
		Game.win();
		Assert.True(Game.menu.next_lvl_btn);
		// After lvl_79, next_lvl loads lvl_0 rather than an 80th level. lvls stays 79 and cnt_lvl
		// is 0.
		Game.press("next_lvl");
		Assert.Equal(("lvl_0", 79, 0), (Game.scene, PlayerPrefs.GetInt("lvls"), PlayerPrefs.GetInt("cnt_lvl")));
	}

	[Fact]
	public void a_pipe_snaps_on_at_the_offset_for_its_direction()
	{
		Game.board("lvl_3", () =>
		{
			// Vertical neighbours snap 1.815 from the full pipe, as sv at y -1.7 moves to -1.815.
			// Horizontal ones snap 1.75, as sh_1 at 6.6 moves to 6.75 and sh_3 at 3.4 moves to
			// 3.25.
			Game.source("sv_2", 0, 0);
			Host.pipe("sv_1", 0, 1.7f);
			Host.pipe("sv_3", -5, 0, "full_pipe").transform.localScale = new Vector3(1.3f, 1.65f, 0.2f);
			Host.pipe("sv", -5, -1.7f);
			Host.pipe("sh_2", 5, 0, "full_pipe").transform.localScale = new Vector3(1.75f, 1.3f, 0.2f);
			Host.pipe("sh_1", 6.6f, 0);
			Host.pipe("sh_4", 5, 5, "full_pipe").transform.localScale = new Vector3(1.75f, 1.3f, 0.2f);
			Host.pipe("sh_3", 3.4f, 5);
		});
		Host.play(0.1f);
		Assert.All(new[] { "sv_1", "sv", "sh_1", "sh_3" }, n => Assert.Equal("full_pipe", GameObject.Find(n).tag));
		Assert.Equal(new Vector3(0, 1.815f, 3.8f), Game.at("sv_1"));
		Assert.Equal(new Vector3(-5, -1.815f, 3.8f), Game.at("sv"));
		Assert.Equal(new Vector3(6.75f, 0, 3.8f), Game.at("sh_1"));
		Assert.Equal(new Vector3(3.25f, 5, 3.8f), Game.at("sh_3"));
		// A snapped vertical pipe takes the scale (1.3, 1.65, 0.15), while a snapped horizontal
		// one keeps (1.75, 1.3, 0.2).
		Assert.Equal(new Vector3(1.3f, 1.65f, 0.15f), GameObject.Find("sv_1").transform.localScale);
		Assert.Equal(new Vector3(1.75f, 1.3f, 0.2f), GameObject.Find("sh_1").transform.localScale);
	}

	[Fact]
	public void water_entering_a_pipe_at_its_4_end_runs_it_backwards()
	{
		Game.board("lvl_3", () =>
		{
			// The source fills sh_1 from its 4 end, so sh_2's waypoints are listed from
			// w_point_h2_4 down to _0. The water then travels left past x -2.4.
			Game.source("sh_1", 0, 0, 4);
			Host.pipe("sh_2", -1.75f, 0, "full_pipe").transform.localScale = new Vector3(1.75f, 1.3f, 0.2f);
		});
		Host.water.speed_water = 2;
		Game.play_until(() => Host.water.count_pipe == 2, 20);
		Assert.Equal(("w_point_h2_4", "w_point_h2_0"), (Host.water.waypoints_water[0].name, Host.water.waypoints_water[4].name));
		Game.play_until(() => Game.at("Water").x < -2.4f, 10);
	}

	[Fact]
	public void a_leak_does_not_lose_while_the_flow_button_is_open_or_a_gem_is_active()
	{
		Game.open("lvl_3", ("key_num", 1));
		Game.join_all();
		// Pulling sv_1 breaks the chain while the flow button is open. After 40 s the water waits
		// at waypoint 4 and the level is not lost.
		Game.tap("sv_1");
		Assert.True(Game.get<CanvasGroup>("flow_speed").interactable);
		Host.play(40);
		Assert.Equal(4, Host.water.targetwaypoint_water);
		Assert.False(Host.water.lose);

		Game.open("lvl_3", ("key_num", 1));
		// A gem tapped once the death timer has started also prevents the loss over the next 3 s.
		Game.play_until(() => Host.water.deat_time_bool, 45);
		Host.tap("gem");
		Host.play(3);
		Assert.False(Host.water.lose);
	}

	[Fact]
	public void the_circle_pipe_turns_and_the_water_follows_its_new_shape()
	{
		Game.board("lvl_23", () =>
		{
			Game.source("sv", 0, 0);
			GameObject sphere = Host.thing("sphere_pipe", 0, 2.6f);
			sphere.AddComponent<Animator>();
			Host.collider(sphere, 0.1f);
			GameObject circle = Host.thing("circle_pipe", 2.2f, -1.7f, "circle_pipe");
			circle.AddComponent<AudioSource>();
			Host.collider(circle, 0.4f);
			Host.pipe("sv_5", 0, 1.815f, "full_water").transform.localScale = new Vector3(1.3f, 1.65f, 0.2f);
			Host.pipe("cur_6", 0, 3.5f, "full_water");
			GameObject.Find("sv_5").transform.parent = GameObject.Find("cur_6").transform.parent = sphere.transform;
			Host.with<ParticleSystem>("active_for_attach_1");
		});
		// The first tap sets circle_of_pipes_1, creates the sh_6 and cul_6 pieces with their
		// points and removes sv_5.
		Host.play(10.5f);
		Game.tap("circle_pipe");
		Assert.Equal("circle_of_pipes_1", Game.state("sphere_pipe"));
		Assert.All(new[] { "sh_6", "m_point_h6_0", "point_h6_1", "m_point_h6_2", "w_point_h6_0", "w_point_h6_4", "cul_6", "m_point_cul_6_0", "point_cul_6_1", "m_point_cul_6_2", "w_point_cul_6_0", "w_point_cul_6_4" }, n => Assert.NotNull(GameObject.Find(n)));
		Assert.Null(GameObject.Find("sv_5"));
		string[][] shapes = { new[] { "sv_5", "cld_6", "w_point_cld_6_4" }, new[] { "sh_6", "crd_6", "w_point_crd_6_4" }, new[] { "sv_5", "cur_6", "w_point_cur_6_4" }, new[] { "sh_6", "cul_6", "w_point_cul_6_4" }, new[] { "sv_5", "cld_6", "w_point_cld_6_4" }, new[] { "sh_6", "crd_6", "w_point_crd_6_4" } };
		// Each further tap moves the state to (i + 1) % 4 + 1, which gives states 2, 3, 4, 1, 2,
		// 3, and rebuilds the matching straight pipe, curve and end waypoint.
		for (int i = 0; i < shapes.Length; i++)
		{
			Game.tap("circle_pipe");
			Assert.Equal("circle_of_pipes_" + ((i + 1) % 4 + 1), Game.state("sphere_pipe"));
			Assert.All(shapes[i], n => Assert.NotNull(GameObject.Find(n)));
		}
		Assert.True(Game.sounded("circle_pipe"));
		Host.water.speed_water = 2;
		// After seven taps the water enters sh_6 forward from _0 to _4. crd_6 is detached, its
		// middle point is tagged point, the sphere stops taking clicks and the attach particles
		// play.
		Game.play_until(() => Host.water.waypoints_water[0].name == "w_point_h6_0", 20);
		Assert.Equal("w_point_h6_4", Host.water.waypoints_water[4].name);
		Assert.Null(GameObject.Find("crd_6").transform.parent);
		Assert.Equal("point", GameObject.Find("m_point_crd_6_2").tag);
		Assert.False(Game.get<Collider>("sphere_pipe").enabled);
		Assert.True(Game.get<ParticleSystem>("active_for_attach_1").isPlaying);
	}

	[Fact]
	public void the_tutorial_steps_through_its_messages()
	{
		string[] locked = { "cur_2", "b0 (1)", "b0 (11)", "sh_4", "cur_4" };
		Game.board("lvl_0", () =>
		{
			Game.source("sv_1", 0, -5);
			Host.pipe("sh_1", 2.2f, 2.7f);
			Host.pipe("sv", -2.2f, 0);
			Host.pipe("cur_2", 0, 0);
			Host.pipe("sh_3", 2.2f, 0.5f);
			Host.pipe("sh_4", -2.2f, -2);
			Host.pipe("cur_4", 0, -2);
			foreach ((string n, float x, float y) in new[] { ("b0 (1)", 2.2f, -2f), ("b0 (11)", -2.2f, 4.5f) })
			{
				Host.collider(Host.thing(n, x, y, "block"), 0.5f).gameObject.AddComponent<MeshRenderer>();
			}
			// The tutorial starts with these pieces locked, and their colliders are checked off
			// after 10.5 s.
			Host.water.lock_pipes = locked.Select(GameObject.Find).ToArray();
		});
		Host.play(10.5f);
		Assert.Equal("tab_msg", Game.state("tam_msg"));
		Assert.All(locked, n => Assert.False(Game.get<Collider>(n).enabled));
		string[] taps = { "sv", "cur_2", "b0 (1)", "b0 (11)", "sh_4", "cur_4" };
		string[] opened = { "cur_2", "b0 (1)", "b0 (11)", "sh_4", "cur_4", null };
		string[] locks = { "sh_3", "sv", null, "cur_2", "sh_4", null };
		// Tap i opens message i+1 and closes the one before. It also unlocks opened[i] and locks
		// locks[i]: the first tap, on sv, opens tam_msg_1, unlocks cur_2 and locks sh_3.
		for (int i = 0; i < taps.Length; i++)
		{
			Game.tap(taps[i]);
			Assert.Equal("tab_msg", Game.state("tam_msg_" + (i + 1)));
			Assert.Equal("tab_msg_close", Game.state(i == 0 ? "tam_msg" : "tam_msg_" + i));
			Assert.True(opened[i] == null || Game.get<Collider>(opened[i]).enabled);
			Assert.True(locks[i] == null || !Game.get<Collider>(locks[i]).enabled);
		}
		// Starting the flow closes the sixth and last message.
		Host.water.water_flow_speed();
		Assert.Equal("tab_msg_close", Game.state("tam_msg_6"));
	}
}
