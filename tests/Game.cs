/*
 * Test helpers that reset PlayerPrefs, open a scene through Host, drive it with taps, presses and
 * frames, and read back texts, animator states, sounds and positions. Parallel tests are off
 * because the engine, Host and PlayerPrefs keep static state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//测试用：从这些设置开始一个场景，读玩家看到的
static class Game
{
	public static void open(string scene, params (string key, int value)[] prefs)
	{
		board(scene, null, prefs);
	}

	//lay 不为空时是测试自己摆的棋盘：关卡框架加上 lay 摆的东西
	public static void board(string scene, System.Action lay, params (string key, int value)[] prefs)
	{
		PlayerPrefs.DeleteAll();
		foreach ((string key, int value) in prefs)
		{
			PlayerPrefs.SetInt(key, value);
		}
		// A test's lay runs after lay_frame on every load, whatever the scene, so a scene change
		// rebuilds the test's own board.
		Host.open(scene, lay == null ? null : s =>
		{
			Host.lay_frame();
			lay();
		});
		// Clearing drops anything logged while laying out, leaving only what the test's own frames
		// cause.
		Engine.Log.Clear();
		AndroidJavaObject.calls.Clear();
	}

	public static T get<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string state(string name)
	{
		return get<Animator>(name).state;
	}

	public static string text(string name)
	{
		return get<Text>(name).text;
	}

	public static string scene => SceneManager.GetActiveScene().name;

	public static bool sounded(string name)
	{
		return Engine.Log.Contains("sound " + name);
	}

	public static Vector3 at(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	public static menu_script menu => get<menu_script>("menu");

	public static void tap(string name)
	{
		Host.tap(name);
		// One second is 50 frames; the tap is read in the first.
		Host.play(1);
	}

	public static void press(string method)
	{
		Assert.True(Host.press(method), method + " is not interactable");
		Host.play(0.1f);
	}

	//等到条件成立，最多这么多秒
	public static void play_until(System.Func<bool> done, float seconds)
	{
		// done is checked before each frame, so a condition already true runs none; 2 seconds
		// allows at most 100 frames.
		for (int i = 0; i < seconds / Engine.step && !done(); i++)
		{
			Engine.Frame();
		}
		Assert.True(done(), "not within " + seconds + " s");
	}

	//小关卡：等到能点，把 sv_1、sv_3 接到水源上，最后一根碰到终点
	public static void join_all()
	{
		Host.play(10.5f);
		tap("sh_1");
		tap("sv_3");
		tap("sh_2");
	}

	//小关卡：接好管道，按水流加速，等到星星和按钮都出来
	public static void win()
	{
		join_all();
		press("water_flow_speed");
		Host.play(4);
	}

	//小关卡的关卡框架上摆一根满水的水源，水从它的 first 端进入
	public static GameObject source(string name, float x, float y, int first = 0)
	{
		GameObject s = Host.pipe(name, x, y, "full_water");
		// Horizontal sources are stretched to 1.75 across.
		s.transform.localScale = name[1] == 'v' ? new Vector3(1.3f, 1.65f, 0.2f) : new Vector3(1.75f, 1.3f, 0.2f);
		Host.water_at(s);
		// first 0 starts the water at waypoint _0 (child 4); first 4 starts it at _4 (child 8),
		// the other end.
		Host.water.transform.position = s.transform.GetChild(4 + first).position;
		return s;
	}

	public static bool near(Vector3 a, Vector3 b)
	{
		// Within 0.05 world units.
		return (a - b).magnitude < 0.05f;
	}
}
