// Stand-in for Unity: objects, game objects, components, behaviours and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		public HideFlags hideFlags { get; set; }

		/// <summary>True while the object exists and has not been destroyed.</summary>
		public static implicit operator bool(Object exists) => !IsNull(exists);

		private static bool IsNull(Object o) => (object)o == null || o.destroyed;

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) => !(x == y);

		public override bool Equals(object other) => other is Object o ? this == o : (other == null && IsNull(this));

		public override int GetHashCode() => base.GetHashCode();

		public override string ToString() => (name ?? "") + " (" + GetType().FullName + ")";

		/// <summary>Destroys the object at the end of the current frame, as Unity does.</summary>
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
			{
				PlayerLoop.pendingDestroy.Add(obj);
			}
		}

		/// <summary>
		/// Does nothing here; Unity moves the root object into a scene that is kept across scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			all.Add(this);
		}

		/// <summary>
		/// Matches the exact name of any object not yet destroyed; Unity's Find also skips inactive
		/// objects and reads slashes as a hierarchy path.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in all)
			{
				if (go.name == name)
				{
					return go;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			if (component is MonoBehaviour behaviour)
			{
				PlayerLoop.Added(behaviour);
			}
			return component;
		}

		private void Attach(Component component)
		{
			component.gameObject = this;
			// Copied once, so a later rename of the game object leaves its components' names as
			// they were; in Unity a component shares its game object's name.
			component.name = name;
			components.Add(component);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				if (c is T found && !c.destroyed)
				{
					return found;
				}
			}
			return null;
		}

		internal override void DestroyNow()
		{
			base.DestroyNow();
			all.Remove(this);
			foreach (Component c in components.ToArray())
			{
				c.DestroyNow();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal override void DestroyNow()
		{
			base.DestroyNow();
			gameObject.components.Remove(this);
		}
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<PlayerLoop.Routine> coroutines = new List<PlayerLoop.Routine>();

		internal bool started;

		public bool useGUILayout { get; set; } = true;

		/// <summary>Runs the routine up to its first yield now; the rest is stepped once a frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			PlayerLoop.Routine r = new PlayerLoop.Routine { body = routine };
			coroutines.Add(r);
			PlayerLoop.Step(this, r);
			return new Coroutine();
		}

		/// <summary>Calls the private message method (Awake, Update, OnGUI, ...) if the class has one.</summary>
		internal void SendMessageIfPresent(string method, object[] args = null)
		{
			MethodInfo info = PlayerLoop.FindMessage(GetType(), method);
			if (info != null)
			{
				info.Invoke(this, args);
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
