// Stand-in for the game engine (namespace UnityEngine), which is not on any registry: only the members
// the scripts call, doing their work plainly. Engine.Frame is the host's frame step. There is no
// rotation, so rays run along the camera's z axis. The phone's activity only prints what it is sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z)
	{
		public Vector3(float x, float y) : this(x, y, 0)
		{
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public record struct Color(float r, float g, float b);

	public record struct Rect(float x, float y, float width, float height);

	public record struct Ray(Vector3 origin);

	public record struct LocationInfo(float latitude, float longitude, float altitude);

	public enum Space { World, Self }

	public enum KeyCode { Backspace, Escape }

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menu)
		{
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Rad2Deg = 57.29578f;

		public static float Abs(float f)
		{
			return MathF.Abs(f);
		}

		public static float Round(float f)
		{
			return MathF.Round(f);
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Casting the target to Component makes a GameObject passed here throw
		/// InvalidCastException, where Unity accepts a GameObject or a Component and keeps the
		/// whole object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((Component)target).gameObject.mKeep = true;
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> sAll = new List<GameObject>();

		public string tag = "Untagged";
		public Transform transform;
		public bool mKeep;
		public List<Component> mComponents = new List<Component>();

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			sAll.Add(this);
			transform = AddComponent<Transform>();
			foreach (Type t in components) AddComponent(t);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			mComponents.Add(c);
			c.Call("Awake");
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			return mComponents.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return sAll.Find(g => g.name == name);
		}

		/// <summary>
		/// A message that no component has a method for does nothing here, where Unity's
		/// SendMessage by default logs an error for a missing receiver.
		/// </summary>
		public void SendMessage(string method, object value)
		{
			foreach (Component c in mComponents.ToList()) c.Call(method, value);
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public bool mStarted;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		// Calls a script's method by name, public or not, as the engine does; what it throws is logged.
		public void Call(string method, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				m?.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class AudioListener : Component
	{
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.TransformVector(localPosition); }
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 d = value - parent.position;
				Vector3 s = parent.TransformVector(new Vector3(1, 1, 1));
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		public Vector3 TransformVector(Vector3 v)
		{
			v = new Vector3(v.x * localScale.x, v.y * localScale.y, v.z * localScale.z);
			return parent == null ? v : parent.TransformVector(v);
		}

		public Vector3 TransformPoint(Vector3 v)
		{
			return position + TransformVector(v);
		}

		// With no rotation, the local axes are the world's.
		public void Translate(Vector3 v, Space space)
		{
			position = position + v;
		}
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}

	// Orthographic: orthographicSize world units from the screen's centre to its top edge.
	public class Camera : Component
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return GameObject.sAll.Find(g => g.tag == "MainCamera")?.GetComponent<Camera>(); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float u = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * u, c.y + (p.y - Screen.height / 2f) * u, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float u = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / u + Screen.width / 2f, (p.y - c.y) / u + Screen.height / 2f, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y)));
		}
	}

	// A box of size (scaled by its transform) around its position, hit by a ray that passes through it
	// no further than the distance.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// Boxes are checked in the order their objects were created and the first one the ray
		/// passes through is returned, where Unity's raycasts give the hit nearest the ray's
		/// origin.
		/// </summary>
		public static T Hit<T>(Ray ray, float distance) where T : Collider
		{
			foreach (GameObject go in GameObject.sAll)
			{
				T box = go.GetComponent<T>();
				if (box == null) continue;
				Vector3 c = box.transform.position;
				Vector3 h = box.transform.TransformVector(box.size);
				float d = c.z - ray.origin.z;
				if (Mathf.Abs(ray.origin.x - c.x) * 2 <= Mathf.Abs(h.x) && Mathf.Abs(ray.origin.y - c.y) * 2 <= Mathf.Abs(h.y) && d >= 0 && d <= distance) return box;
			}
			return null;
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class BoxCollider2D : Collider
	{
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public struct RaycastHit2D
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { collider = Collider.Hit<BoxCollider>(ray, distance) };
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
		{
			return new RaycastHit2D { collider = Collider.Hit<BoxCollider2D>(ray, distance) };
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public class LocationService
	{
		public LocationInfo lastData;
	}

	// What the host sets for the frame; the frame step clears the presses.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static LocationService location = new LocationService();
		public static KeyCode? mKeyDown;
		public static bool mMouseDown;
		public static bool mMouseUp;

		public static bool GetKeyDown(KeyCode key)
		{
			return mKeyDown == key;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mMouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mMouseUp;
		}
	}

	public static class Application
	{
		public static bool mQuit;

		public static void Quit()
		{
			mQuit = true;
		}

		/// <summary>
		/// This stub prints the address instead of opening it.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Engine
	{
		// Loading a scene drops every object but those kept by DontDestroyOnLoad.
		public static void NewScene()
		{
			GameObject.sAll.RemoveAll(g => !g.mKeep);
		}

		// Start once before a behaviour's first Update, then Update on all, then LateUpdate on all.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<Component> all = GameObject.sAll.SelectMany(g => g.mComponents).ToList();
			foreach (Component c in all.Where(c => !c.mStarted))
			{
				c.mStarted = true;
				c.Call("Start");
			}
			foreach (Component c in all) c.Call("Update");
			foreach (Component c in all) c.Call("LateUpdate");
			Input.mKeyDown = null;
			Input.mMouseDown = false;
			Input.mMouseUp = false;
		}
	}

	// Kept for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> mKeys = new Dictionary<string, string>();

		public static bool HasKey(string key)
		{
			return mKeys.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			mKeys.Remove(key);
		}

		public static void SetString(string key, string value)
		{
			mKeys[key] = value;
		}

		public static string GetString(string key)
		{
			return mKeys.GetValueOrDefault(key, "");
		}

		public static void Save()
		{
		}
	}

	public class Texture2D : Object
	{
		Color[,] mPixels;

		public Texture2D(int width, int height)
		{
			mPixels = new Color[width, height];
		}

		public void SetPixel(int x, int y, Color c)
		{
			mPixels[x, y] = c;
		}

		/// <summary>
		/// An out-of-range coordinate throws IndexOutOfRangeException here, where Unity clamps or
		/// repeats it by the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y)
		{
			return mPixels[x, y];
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public float time;
		public bool loop;
		public bool isPlaying;
		public AudioClip clip;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0;
		}
	}

	// The sound files are missing art: a blank clip named after the path's last part.
	public static class Resources
	{
		/// <summary>
		/// Every path gives a new clip and never null, where Unity returns null when nothing is
		/// found at the path.
		/// </summary>
		public static Object Load(string path)
		{
			return new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) };
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		string mName;

		public AndroidJavaObject(string name)
		{
			mName = name;
		}

		public void Call(string method, params object[] args)
		{
			Console.WriteLine(mName + "." + method + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T GetStatic<T>(string field)
		{
			return (T)(object)new AndroidJavaObject(field);
		}
	}
}
