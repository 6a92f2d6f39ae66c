/*
 * Tests the main menu, settings, help and level-select scenes. They cover first-run defaults
 * written to PlayerPrefs, the start button label chosen from key_num, help and progress, and the
 * sound and particle toggles applied in both the menu and a level. They also cover moving between
 * scenes, with the Android ad and exit calls recorded in AndroidJavaObject.calls, and the
 * how_to_play screens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//主菜单、设置和各个画面
public class MenuTests
{
	[Fact]
	public void first_run_opens_the_main_menu()
	{
		// The camera rect is worked out at open from height 2340 and is kept after the height
		// changes. The rect height 0.821 equals 1920/2340 rounded, and y 0.090 is half the
		// remainder.
		Screen.height = 2340;
		Game.open("main_menu");
		// The icon and music are set wrong before play so that the asserts prove startup reapplies
		// the stored settings. On first run those are sound 1, help 0 and particles 1.
		Game.get<Image>("sound_ico_on").enabled = false;
		Game.get<AudioSource>("music").mute = true;
		Host.play(1.5f);
		Screen.height = 1920;
		Assert.Equal((1, 0, 1), (PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("help", 9), PlayerPrefs.GetInt("particles")));
		Assert.True(Game.get<Image>("sound_ico_on").enabled && Game.get<Image>("check").enabled);
		Assert.All(Host.menu_sounds, n => Assert.False(Game.get<AudioSource>(n).mute));
		Assert.All(Game.menu.active_particles_main_menu, p => Assert.True(p.isPlaying));
		Assert.Equal(("开始", "0"), (Game.text("start_btn"), Game.text("num_of_lvl")));
		Assert.Equal(("main_menu_frame", "title"), (Game.state("frame"), Game.state("board_img")));
		Assert.True(Game.sounded("slider"));
		Rect rect = Game.get<Camera>("Main Camera").rect;
		Assert.Equal((0f, 0.090f, 1f, 0.821f), (rect.x, (float)System.Math.Round(rect.y, 3), rect.width, (float)System.Math.Round(rect.height, 3)));
	}

	[Fact]
	public void the_start_button_and_saved_settings_follow_key_num_and_progress()
	{
		// With key_num and help set and lvls 4, the button shows the continue label and level 4.
		// Level select is enabled, and stored sound 0 and particles 0 are kept and applied.
		Game.open("main_menu", ("key_num", 1), ("help", 1), ("lvls", 4), ("sound", 0), ("particles", 0));
		Host.play(0.1f);
		Assert.Equal(("继续 ", "4"), (Game.text("start_btn"), Game.text("num_of_lvl")));
		Assert.True(Game.get<CanvasGroup>("levels").interactable);
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("particles")));
		Assert.False(Game.get<Image>("sound_ico_on").enabled || Game.get<Image>("check").enabled);
		Assert.All(Host.menu_sounds, n => Assert.True(Game.get<AudioSource>(n).mute));
		Assert.All(Game.menu.active_particles_main_menu, p => Assert.False(p.isPlaying));

		// A cnt_lvl of 79 switches the button to the finished label and disables start_continue.
		Game.open("main_menu", ("key_num", 1), ("help", 1), ("cnt_lvl", 79));
		Host.play(0.1f);
		Assert.Equal("通 关!", Game.text("start_btn"));
		Assert.False(Game.get<CanvasGroup>("start_continue").interactable);

		// Without key_num the stored settings are reset: sound goes back to 1, help to 0, and
		// level select is disabled.
		Game.open("main_menu", ("help", 1), ("sound", 0), ("lvls", 4));
		Host.play(0.1f);
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("sound"), PlayerPrefs.GetInt("help")));
		Assert.Equal("开始", Game.text("start_btn"));
		Assert.False(Game.get<CanvasGroup>("levels").interactable);
	}

	[Fact]
	public void start_shows_how_to_play_once_then_continues()
	{
		Game.open("main_menu");
		Host.play(0.1f);
		// The first start, with help still 0, goes to how_to_play and writes key_num 1, help 1 and
		// lvls 0. Once help is 1, start goes straight to the level saved in lvls.
		Game.press("set_key_num");
		Game.press("start_game");
		Assert.Equal("how_to_play", Game.scene);
		Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("key_num"), PlayerPrefs.GetInt("help"), PlayerPrefs.GetInt("lvls", 9)));
		PlayerPrefs.SetInt("lvls", 5);
		Game.press("main_menu");
		Game.press("set_key_num");
		Game.press("start_game");
		Assert.Equal("lvl_5", Game.scene);
	}

	[Fact]
	public void sound_on_off_in_the_menu_and_a_level()
	{
		Game.open("main_menu");
		Host.play(0.1f);
		// Each press flips the sound pref and the icon, and mutes or unmutes every menu sound.
		Game.press("sound_on_off");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.False(Game.get<Image>("sound_ico_on").enabled);
		Assert.All(Host.menu_sounds, n => Assert.True(Game.get<AudioSource>(n).mute));
		Game.press("sound_on_off");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.All(Host.menu_sounds, n => Assert.False(Game.get<AudioSource>(n).mute));

		// In a level, a stored sound 0 mutes both the level and the menu sources, and the toggle
		// unmutes both sets.
		Game.open("lvl_3", ("key_num", 1), ("sound", 0));
		Host.play(0.1f);
		Assert.All(Host.level_sounds.Concat(Host.menu_sounds), n => Assert.True(Game.get<AudioSource>(n).mute));
		Game.press("sound_on_off");
		Assert.True(Game.get<Image>("sound_ico_on").enabled);
		Assert.All(Host.level_sounds.Concat(Host.menu_sounds), n => Assert.False(Game.get<AudioSource>(n).mute));
	}

	[Fact]
	public void particles_on_off_in_the_menu_and_a_level()
	{
		Game.open("main_menu");
		Host.play(0.1f);
		// Turning particles off stores 0, hides the check mark and stops the menu particle
		// systems.
		Game.press("particle_on_off");
		Assert.Equal(0, PlayerPrefs.GetInt("particles"));
		Assert.False(Game.get<Image>("check").enabled);
		Assert.All(Game.menu.active_particles_main_menu, p => Assert.False(p.isPlaying));

		// In a level, the toggle stops and restarts every system in active_particles.
		Game.open("lvl_3", ("key_num", 1), ("particles", 1));
		Host.play(0.1f);
		Assert.All(Game.menu.active_particles, p => Assert.True(p.isPlaying));
		Game.press("particle_on_off");
		Assert.All(Game.menu.active_particles, p => Assert.False(p.isPlaying));
		Game.press("particle_on_off");
		Assert.All(Game.menu.active_particles, p => Assert.True(p.isPlaying));
	}

	[Fact]
	public void moving_between_screens()
	{
		Game.open("main_menu", ("key_num", 1), ("help", 1), ("lvls", 1));
		Host.play(1.5f);
		Game.press("select_levels");
		Assert.Equal("levels", Game.scene);
		// The loop stops at the first recorded call, and 30 tries bounds the wait.
		AndroidJavaObject.calls.Clear();
		//一半的时候放广告
		for (int i = 0; i < 30 && AndroidJavaObject.calls.Count == 0; i++)
		{
			Game.press("main_menu");
		}
		Assert.Equal("main_menu", Game.scene);
		Assert.Contains("mLoadAds(False, scence)", AndroidJavaObject.calls);
		Game.press("help_scene");
		Assert.Equal("setting_help", Game.scene);
		Game.press("main_menu");
		Host.play(1.5f);
		// The board animator state is cleared so the test can see settings set it to title again
		// between 1.2 s and 1.4 s.
		Game.get<Animator>("board_img").state = null;
		Game.press("settings");
		Host.play(1.2f);
		Assert.Null(Game.state("board_img"));
		Host.play(0.2f);
		Assert.Equal("title", Game.state("board_img"));
		// Escape on the main menu calls onExit, while in a level it opens the exit panel. exit_no
		// plays the panel out and exit_yes returns to the menu.
		Host.key(KeyCode.Escape);
		Host.play(0.1f);
		Assert.Contains("onExit()", AndroidJavaObject.calls);

		Game.open("lvl_3", ("key_num", 1));
		Host.play(0.1f);
		Host.key(KeyCode.Escape);
		Host.play(0.1f);
		Assert.Equal("exit_panel", Game.state("exit_panel"));
		Game.press("exit_no");
		Assert.Equal("exit_panel_out", Game.state("exit_panel"));
		Game.press("exit_yes");
		Assert.Equal("main_menu", Game.scene);
	}

	[Fact]
	public void how_to_play_screens()
	{
		Game.open("how_to_play", ("key_num", 1));
		Host.play(2);
		// In how_to_play the label gets a fixed text and retry reloads the same scene. In
		// setting_help the label becomes empty and retry goes to setting_help.
		Game.press("change_lbl_txt");
		Assert.Equal("گرفتم", Game.text("go_to_game_txt"));
		Game.press("retry");
		Assert.Equal("how_to_play", Game.scene);
		Assert.True(Time.timeSinceLevelLoad < 1);
		Game.press("help_scene");
		Game.press("change_lbl_txt");
		Assert.Equal("", Game.text("go_to_game_txt"));
		Game.press("retry");
		Assert.Equal("setting_help", Game.scene);
		Game.get<pipe_anim>("help").main_menu();
		Host.play(0.1f);
		Assert.Equal("main_menu", Game.scene);
		AndroidJavaObject.calls.Clear();
		// go_to_game from how_to_play always loads lvl_0 and only sometimes logs an ad call, so
		// the scene is reopened until one appears.
		for (int i = 0; i < 30 && AndroidJavaObject.calls.Count == 0; i++)
		{
			Game.open("how_to_play", ("key_num", 1));
			Game.press("go_to_game");
		}
		Assert.Equal("lvl_0", Game.scene);
		Assert.Contains("mLoadAds(False, scence)", AndroidJavaObject.calls);
	}
}
