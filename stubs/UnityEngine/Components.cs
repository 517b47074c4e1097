// Stand-in for the Unity engine: the components that the scripts read and set, keeping their values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		// What the level's controller asset holds: each state, and the bool that puts layer 0 in it.
		public readonly Dictionary<string, string> states = new Dictionary<string, string>();

		public string state => states.FirstOrDefault(s => GetBool(s.Value)).Key;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { name = state };
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public bool IsName(string name) => this.name == name;
	}

	public class Animation : Behaviour
	{
		public string clip;
		public void Play(string animation) => clip = animation;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> played = new List<AudioClip>();
		public bool isPlaying;
		public float pitch = 1;

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			played.Add(clip);
			isPlaying = true;
		}

		public void Stop() => isPlaying = false;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}
}
