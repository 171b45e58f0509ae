// Stand-in for the Unity engine: its value types and static services (time, input, physics
// queries, player preferences, level loading, the log), kept in memory and stepped by Host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 toward = target - current;
			float distance = toward.magnitude;
			return distance <= maxDistanceDelta ? target : current + toward / distance * maxDistanceDelta;
		}

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	/// <summary>Holds Euler angles only.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		/// <summary>The nearest enabled BoxCollider that the ray crosses.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider c in Host.Colliders())
				if (c.Hit(ray, out float distance) && distance < nearest) {
					nearest = distance;
					hitInfo.collider = c;
				}
			return hitInfo.collider;
		}
	}

	/// <summary>A fixed frame of 1/60 s, scaled by timeScale.</summary>
	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get { return timeScale / 60f; } }
		public static float time { get { return (float)Host.time; } }
	}

	/// <summary>The mouse as the host last set it.</summary>
	public static class Input {
		public static Vector3 mousePosition { get; internal set; }
		internal static bool held, before;
		public static bool GetMouseButtonDown(int button) { return held && !before; }
		public static bool GetMouseButton(int button) { return held; }
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Application {
		public static int loadedLevel { get { return Host.level; } }
		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
	}

	/// <summary>Keeps every line in Host.log; errors also go to the standard error.</summary>
	public static class Debug {
		public static void Log(object message) { Host.log.Add(message?.ToString()); }
		public static void LogError(object message) {
			Host.log.Add("Error: " + message);
			Console.Error.WriteLine(message);
		}
		public static void LogException(Exception exception) { LogError(exception); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager {
		/// <summary>At the end of the frame the scene is destroyed and the host builds level n.</summary>
		public static void LoadScene(int sceneBuildIndex) { Host.nextLevel = sceneBuildIndex; }
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour { }
}
