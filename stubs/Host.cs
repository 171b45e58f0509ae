// Stand-in for the Unity engine: the host's side of it. The example and the tests register the
// level builder, load a level, set the mouse and step frames of 1/60 s through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host {
		/// <summary>Builds level n in code; called by Load and by Application.LoadLevel.</summary>
		public static Action<int> builder;
		public static readonly List<string> log = new List<string>();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double wake;
			public int frame;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static readonly List<(GameObject target, double at)> destroys = new List<(GameObject, double)>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		internal static double time;
		internal static int level, frame;
		internal static int? nextLevel;
		const double Margin = 1e-6;

		/// <summary>Starts afresh: an empty scene, time at 0 and scale 1, no PlayerPrefs, no input.</summary>
		public static void Reset() {
			Unload();
			time = frame = level = 0;
			nextLevel = null;
			Time.timeScale = 1f;
			PlayerPrefs.values.Clear();
			log.Clear();
			Mouse(0, 0, false);
			Input.before = false;
		}

		/// <summary>Destroys the scene's objects and builds level n.</summary>
		public static void Load(int n) {
			Unload();
			level = n;
			builder(n);
		}

		public static void Mouse(float x, float y, bool held) {
			Input.mousePosition = new Vector3(x, y, 0);
			Input.held = held;
		}

		public static void Run(float seconds) { Step((int)Math.Round(seconds * 60)); }

		public static void Step(int frames = 1) {
			for (int f = 0; f < frames; f++) {
				frame++;
				// Every frame is a fixed 1/60 s of scaled time, unlike Unity's varying frame time,
				// and at a time scale of 0 frames still run while time stands still.
				time += Time.deltaTime;
				List<MonoBehaviour> all = scene.SelectMany(g => g.Behaviours()).ToList();
				foreach (MonoBehaviour b in all)
					if (Live(b) && !b.started) {
						b.started = true;
						b.Message("Start");
					}
				Touch();
				foreach (MonoBehaviour b in all)
					if (Live(b) && b.started)
						b.Message("Update");
				foreach (var i in invokes.Where(i => i.at <= time + Margin).ToList()) {
					invokes.Remove(i);
					if (i.owner)
						i.owner.Message(i.method);
				}
				foreach (Routine r in routines.ToList())
					if (routines.Contains(r) && r.frame < frame && time >= r.wake - Margin)
						Advance(r);
				Input.before = Input.held;
				foreach (var d in destroys.Where(d => d.at <= time + Margin).ToList()) {
					destroys.Remove(d);
					Remove(d.target);
				}
				if (nextLevel is int n) {
					nextLevel = null;
					Load(n);
				}
			}
		}

		static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Advance(Routine r) {
			bool more = false;
			try {
				more = r.steps.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
			}
			if (!more) {
				routines.Remove(r);
				return;
			}
			r.wake = time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
			r.frame = frame;
		}

		internal static IEnumerable<BoxCollider> Colliders() {
			return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
		}

		/// <summary>On the frame two colliders start to overlap, one a trigger, each object gets OnTriggerEnter.</summary>
		static void Touch() {
			List<BoxCollider> all = Colliders().ToList();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			List<(BoxCollider a, BoxCollider b)> entered = new List<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].Overlaps(all[j])) {
						now.Add((all[i], all[j]));
						if (!touching.Contains((all[i], all[j])))
							entered.Add((all[i], all[j]));
					}
			touching = now;
			foreach (var pair in entered) {
				foreach (MonoBehaviour b in pair.a.gameObject.Behaviours())
					b.Message("OnTriggerEnter", pair.b);
				foreach (MonoBehaviour b in pair.b.gameObject.Behaviours())
					b.Message("OnTriggerEnter", pair.a);
			}
		}

		static void Remove(GameObject g) {
			if (!g)
				return;
			List<GameObject> tree = g.Tree().ToList();
			foreach (GameObject o in tree)
				foreach (MonoBehaviour b in o.Behaviours()) {
					if (o.activeInHierarchy && b.enabled)
						b.Message("OnDisable");
					b.Message("OnDestroy");
				}
			foreach (GameObject o in tree) {
				routines.RemoveAll(r => r.owner.gameObject == o);
				o.components.ForEach(c => c.destroyed = true);
				o.destroyed = true;
				scene.Remove(o);
			}
			g.transform.SetParent(null);
		}

		static void Unload() {
			foreach (GameObject g in scene.Where(g => !g.transform.parent).ToList())
				Remove(g);
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			touching.Clear();
		}
	}
}
