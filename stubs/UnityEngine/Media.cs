// Stand-in for the Unity engine, not Unity: no picture and no sound, only the state the game's scripts set, which the host and tests read.
namespace UnityEngine
{
	public class Material
	{
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public bool mute;
		public float pitch = 1;

		public void Play()
		{
			isPlaying = true;
			Engine.Log.Add("sound " + name + (mute ? " (muted)" : ""));
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Animator : Behaviour
	{
		// the state played last
		public string state;

		public void Play(string stateName)
		{
			state = stateName;
			Engine.Log.Add("anim " + name + " " + stateName);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public float simulationSpeed = 1;
		public bool emissionEnabled = true;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		// the modules write through to their system, even from a local copy
		public MainModule main => new MainModule { system = this };
		public EmissionModule emission => new EmissionModule { system = this };

		public struct MainModule
		{
			internal ParticleSystem system;
			public float simulationSpeed { get => system.simulationSpeed; set => system.simulationSpeed = value; }
		}

		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize = 14;
	}

	public class Image : Behaviour
	{
	}
}
