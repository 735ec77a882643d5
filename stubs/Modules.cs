// Stand-in for the Unity engine, which can't be had here: time, maths, navigation, animation, audio,
// UI, prefs and the platform, with only the members that the scripts call and those marked (host).
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time;
	}

	public static class Mathf {
		public static float MoveTowards(float current, float target, float maxDelta){
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b){
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t){
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}

		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public static class Random {
		private static System.Random generator = new System.Random();

		public static int Range(int min, int max) => generator.Next(min, max);
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}

	public static class Debug {
		public static void LogError(object message) => Console.WriteLine(message);
	}

	/// <summary>
	/// Kept in memory.
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static string GetString(string key) => prefs.TryGetValue(key, out object value) ? (string)value : "";
		public static int GetInt(string key) => prefs.TryGetValue(key, out object value) ? (int)value : 0;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void SetInt(string key, int value) => prefs[key] = value;
		/// (host)
		public static void DeleteAll() => prefs.Clear();
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }
	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Application {
		/// (host) may set it.
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>
		/// There is no browser: the address is printed.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public static class Screen {
		public static int sleepTimeout;
		public static ScreenOrientation orientation;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public class AudioClip : Object {}
	public class Sprite : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play(){
			// isPlaying never turns false again here, with no Stop and clips without length,
			// unlike Unity.
			isPlaying = true;
		}
	}

	/// <summary>
	/// Every clip lasts one second here unless the host sets the length, while Unity takes the
	/// length from the clip.
	/// </summary>
	public class AnimationState {
		public float speed = 1f;
		/// (host) may set it.
		public float length = 1f;
		internal float time;
	}

	/// <summary>
	/// Legacy animation: each clip's clock runs in game time at its speed.
	/// </summary>
	public class Animation : Behaviour {
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		private string playing;

		public AnimationState this[string clip] {
			get {
				// An unknown name makes a new state here, while Unity's indexer gives null.
				states.TryAdd(clip, new AnimationState());
				return states[clip];
			}
		}

		public void CrossFade(string clip, float fade = 0.3f){
			// The fade is ignored and the clip switches at once, where Unity blends over fade
			// seconds.
			playing = clip;
			this[clip].time = 0f;
		}

		public bool IsPlaying(string clip) => playing == clip && this[clip].time < this[clip].length;

		public void Stop(){
			playing = null;
		}

		internal void tick(){
			if(playing != null){
				this[playing].time += Time.deltaTime * this[playing].speed;
			}
		}
	}

	/// <summary>
	/// The controller asset is engine data: the host moves the state with Play, as its transitions
	/// would.
	/// </summary>
	public class Animator : Behaviour {
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private Dictionary<string, float> floats = new Dictionary<string, float>();
		private string state = "";

		public void SetBool(string name, bool value) => bools[name] = value;
		/// (host)
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
		public void SetFloat(string name, float value) => floats[name] = value;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(state);

		/// (host)
		public void Play(string state){
			this.state = state;
		}
	}

	public struct AnimatorStateInfo {
		private string state;

		internal AnimatorStateInfo(string state){
			this.state = state;
		}

		public bool IsName(string name) => state == name;
	}
}

namespace UnityEngine.AI {

	/// <summary>
	/// No mesh: an agent with a path that is not stopped moves straight to its destination.
	/// </summary>
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public Vector3 velocity;
		private Vector3 destination;
		private bool has_path;
		private bool is_stopped;

		public void SetDestination(Vector3 target){
			destination = target;
			has_path = true;
		}

		public void ResetPath(){
			has_path = false;
		}

		public void Stop(bool stopUpdates = false){
			is_stopped = true;
			velocity = Vector3.zero;
		}

		public void Resume(){
			is_stopped = false;
		}

		internal void move(){
			if(has_path && !is_stopped){
				// The agent moves at full speed from the first frame, with no acceleration, and
				// velocity never reports the motion, unlike Unity.
				transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		/// <summary>
		/// (host) Empties the scene; the host then builds the named one.
		/// </summary>
		public static void LoadScene(string name){
			// The scene is emptied at once, while Unity switches scenes only in the next frame.
			Engine.objects.Clear();
			Engine.timers.Clear();
		}
	}
}
