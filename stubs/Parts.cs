// Stand-in of Unity's values, physics, rendering, audio, device and UI parts (UnityEngine, UnityEngine.UI), with only the members this project calls.
// No physics is simulated: contacts come from the start. Devices print one line of what they are asked.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public static Vector2 up
		{
			get { return new Vector2 { y = 1 }; }
		}

		public static Vector2 operator *(Vector2 v, float d)
		{
			return new Vector2 { x = v.x * d, y = v.y * d };
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		// Kept in memory for the run.
		public static void Save()
		{
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	[Flags]
	public enum RigidbodyConstraints2D
	{
		FreezePositionX = 1, FreezeRotation = 4, FreezeAll = 7
	}

	public class Rigidbody2D : Component
	{
		public RigidbodyConstraints2D constraints;
		public float gravityScale = 1;

		public void AddForce(Vector2 force)
		{
			Debug.Log(gameObject.name + ": force " + force.x + ", " + force.y);
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		public float speed = 1;

		public void SetTrigger(string trigger)
		{
			Debug.Log(gameObject.name + ": trigger " + trigger);
		}
	}

	public class Camera : Behaviour
	{
		// The camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject g in PlayerLoop.objects)
				{
					if (g.tag == "MainCamera" && g.activeInHierarchy)
					{
						return g.GetComponent<Camera>();
					}
				}
				return null;
			}
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Debug.Log("Handheld: vibrate");
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			isPlaying = true;
			Debug.Log(gameObject.name + ": plays " + clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
