/*
 * Drives level scene lvl_3 through the Game and Host helpers and checks the results. Every test
 * opens the scene with key_num set to 1 and seeds any other PlayerPrefs pairs it needs. It then
 * advances simulated time with Host.play, or with play_until up to a time limit, and acts with
 * taps and presses. The assertions check positions, tags, animator states, texts, sounds, saved
 * prefs and the ad calls recorded in AndroidJavaObject.calls.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//一关里的玩法
public class LevelTests
{
	/// <summary>
	/// The note shown at level start only has to be one of these five strings, so the test checks
	/// membership and never which one was picked.
	/// </summary>
	static readonly string[] hints = { "每关水流速度是不一样的。", "玩法教程可在设置或者主菜单中查看。", "这些管道被连接在一起，最后连接到出口，启动水流加速按钮。", "可以通过点击来揭开瓷砖，瓷砖后面可能有损坏的管道。", "任务和时间在发电站左面板中有提示， 时间耗完则失败。" };

	[Fact]
	public void the_level_opens_in_steps()
	{
		// After 0.1 s the board shows level 3 and a 90 second count. sh_5 and cul_1 wait at z 6.5,
		// behind the water plane at z 3.8.
		Game.open("lvl_3", ("key_num", 1));
		Host.play(0.1f);
		Assert.Equal(("3", "90"), (Game.text("lvl_p"), Game.text("counter")));
		Assert.Contains(Game.text("note_txt"), hints);
		Assert.Equal((6.5f, 6.5f, 3.8f), (Game.at("sh_5").z, Game.at("cul_1").z, Game.at("Water").z));
		// At 3.9 s nothing is loading yet and sh_1 cannot be clicked. By 4.1 s the loading state
		// has started, the door sound has played and the collider is on.
		Host.play(3.8f);
		Assert.Null(Game.state("loading"));
		Assert.False(Game.get<Collider>("sh_1").enabled);
		Host.play(0.2f);
		Assert.Equal("loading", Game.state("loading"));
		Assert.True(Game.sounded("door") && Game.get<Collider>("sh_1").enabled);
		// At 5.1 s the mission panel and counter animations run. The water still takes no clicks
		// until the 5 s after that have passed, about 10.1 s after load.
		Host.play(1);
		Assert.Equal(("panel_mission", "cnt_counter"), (Game.state("panel_mission"), Game.state("counter_start")));
		Assert.Equal(3500, Game.get<Renderer>("end").material.renderQueue);
		Assert.False(Host.water.loading || Host.water.allow_click);
		Host.play(5);
		Assert.True(Host.water.loading && Host.water.allow_click);
	}

	[Fact]
	public void the_countdown_turns_red_at_10_and_loses_at_0()
	{
		Game.open("lvl_3", ("key_num", 1));
		// Starting the slide timer at -70 shortens the wait, so the counter reads 11 after 19
		// simulated seconds.
		Host.water.slide.timer = -70;
		Host.play(19);
		Assert.Equal("11", Game.text("counter"));
		Assert.Equal(Color.white, Game.get<Text>("counter").color);
		// Reaching 10 switches the counter to water.color_timer and starts the tiktok sound.
		Host.play(1);
		Assert.Equal("10", Game.text("counter"));
		Assert.Equal((Color)Host.water.color_timer, Game.get<Text>("counter").color);
		Assert.True(Game.get<AudioSource>("tiktok").isPlaying);
		// At zero the level is lost and the ad call with False is recorded.
		Host.play(10);
		Assert.True(Host.water.lose);
		Assert.Contains("mLoadAds(False, scence)", AndroidJavaObject.calls);
		// One second later the lose panel animations run, and the board reports one pipe and 19
		// seconds.
		Host.play(1);
		Assert.Equal(("back_of_lose_panel", "blink_1", "lose_anim_button"), (Game.state("back_of_lose_panel"), Game.state("lose_board_off"), Game.state("lose_button")));
		Assert.Equal("1 段", Game.text("num_pipe_l"));
		Assert.Equal("19 秒", Game.text("time_board_l"));

		//蓝宝石面板开着时时间耗完，关上面板就输
		Game.open("lvl_3", ("key_num", 1));
		// Timer -85 plus 10.5 s to allow clicks, then 8 s with the blue gem panel open, uses up
		// the time while the panel still holds back the loss.
		Host.water.slide.timer = -85;
		Host.play(10.5f);
		Game.tap("b_gem_blue");
		Host.play(8);
		Assert.False(Host.water.lose);
		Game.press("blue_gem_close");
		Assert.True(Host.water.lose);
	}

	[Fact]
	public void a_tapped_pipe_swaps_with_the_spare_one()
	{
		Game.open("lvl_3", ("key_num", 1));
		Host.play(10.5f);
		// The cell of sh_1 and the spare slot p2 are recorded before the tap so both ends of the
		// swap can be checked.
		Vector3 cell = Game.at("sh_1"), spare = Game.at("p2");
		// Tapping sh_1 moves it into p2 and moves sv_1 into the old cell. p1 is tagged Center and
		// pipe_name_place records sh_1.
		Game.tap("sh_1");
		Assert.True(Game.near(Game.at("sv_1"), cell) && Game.near(Game.at("sh_1"), spare));
		Assert.True(Game.sounded("pipe_snd"));
		Assert.Equal(("Center", "sh_1"), (GameObject.Find("p1").tag, Host.water.pipe_name_place.Pipe_name));
		// The log is cleared so that the sound check after the second tap sees only new sounds. A
		// pipe already in the spare slot stays there silently.
		Engine.Log.Clear();
		Game.tap("sh_1");
		Assert.True(Game.near(Game.at("sh_1"), spare) && !Game.sounded("pipe_snd"));
	}

	[Fact]
	public void pipes_join_and_fall_back_when_their_parent_goes()
	{
		Game.open("lvl_3", ("key_num", 1));
		Vector3 c2 = Game.at("c2");
		// After joining, sv_1 snaps to y 1.815 above the source and sv_3 stays at c2. Both become
		// full_pipe and each join logs one stick sound.
		Game.join_all();
		Assert.Equal(("full_pipe", "full_pipe"), (GameObject.Find("sv_1").tag, GameObject.Find("sv_3").tag));
		Assert.True(Game.near(Game.at("sv_1"), new Vector3(0, 1.815f, 3.8f)) && Game.near(Game.at("sv_3"), c2));
		Assert.Equal(2, Engine.Log.Count(l => l == "sound stick"));
		// Tapping sv_1 out of the chain drops sv_3 back to tag Pipe and to scale (1.3, 1.1, 0.2),
		// while its position stays at c2.
		Game.tap("sv_1");
		GameObject sv_3 = GameObject.Find("sv_3");
		Assert.Equal("Pipe", sv_3.tag);
		Assert.Equal(new Vector3(1.3f, 1.1f, 0.2f), sv_3.transform.localScale);
		Assert.True(Game.near(sv_3.transform.position, c2));
	}

	[Fact]
	public void the_water_fills_joined_pipes_then_leaks_at_an_open_end()
	{
		Game.open("lvl_3", ("key_num", 1));
		Host.play(10.5f);
		Game.tap("sh_1");
		// With only sh_1 swapped, the water fills two pipes within 40 s. sv_1 turns full_water and
		// its waypoints are walked from w_point_v1_0.
		Game.play_until(() => Host.water.count_pipe == 2, 40);
		Assert.Equal("full_water", GameObject.Find("sv_1").tag);
		Assert.Equal("w_point_v1_0", Host.water.waypoints_water[0].name);
		Assert.True(Game.sounded("water_enters"));
		// The water then leaks at the open end. Its collider is disabled, the camera shakes,
		// particles play with a trail lifetime of 2, and the lose board counts 2 pipes.
		Game.play_until(() => Host.water.lose, 40);
		Assert.False(Game.get<Collider>("Water").enabled);
		Assert.True(Host.water.cam_shak.isPlaying && Host.water.ps.isPlaying);
		Assert.Equal(2, Host.water.tr.lifeTime);
		Assert.True(Game.sounded("ignore") && Game.sounded("drop_water_edge_a"));
		Assert.Equal(("back_of_lose_panel", "2 段"), (Game.state("back_of_lose_panel"), Game.text("num_pipe_l")));
		Assert.Contains("mLoadAds(False, scence)", AndroidJavaObject.calls);
		// After 2.1 s the shake and particles have stopped and the camera is back at (0, 1.5,
		// -10).
		Host.play(2.1f);
		Assert.False(Host.water.cam_shak.isPlaying || Host.water.ps.isPlaying);
		Assert.Equal(new Vector3(0, 1.5f, -10), Game.at("Main Camera"));
	}

	[Fact]
	public void the_water_reaches_the_end_and_wins_three_stars()
	{
		Game.open("lvl_3", ("key_num", 1), ("lvls", 3));
		Game.join_all();
		// Once every pipe is joined, the flow speed button is fully visible. Pressing it brings a
		// win within 4 s.
		Assert.Equal(1f, Game.get<CanvasGroup>("flow_speed").alpha);
		Game.press("water_flow_speed");
		Host.play(4);
		Assert.True(Host.water.win);
		Assert.Equal(("3 段", "4 秒"), (Game.text("num_pipe"), Game.text("time_board")));
		Assert.Equal(("open_score", "star"), (Game.state("score_board_holder"), Game.state("star_2")));
		// A win saves lvl_3 with 3 stars in slot 0 and sets cnt_lvl to 1.
		Assert.Equal(("lvl_3", 3, 1), (PlayerPrefs.GetString("lvl_key0"), PlayerPrefs.GetInt("star_key0"), PlayerPrefs.GetInt("cnt_lvl")));
		Assert.All(new[] { "next_again", "quit", "again" }, n => Assert.True(Game.get<CanvasGroup>(n).interactable));
		Assert.Contains("mLoadAds(False, scence)", AndroidJavaObject.calls);
	}

	[Fact]
	public void after_a_win_next_level_then_try_again()
	{
		Game.open("lvl_3", ("key_num", 1), ("lvls", 3));
		Game.win();
		Game.press("next_lvl");
		// next_lvl loads lvl_4 and stores 4 in lvls. try_again reloads the same scene, which the
		// under-1 s timeSinceLevelLoad shows.
		Assert.Equal(("lvl_4", 4), (Game.scene, PlayerPrefs.GetInt("lvls")));
		Host.play(2);
		Game.press("try_again");
		Assert.Equal("lvl_4", Game.scene);
		Assert.True(Time.timeSinceLevelLoad < 1);
	}

	[Fact]
	public void gems_slow_the_water_and_reveal_pipes()
	{
		Game.open("lvl_3", ("key_num", 1));
		Host.play(10.5f);
		Game.tap("gem");
		// The gem slows the flow for 4.5 s. Water speed drops to 0.05, bubble simulation and music
		// pitch drop to 0.3, and the camera shakes for 1.5 s.
		Assert.True(Game.sounded("slow_motion") && Host.water.gem_active && Host.water.cam_shak.Duration == 1.5f);
		// The counter then equals 103 minus the rounded seconds since load, which is 13 more than
		// a count of 90 - t.
		Assert.Equal((103 - Mathf.RoundToInt(Time.timeSinceLevelLoad)).ToString(), Game.text("counter"));
		Assert.Equal((0.05f, 0.3f, 0.3f), (Host.water.speed_water, Host.water.ps_bubble.main.simulationSpeed, Game.get<AudioSource>("music").pitch));
		// The slow gem also brings sh_5 forward to the play plane at z 3.8 and makes it visible
		// and clickable.
		Assert.Equal(3.8f, Game.at("sh_5").z);
		Assert.True(Game.get<Renderer>("sh5_img").enabled && Game.get<Collider>("sh_5").enabled);
		Host.play(4.5f);
		Assert.Equal((0.2f, 1f, 1f), (Host.water.speed_water, Host.water.ps_bubble.main.simulationSpeed, Game.get<AudioSource>("music").pitch));
		Assert.False(Host.water.gem_active || Host.water.cam_shak.isPlaying);

		// The red gem enables and shows expire4 and reveals cul_1 at z 3.8. Tapping expire4 then
		// only plays the ignore sound.
		Host.tap("red_gem");
		Host.play(0.1f);
		Assert.True(Game.sounded("red_gem_block_des") && Host.water.cam_shak.isPlaying);
		Assert.True(Game.get<Collider>("expire4").enabled && Game.get<Renderer>("expire4").enabled);
		Assert.Equal(3.8f, Game.at("cul_1").z);
		Assert.True(Game.get<Renderer>("cul_1_img").enabled && Game.get<Collider>("cul_1").enabled);
		Game.tap("expire4");
		Assert.True(Game.sounded("ignore"));

		Game.tap("b_gem_blue");
		Assert.Equal(("blue_gem", (string)null), (Game.state("blue_gem"), Game.state("red_gemm")));
		// While the blue gem panel is open the water stops, the trail pauses and the timer is off.
		// time_extra stays frozen for the 3 s that follow.
		Assert.True(Host.water.speed_water == 0 && Host.water.tr.pausing && Host.water.timer_off);
		int played = Host.water.time_extra;
		Host.play(3);
		Assert.Equal(played, Host.water.time_extra);
		// Closing the panel fades it to alpha 0 and restores speed 0.2, the trail and the timer.
		// Closing the red gem panel leaves clicks allowed.
		Game.press("blue_gem_close");
		Assert.Equal(("blue_gem_close", 0f), (Game.state("blue_gem"), Game.get<CanvasGroup>("blue_gem").alpha));
		Assert.True(Host.water.speed_water == 0.2f && !Host.water.tr.pausing && !Host.water.timer_off);
		Game.tap("b_gem_red");
		Game.press("red_gem_close");
		Assert.Equal("red_gem_close", Game.state("red_gemm"));
		Assert.True(Host.water.allow_click && !Host.water.timer_off);
	}

	[Fact]
	public void a_tile_breaks_and_uncovers_its_pipe()
	{
		Game.open("lvl_3", ("key_num", 1));
		Host.play(10.5f);
		Vector3 spare = Game.at("p2");
		// The first tap only tags the tile as block and leaves it visible. The second tap hides it
		// and plays block_sound, and the pipe cld underneath can then be swapped into the spare
		// slot.
		Game.tap("b_tile");
		Assert.Equal("block", GameObject.Find("b_tile").tag);
		Assert.True(Game.get<Renderer>("b_tile").enabled);
		Game.tap("b_tile");
		Assert.False(Game.get<Renderer>("b_tile").enabled || Game.get<Collider>("b_tile").enabled);
		Assert.True(Game.sounded("block_sound"));
		Game.tap("cld");
		Assert.True(Game.near(Game.at("cld"), spare));
	}

	[Fact]
	public void zero_clears_progress()
	{
		Game.open("lvl_3", ("key_num", 1), ("cnt_lvl", 2), ("lvls", 2), ("star_key1", 3));
		PlayerPrefs.SetString("lvl_key1", "lvl_1");
		Host.play(0.1f);
		Game.press("zero");
		// The fallbacks 9 and "x" tell a deleted key from a stored value. zero writes 0 and the
		// empty string, and it does so for slot 79 too, which was never set.
		Assert.Equal((0, 0, 0, ""), (PlayerPrefs.GetInt("cnt_lvl", 9), PlayerPrefs.GetInt("lvls", 9), PlayerPrefs.GetInt("star_key1", 9), PlayerPrefs.GetString("lvl_key1", "x")));
		Assert.Equal(0, PlayerPrefs.GetInt("star_key79", 9));
	}
}
