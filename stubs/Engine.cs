// Stand-in for the Unity engine, which can't be had here: the scene, components, messages and the
// frame loop, with only the members that the scripts call and those marked (host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine {

	public class Object {
		public string name;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation){
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.transform.position = position;
			// Only the root's own components are copied, shallowly, and no children are cloned,
			// unlike Unity, which copies the whole hierarchy.
			foreach(Component component in original.components.Where(c => !(c is Transform))){
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
			}
			// The clone is always active here, while Unity keeps the original's active state, so
			// an inactive prefab gives an inactive copy there.
			copy.SetActive(true);
			return copy;
		}

		public static void Destroy(GameObject obj, float t = 0f){
			// Removal waits until a Frame processes its timers, so an object destroyed between
			// frames still runs the next frame's Updates. OnDestroy is never called, unlike Unity.
			Engine.later(t, null, () => Engine.remove(obj));
		}

		public static Object FindObjectOfType(Type type){
			return Engine.live<Component>().FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		/// (host)
		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// The first activation wakes the components that are not yet awake.
		/// </summary>
		public void SetActive(bool value){
			activeSelf = value;
			if(value){
				// No OnEnable or OnDisable is called, unlike Unity.
				components.ToList().ForEach(c => c.awake());
			}
		}

		/// (host)
		public T AddComponent<T>() where T : Component, new(){
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if(activeSelf){
				component.awake();
			}
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component {
			T found = GetComponent<T>();
			// Inactive children are searched too, unlike Unity's default, which skips them.
			foreach(Transform child in transform.children){
				found = found ?? child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public static GameObject FindGameObjectWithTag(string tag){
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag){
			return Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
		}

		public void SendMessage(string method, SendMessageOptions options){
			SendMessage(method, null, options);
		}

		public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver){
			bool received = false;
			foreach(Component component in components.ToList()){
				received |= Engine.call(component, method, value);
			}
			if(!received && options == SendMessageOptions.RequireReceiver){
				Debug.LogError("SendMessage " + method + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
		public bool CompareTag(string tag) => gameObject.tag == tag;

		public void SendMessage(string method, SendMessageOptions options = SendMessageOptions.RequireReceiver){
			gameObject.SendMessage(method, options);
		}

		internal void awake(){
			if(!awoken){
				awoken = true;
				Engine.call(this, "Awake");
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeSelf;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string method, float time){
			Engine.later(time, gameObject, () => Engine.call(this, method));
		}

		public void StartCoroutine(IEnumerator routine){
			Engine.step(gameObject, routine);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class HideInInspector : Attribute {}

	/// <summary>
	/// (host) The scene and its frame loop.
	/// </summary>
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(float due, GameObject owner, Action act)> timers = new List<(float, GameObject, Action)>();

		/// <summary>
		/// (host) Runs one frame that lasts the given real seconds.
		/// </summary>
		public static void Frame(float seconds){
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach(MonoBehaviour behaviour in live<MonoBehaviour>().Where(b => !b.started)){
				behaviour.started = true;
				call(behaviour, "Start");
			}
			foreach(MonoBehaviour behaviour in live<MonoBehaviour>()){
				if(behaviour.started && behaviour.isActiveAndEnabled){
					call(behaviour, "Update");
				}
			}
			live<NavMeshAgent>().ForEach(agent => agent.move());
			live<Animation>().ForEach(animation => animation.tick());
			var due = timers.Where(t => t.due <= Time.time).ToList();
			timers.RemoveAll(t => t.due <= Time.time);
			foreach(var timer in due.Where(t => t.owner == null || objects.Contains(t.owner))){
				timer.act();
			}
		}

		internal static List<T> live<T>() where T : Component {
			// Only activeSelf is checked, so a component under an inactive parent still runs,
			// unlike Unity, which uses activeInHierarchy.
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>())
				.Where(c => !(c is Behaviour behaviour) || behaviour.enabled).ToList();
		}

		internal static void later(float seconds, GameObject owner, Action act){
			timers.Add((Time.time + seconds, owner, act));
		}

		internal static void step(GameObject owner, IEnumerator routine){
			if(routine.MoveNext()){
				later((routine.Current as WaitForSeconds)?.seconds ?? 0f, owner, () => step(owner, routine));
			}
		}

		internal static void remove(GameObject obj){
			objects.Remove(obj);
			obj.transform.children.ForEach(child => remove(child.gameObject));
		}

		/// <summary>
		/// Calls the named method of the component, private ones and those of base classes included,
		/// with the value when it takes one parameter. False when it has none of that name.
		/// </summary>
		internal static bool call(Component component, string method, object value = null){
			for(Type type = component.GetType(); type != null; type = type.BaseType){
				MethodInfo found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
				if(found != null){
					object[] args = found.GetParameters().Length == 1 ? new object[] { value } : null;
					found.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
					return true;
				}
			}
			return false;
		}
	}

	public class Transform : Component {
		private Vector3 world_position;
		private Transform parent_transform;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// forward starts at zero and changes only through LookAt; Unity's starts at (0, 0, 1) and
		/// follows the rotation.
		/// </summary>
		public Vector3 forward { get; private set; }

		/// <summary>
		/// The children move along with it.
		/// </summary>
		public Vector3 position {
			get { return world_position; }
			set {
				children.ForEach(child => child.position += value - world_position);
				world_position = value;
			}
		}

		public Transform parent {
			get { return parent_transform; }
			set {
				parent_transform?.children.Remove(this);
				parent_transform = value;
				value?.children.Add(this);
			}
		}

		public void LookAt(Vector3 point){
			float distance = Vector3.Distance(point, world_position);
			if(distance > 0f){
				forward = (point - world_position) * (1f / distance);
			}
		}
	}

	public class Camera : Behaviour {
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {}

	public class Rigidbody : Component {
		public bool isKinematic;
		public bool useGravity = true;
	}
}
