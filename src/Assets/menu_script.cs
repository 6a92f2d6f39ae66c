/*
 * Drives the menus and level scenes: reading and persisting settings and progress in PlayerPrefs,
 * muting audio, toggling particles, loading scenes and calling into the Android activity. Start
 * writes default settings on first launch and reads progress into 80-slot arrays. It then applies
 * sound, particles and button labels, with branches chosen by the active scene's name. Start ends
 * by building the Java activity handle jo, which Update, exit_yes and the ad-calling handlers use
 * afterwards. The toggles write the new value to PlayerPrefs first and then update the same audio
 * sources and particle systems that Start configured.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class menu_script : MonoBehaviour
{	
	/// <summary>
	/// First-run marker read from key_num: 0, which is also the value when the key is missing,
	/// makes Start write the default settings.
	/// </summary>
	public int set_key;
	public int sound=1;
	public int help;
	public int particles=1;
	public int lvl_next;
	/// <summary>
	/// Eighty slots, indexed by level number from 0 to 79, matching the level cap used in next_lvl
	/// and Start.
	/// </summary>
	public int[] count_stars = new int [80] ;
	public string[] lvl_name = new string[80];
	public int counter_star_num_lvl;
	public int find_next_lvl_win_mode;
	public ParticleSystem[] active_particles_main_menu= new ParticleSystem[12];
	public ParticleSystem[] active_particles= new ParticleSystem[16];
	public AndroidJavaClass jc;
	public AndroidJavaObject jo;
	public bool hideAds = false;
	public bool next_lvl_btn;
  
	public void set_key_num()
	{
		set_key=1;
		PlayerPrefs.SetInt("key_num",set_key);
	}

	void Start () {
		//添加屏幕比例控制脚本到相机
		GameObject.Find("Main Camera").AddComponent<ControllingCameraAspectScript>();
		// A missing key reads as 0, so a fresh install takes the defaults branch below.
		set_key= PlayerPrefs.GetInt("key_num");
		if (set_key==0)
		{
			sound=1;
			help=0;
			particles=1;     
			PlayerPrefs.SetInt("sound", sound);
			PlayerPrefs.SetInt("help", help);
			PlayerPrefs.SetInt("particles",particles);
		}
		// Read back right after any defaults were written, so later code always sees the stored
		// values.
		help = PlayerPrefs.GetInt("help",help);
		particles=PlayerPrefs.GetInt("particles",particles);
		sound=PlayerPrefs.GetInt("sound",sound);
		lvl_next=PlayerPrefs.GetInt("lvls");
		counter_star_num_lvl=PlayerPrefs.GetInt("cnt_lvl");
		// The loop runs up to counter_star_num_lvl inclusive, so this guard keeps the last index
		// at 79 or below; for example, cnt_lvl 5 reads star_key0 through star_key5.
		if (counter_star_num_lvl<80)
		{
			for (int i = 0; i <= counter_star_num_lvl; i++) {
				count_stars[i] = PlayerPrefs.GetInt("star_key"+i);
				lvl_name[i]=PlayerPrefs.GetString("lvl_key"+i);
			}
		}	
		// The levels scene skips all audio setup; every other scene must contain each named
		// object, because GameObject.Find returns null for a missing one and the GetComponent call
		// then throws.
		if (SceneManager.GetActiveScene().name!="levels")
		{
			//声音开关
			if (sound==1)
			{
				GameObject.Find("sound_ico_on").GetComponent<Image>().enabled=true;
				// Gameplay sound sources exist only outside the main menu; circle_pipe is checked
				// because only some levels have it.
				if (SceneManager.GetActiveScene().name!="main_menu" )
				{
					GameObject.Find("star_impact").GetComponent<AudioSource>().mute=false;
					GameObject.Find("cylander").GetComponent<AudioSource>().mute=false;
					GameObject.Find("slow_motion").GetComponent<AudioSource>().mute=false;
					GameObject.Find("water_enters").GetComponent<AudioSource>().mute=false;
					GameObject.Find("block_sound").GetComponent<AudioSource>().mute=false;
					GameObject.Find("pipe_snd").GetComponent<AudioSource>().mute=false;
					GameObject.Find("tiktok").GetComponent<AudioSource>().mute=false;
					GameObject.Find("ignore").GetComponent<AudioSource>().mute=false;
					GameObject.Find("stick").GetComponent<AudioSource>().mute=false;
					GameObject.Find("blink_light").GetComponent<AudioSource>().mute=false;
					GameObject.Find("drop_water_edge_a").GetComponent<AudioSource>().mute=false;
					GameObject.Find("door").GetComponent<AudioSource>().mute=false;
					GameObject.Find("red_gem_block_des").GetComponent<AudioSource>().mute=false;
					if (GameObject.Find("circle_pipe")!=null)
					{
						 GameObject.Find("circle_pipe").GetComponent<AudioSource>().mute=false;
					}
				}				
				// These four sources and the sound icon are set in the main menu as well as in the
				// levels.
				GameObject.Find("slider").GetComponent<AudioSource>().mute=false;
				GameObject.Find("btn").GetComponent<AudioSource>().mute=false;
				GameObject.Find("wet_drop_audio").GetComponent<AudioSource>().mute=false;
				GameObject.Find("music").GetComponent<AudioSource>().mute=false;
			}
			else
			{
				GameObject.Find("sound_ico_on").GetComponent<Image>().enabled=false;
				if (SceneManager.GetActiveScene().name!="main_menu")
				{
					GameObject.Find("star_impact").GetComponent<AudioSource>().mute=true;
					GameObject.Find("cylander").GetComponent<AudioSource>().mute=true;
					GameObject.Find("slow_motion").GetComponent<AudioSource>().mute=true;
					GameObject.Find("water_enters").GetComponent<AudioSource>().mute=true;
					GameObject.Find("drop_water_edge_a").GetComponent<AudioSource>().mute=true;
					GameObject.Find("block_sound").GetComponent<AudioSource>().mute=true;
					GameObject.Find("pipe_snd").GetComponent<AudioSource>().mute=true;
					GameObject.Find("tiktok").GetComponent<AudioSource>().mute=true;
					GameObject.Find("ignore").GetComponent<AudioSource>().mute=true;
					GameObject.Find("stick").GetComponent<AudioSource>().mute=true;
					GameObject.Find("blink_light").GetComponent<AudioSource>().mute=true;
					GameObject.Find("door").GetComponent<AudioSource>().mute=true;
					GameObject.Find("red_gem_block_des").GetComponent<AudioSource>().mute=true;
					if (GameObject.Find("circle_pipe")!=null)
					{
						 GameObject.Find("circle_pipe").GetComponent<AudioSource>().mute=true;
					}
				}
				
				GameObject.Find("wet_drop_audio").GetComponent<AudioSource>().mute=true;
				GameObject.Find("slider").GetComponent<AudioSource>().mute=true;
				GameObject.Find("btn").GetComponent<AudioSource>().mute=true;
				GameObject.Find("music").GetComponent<AudioSource>().mute=true;
			}
		}
		//主菜单特效
		if (SceneManager.GetActiveScene().name=="main_menu")
		{
			if (particles==0)
			{
				GameObject.Find("check").GetComponent<Image>().enabled=false;
				// The main menu uses the 12-element particle array and other scenes use the
				// 16-element one, so every slot must be filled in the inspector.
				for (int i = 0; i < 12; i++)
				{
					active_particles_main_menu[i].Stop();
				}
			}
			else
			{
				GameObject.Find("check").GetComponent<Image>().enabled=true;
				for (int i = 0; i < 12; i++)
				{
					active_particles_main_menu[i].Play();
				}
			}
		}
		//开启粒子
		else if (SceneManager.GetActiveScene().name!="levels")  
		{
			if (particles==1)
			{
				for (int i = 0; i < 16; i++)
				{
					active_particles[i].Play();
				}
			}
			//关闭粒子
			if (particles==0)
			{
				for (int i = 0; i < 16; i++)
				{
					active_particles[i].Stop();
				}
			}
		}
		//主菜单继续开始btn
		if (SceneManager.GetActiveScene().name=="main_menu")
		{
			// help becomes 1 once start_game has run, so a returning player sees the continue
			// label.
			if (help==1)
			{
				GameObject.Find("start_btn").GetComponent<Text>().text="继续 ";
				// The levels button is enabled only once some progress is stored, either a current
				// level above 0 or a star count above 0.
				if (lvl_next>0 |counter_star_num_lvl >0)
				{
					GameObject.Find("levels").GetComponent<CanvasGroup>().interactable=true;
				}
			}
			else
			{
				GameObject.Find("start_btn").GetComponent<Text>().text="开始";
			}
			// A star count of 79 marks the last level, so the start button shows the finish label
			// and stops taking input.
			if (counter_star_num_lvl==79)
			{
				GameObject.Find("start_btn").GetComponent<Text>().text="通 关!";
				GameObject.Find("start_continue").GetComponent<CanvasGroup>().interactable=false;
			}
			GameObject.Find("num_of_lvl").GetComponent<Text>().text=lvl_next.ToString();
			StartCoroutine(start_anim());
		}
		//文本定关卡数
		if (SceneManager.GetActiveScene().name!="main_menu")
		{
			if (SceneManager.GetActiveScene().name!="levels")
			{
				// Level scenes are offset by one in the build order: build index 3 shows "2".
				GameObject.Find("lvl_p").GetComponent<Text>().text=(SceneManager.GetActiveScene().buildIndex-1).ToString();
			}
		}
		adsSwitch();
		initUnity2Android();
	}

	public bool adsSwitch() {
        // Compares the current time with a fixed moment parsed from this string: hideAds is true
        // until that moment and false after it.
        System.DateTime now = System.Convert.ToDateTime("2019-05-26 00:00:00");
        System.TimeSpan nowSp = new System.TimeSpan(now.Ticks);
        System.TimeSpan sp = new System.TimeSpan(System.DateTime.Now.Ticks);
        double mm = sp.Subtract(nowSp).TotalMinutes;
        if (mm > 0) {
            hideAds = false;
        } else {
            hideAds = true;
        }
        return hideAds;
    }

	public void initUnity2Android() {
		// Sets jo to the current Unity player activity; the Escape handler, exit_yes and the ad
		// calls all rely on this running at the end of Start.
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	


	
	// Update is called once per frame
	void Update () {
		
		// Escape in the main menu calls the activity's onExit; in every other scene except
		// how_to_play it slides in the exit panel, so each of those scenes needs an exit_panel
		// object.
		if (SceneManager.GetActiveScene().name=="main_menu"&&Input.GetKeyDown(KeyCode.Escape))
		{
			jo.Call("onExit");
		}
		if (SceneManager.GetActiveScene().name!="how_to_play")
		{
			if (SceneManager.GetActiveScene().name!="main_menu")
			{
				if (Input.GetKeyDown(KeyCode.Escape))
				{	
					GameObject.Find("exit_panel").GetComponent<Animator>().Play("exit_panel");
				}
			}
		}
	}
    //exit game pressed
	public void exit_yes()
	{
		// LoadScene finishes on a later frame, so the activity call below still runs from this
		// scene.
		SceneManager.LoadScene("main_menu");
		jo.Call("mLoadAds",false,"scence");
	}
	//exit game not pressed
	public void exit_no()
	{
		
		GameObject.Find("exit_panel").GetComponent<Animator>().Play("exit_panel_out");
	}
	//start game
	public void start_game()
	{
		GameObject.Find("btn").GetComponent<AudioSource>().Play();
		help = PlayerPrefs.GetInt("help");
		// First start marks help as seen, resets the saved level to 0 and opens the tutorial;
		// later starts load lvl_ plus the saved number, e.g. lvl_next 4 loads "lvl_4".
		if (help==0)
		{
			help=1;
			PlayerPrefs.SetInt("help", help);
			lvl_next = 0;
			PlayerPrefs.SetInt("lvls", lvl_next);
			SceneManager.LoadScene("how_to_play");
		}
		else
		{
			SceneManager.LoadScene("lvl_"+lvl_next);
		}
	}

	//next lvl
	public void next_lvl()
	{
		// The cap of 78 keeps the increment at 79 or below; otherwise, or when next_lvl_btn is
		// off, find_next_lvl_win_mode picks the scene to load.
		if (next_lvl_btn && lvl_next<=78)
		{
			lvl_next++;
			PlayerPrefs.SetInt("lvls", lvl_next);
			SceneManager.LoadScene("lvl_"+lvl_next);
		}
		else
		{
			SceneManager.LoadScene("lvl_"+find_next_lvl_win_mode);
		}
	}
	//retry lvl
	public void try_again()
	{	
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
	//select level menu
	public void select_levels()
	{
		// Random.Range(0, 2) returns 0 or 1, so the activity's mLoadAds is called on about half of
		// these presses.
		if (UnityEngine.Random.Range(0, 2) == 1) {jo.Call("mLoadAds",false,"scence");}
		SceneManager.LoadScene("levels");
	}
	//main menu 
	public void main_menu()
	{
		if (UnityEngine.Random.Range(0, 2) == 1) {jo.Call("mLoadAds",false,"scence");}
		GameObject.Find("btn").GetComponent<AudioSource>().Play();
		SceneManager.LoadScene("main_menu");
	}
	//settings pressed	
	public void settings()
	{
		if (UnityEngine.Random.Range(0, 2) == 1) {jo.Call("mLoadAds",false,"scence");}
		StartCoroutine(board_title());
	}
	
	//setting particle
	public void particle_on_off()
	{

		// Toggles from the in-memory value rather than rereading PlayerPrefs, then applies the new
		// value to the particle set that matches the scene.
		if (particles==0)
		{
			particles=1;
			PlayerPrefs.SetInt("particles",particles);
			if (SceneManager.GetActiveScene().name=="main_menu")
			{
				GameObject.Find("check").GetComponent<Image>().enabled=true;
			}
			if (SceneManager.GetActiveScene().name!="main_menu")
			{
				for (int i = 0; i < 16; i++)
				{
					active_particles[i].Play();
				}
			}
			else
			{
				for (int i = 0; i < 12; i++)
				{
					active_particles_main_menu[i].Play();
				}
			}
		}
		else
		{
			particles=0;
			PlayerPrefs.SetInt("particles",particles);
			if (SceneManager.GetActiveScene().name=="main_menu")
			{
				GameObject.Find("check").GetComponent<Image>().enabled=false;
			}
			if (SceneManager.GetActiveScene().name!="main_menu")
			{
				for (int i = 0; i < 16; i++)
				{
					active_particles[i].Stop();
				}
			}
			else
			{
				for (int i = 0; i < 12; i++)
				{
					active_particles_main_menu[i].Stop();
				}
			}
		}
		
	}
	//setting sound
	public void sound_on_off()
	{
		if (UnityEngine.Random.Range(0, 2) == 1) {jo.Call("mLoadAds",false,"scence");}
		// Unlike the particle toggle, this rereads the stored value, falling back to the field,
		// before flipping it.
		sound = PlayerPrefs.GetInt("sound",sound);
		if (sound==0)
		{
			sound=1;
			PlayerPrefs.SetInt("sound", sound);
			GameObject.Find("sound_ico_on").GetComponent<Image>().enabled=true;
			if (SceneManager.GetActiveScene().name!="main_menu")
			{
				GameObject.Find("star_impact").GetComponent<AudioSource>().mute=false;
				GameObject.Find("cylander").GetComponent<AudioSource>().mute=false;
				GameObject.Find("slow_motion").GetComponent<AudioSource>().mute=false;
				GameObject.Find("water_enters").GetComponent<AudioSource>().mute=false;
				GameObject.Find("block_sound").GetComponent<AudioSource>().mute=false;
				GameObject.Find("pipe_snd").GetComponent<AudioSource>().mute=false;
				GameObject.Find("tiktok").GetComponent<AudioSource>().mute=false;
				GameObject.Find("ignore").GetComponent<AudioSource>().mute=false;
				GameObject.Find("stick").GetComponent<AudioSource>().mute=false;
				GameObject.Find("blink_light").GetComponent<AudioSource>().mute=false;
				GameObject.Find("drop_water_edge_a").GetComponent<AudioSource>().mute=false;
				GameObject.Find("door").GetComponent<AudioSource>().mute=false;
				GameObject.Find("red_gem_block_des").GetComponent<AudioSource>().mute=false;
				if (GameObject.Find("circle_pipe")!=null)
				{
					 GameObject.Find("circle_pipe").GetComponent<AudioSource>().mute=false;
				}
			}
			
			GameObject.Find("slider").GetComponent<AudioSource>().mute=false;
			GameObject.Find("btn").GetComponent<AudioSource>().mute=false;
			GameObject.Find("wet_drop_audio").GetComponent<AudioSource>().mute=false;
			GameObject.Find("music").GetComponent<AudioSource>().mute=false;
		}
		else
		{
			sound=0;
			PlayerPrefs.SetInt("sound", sound);
			GameObject.Find("sound_ico_on").GetComponent<Image>().enabled=false;
			if (SceneManager.GetActiveScene().name!="main_menu")
			{
				GameObject.Find("star_impact").GetComponent<AudioSource>().mute=true;
				GameObject.Find("cylander").GetComponent<AudioSource>().mute=true;
				GameObject.Find("slow_motion").GetComponent<AudioSource>().mute=true;
				GameObject.Find("water_enters").GetComponent<AudioSource>().mute=true;
				GameObject.Find("drop_water_edge_a").GetComponent<AudioSource>().mute=true;
				GameObject.Find("block_sound").GetComponent<AudioSource>().mute=true;
				GameObject.Find("pipe_snd").GetComponent<AudioSource>().mute=true;
				GameObject.Find("tiktok").GetComponent<AudioSource>().mute=true;
				GameObject.Find("ignore").GetComponent<AudioSource>().mute=true;
				GameObject.Find("stick").GetComponent<AudioSource>().mute=true;
				GameObject.Find("blink_light").GetComponent<AudioSource>().mute=true;
				GameObject.Find("door").GetComponent<AudioSource>().mute=true;
				GameObject.Find("red_gem_block_des").GetComponent<AudioSource>().mute=true;
				if (GameObject.Find("circle_pipe")!=null)
				{
					 GameObject.Find("circle_pipe").GetComponent<AudioSource>().mute=true;
				}
			}
			GameObject.Find("wet_drop_audio").GetComponent<AudioSource>().mute=true;
			GameObject.Find("slider").GetComponent<AudioSource>().mute=true;
			GameObject.Find("btn").GetComponent<AudioSource>().mute=true;
			GameObject.Find("music").GetComponent<AudioSource>().mute=true;
		}
	}
	IEnumerator start_anim()
	{
		// Delays are cumulative: the frame animation and slider sound start at 1 s and the title
		// at 1.4 s, the same delay board_title uses.
		yield return new WaitForSeconds(1);
		GameObject.Find("frame").GetComponent<Animator>().Play("main_menu_frame");
		GameObject.Find("slider").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.4f);
		GameObject.Find("board_img").GetComponent<Animator>().Play("title");
	}
	//pipe help
	public void help_scene()
	{
		if (UnityEngine.Random.Range(0, 2) == 1) {jo.Call("mLoadAds",false,"scence");}
		SceneManager.LoadScene("setting_help");
	}
	//animation func
	public void board_title_void()
	{
		StartCoroutine(board_title());
	}
	IEnumerator board_title()
	{

		yield return new WaitForSeconds ( 1.4f);
		GameObject.Find("board_img").GetComponent<Animator>().Play("title");
	}
}
