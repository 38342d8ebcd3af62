// Stand-in for the Unity engine: the player's host loop (Awake/OnEnable/Start, frames on a fixed simulated clock).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// Unscaled seconds per frame.
		public static float frameLength = 0.02f;

		internal static bool running;

		public static bool quitRequested { get; internal set; }

		sealed class PendingInvoke
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
		}

		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();

		// Awake and OnEnable in scene order, then Start on every active and enabled behaviour.
		public static void Start()
		{
			running = true;
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (!go.InScene || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b && !b.destroyed)
						b.Refresh();
			}
			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (!mb.started && Live(mb))
					{
						any = true;
						RunStart(mb);
					}
				if (!any)
					break;
			}
		}

		public static void Frame()
		{
			if (!running)
				Start();
			Time.frameCount++;
			// Summed in double from the decimal values written (0.02, not 0.0199999996), so times stay round.
			double step = (double)(decimal)frameLength;
			// Unlike Unity, which measures each frame on the real clock and caps deltaTime at
			// maximumDeltaTime, this stub makes every frame last exactly frameLength times
			// timeScale, however long the frame's work takes.
			Time.deltaTimeField = frameLength * Time.timeScale;
			Time.timeField += step * (double)(decimal)Time.timeScale;

			List<MonoBehaviour> snapshot = Behaviours();
			foreach (MonoBehaviour mb in snapshot)
				if (!mb.started && Live(mb))
					RunStart(mb);
			// This stub sends FixedUpdate and steps each rigidbody exactly once per frame while
			// timeScale is above zero, even when frameLength and fixedDeltaTime differ. Unity
			// instead runs the fixed step zero or more times per frame, as many as the elapsed
			// time holds.
			if (Time.timeScale > 0f)
			{
				Time.inFixedStep = true;
				Send(snapshot, "FixedUpdate");
				foreach (Rigidbody rb in Rigidbodies())
					if (!rb.destroyed && rb.gameObject.activeInHierarchy)
						rb.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			Send(snapshot, "Update");
			RunInvokes();
			RunCoroutines();
			Send(snapshot, "LateUpdate");
			RunDestroys();
			Input.EndFrame();
		}

		// Frames for that many seconds of unscaled time, until Application.Quit.
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / frameLength - 1e-4);
			for (int i = 0; i < frames && !quitRequested; i++)
				Frame();
		}

		internal static void LogException(Exception e)
		{
			Console.Error.WriteLine(e);
		}

		static bool Live(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.InScene && mb.gameObject.activeInHierarchy;
		}

		static void RunStart(MonoBehaviour mb)
		{
			mb.started = true;
			Messages.Send(mb, "Start");
		}

		static void Send(List<MonoBehaviour> snapshot, string message)
		{
			foreach (MonoBehaviour mb in snapshot)
				if (mb.started && Live(mb))
					Messages.Send(mb, message);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all)
				if (go.InScene)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && !mb.destroyed)
							list.Add(mb);
			return list;
		}

		static List<Rigidbody> Rigidbodies()
		{
			List<Rigidbody> list = new List<Rigidbody>();
			foreach (GameObject go in GameObject.all)
				if (go.InScene)
					foreach (Component c in go.components)
						if (c is Rigidbody rb && !rb.destroyed)
							list.Add(rb);
			return list;
		}

		// Invoke: scaled time, any visibility, only while the behaviour exists.
		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new PendingInvoke { owner = owner, method = method, due = Time.time + time });
		}

		static void RunInvokes()
		{
			foreach (PendingInvoke inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv))
					continue;
				if (inv.owner.destroyed)
				{
					invokes.Remove(inv);
					continue;
				}
				if (inv.due > Time.time)
					continue;
				invokes.Remove(inv);
				MethodInfo m = Messages.Find(inv.owner.GetType(), inv.method);
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
				else
					Messages.Call(inv.owner, m, null);
			}
		}

		// Coroutines: the first step at once, then after Update each frame once what they yielded is over.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner))
					c.done = true;
		}

		internal static void StopCoroutinesOn(GameObject go)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner.gameObject, go))
					c.done = true;
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = Time.frameCount;
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				c.done = true;
				LogException(e);
				return;
			}
			c.waitingOn = c.routine.Current;
			if (c.waitingOn is WaitForSeconds w)
				c.resumeAt = Time.time + w.seconds;
			else if (c.waitingOn is IEnumerator nested)
				c.waitingOn = StartCoroutine(c.owner, nested);
		}

		static bool Ready(Coroutine c)
		{
			bool nextFrame = Time.frameCount > c.steppedFrame;
			switch (c.waitingOn)
			{
				case WaitForSeconds _: return nextFrame && Time.time >= c.resumeAt;
				// Unlike Unity, whose WWW never holds up the main thread, this blocks the whole
				// frame until the request finishes or 30 s pass. On a timeout it returns false, so
				// the coroutine is checked again the next frame.
				case WWW www: return www.Wait();
				case Coroutine other: return other.done;
				default: return nextFrame;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
					continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
					c.done = true;
				else if (Ready(c))
					Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// Destroy: at the end of the frame (or once its delay has passed).
		internal static void QueueDestroy(Object obj, float due)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, due));
		}

		static void RunDestroys()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				List<Object> due = new List<Object>();
				destroys.RemoveAll(d =>
				{
					if (d.Value > Time.time)
						return false;
					due.Add(d.Key);
					return true;
				});
				if (due.Count == 0)
					break;
				foreach (Object obj in due)
					DestroyNow(obj, true);
			}
		}

		internal static void DestroyNow(Object obj, bool messages)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				bool send = messages && running && go.InScene;
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				if (send)
				{
					foreach (GameObject g in tree)
						foreach (Component c in g.components.ToArray())
							if (c is Behaviour b && b.notified)
							{
								b.notified = false;
								Messages.Send(b, "OnDisable");
							}
					foreach (GameObject g in tree)
						foreach (Component c in g.components.ToArray())
							if (c is Behaviour b && b.awoken)
								Messages.Send(b, "OnDestroy");
				}
				Transform p = go.transform.parentField;
				if (!(p is null))
				{
					p.children.Remove(go.transform);
					go.transform.parentField = null;
				}
				foreach (GameObject g in tree)
				{
					StopCoroutinesOn(g);
					g.destroyed = true;
					foreach (Component c in g.components)
						c.destroyed = true;
					GameObject.all.Remove(g);
				}
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (obj is Component comp)
			{
				if (comp is Behaviour b && messages && running && comp.gameObject.InScene)
				{
					if (b.notified)
					{
						b.notified = false;
						Messages.Send(b, "OnDisable");
					}
					if (b.awoken)
						Messages.Send(b, "OnDestroy");
				}
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
				if (comp is MonoBehaviour mb)
					StopCoroutines(mb);
			}
			else
				obj.destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, list);
		}
	}
}
