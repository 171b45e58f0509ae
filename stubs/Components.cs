// Stand-in for the Unity engine: the built-in components that the scripts use, without art, sound
// or physics bodies. What was played can be read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour {
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box around the object's position; scale and rotation are not applied.</summary>
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		Vector3 min { get { return transform.position + center - size / 2; } }
		Vector3 max { get { return transform.position + center + size / 2; } }

		internal bool Overlaps(BoxCollider other) {
			for (int i = 0; i < 3; i++)
				if (min[i] > other.max[i] || other.min[i] > max[i])
					return false;
			return true;
		}

		internal bool Hit(Ray ray, out float distance) {
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-6f) {
					if (o < min[i] || o > max[i])
						near = float.MaxValue;
					continue;
				}
				float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Camera : Behaviour {
		/// <summary>The screen point taken as an offset from the camera, along its forward axis (+z).</summary>
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
		}
	}

	public class Animation : Behaviour {
		/// <summary>The clip last crossed to, until it is stopped.</summary>
		public string playing { get; private set; }
		public void CrossFade(string animation) { playing = animation; }
		public void Stop(string name) {
			if (playing == name)
				playing = null;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>Every clip that Play or PlayOneShot has played, in order.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();

		public void Play() {
			isPlaying = true;
			played.Add(clip);
		}
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	public class AudioClip : Object { }

	public class Material : Object { }

	public class TextMesh : Component {
		public string text = "";
	}

	public class LineRenderer : Behaviour { }
}
