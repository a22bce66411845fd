// Stand-in for the HOTween tween library (namespace Holoville.HOTween): the calls EnergyButton makes.
// Tweens move a target's Color property, channel by channel, on the engine's frames, by Time.deltaTime, from a component on an
// object of their own.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent e);
	}

	public class TweenEvent
	{
		public object[] parms;

		public TweenEvent(object[] parms)
		{
			this.parms = parms;
		}
	}

	public class TweenParms
	{
		internal float delay;
		internal string property;
		internal object endValue;
		internal TweenDelegate.TweenCallbackWParms onStart;
		internal object[] onStartParms;
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
		internal object[] onCompleteParms;

		public TweenParms Delay(float delay)
		{
			this.delay = delay;
			return this;
		}

		public TweenParms Prop(string property, object endValue)
		{
			this.property = property;
			this.endValue = endValue;
			return this;
		}

		public TweenParms OnStart(TweenDelegate.TweenCallbackWParms function, params object[] parms)
		{
			onStart = function;
			onStartParms = parms;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback function)
		{
			onComplete = function;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms function, params object[] parms)
		{
			onCompleteWParms = function;
			onCompleteParms = parms;
			return this;
		}
	}

	public static class HOTween
	{
		class Tween
		{
			public object target;
			public float duration;
			public TweenParms parms;
			public float elapsed;
			public bool started;
			public bool killed;
			public PropertyInfo property;
			public Color startValue;
		}

		/// <summary>
		/// Moves the tweens on each frame; it lives on an object of its own.
		/// </summary>
		class Runner : MonoBehaviour
		{
			void Update()
			{
				Step(Time.deltaTime);
			}

			void OnDestroy()
			{
				runner = null;
				tweens.Clear();
			}
		}

		static readonly List<Tween> tweens = new List<Tween>();
		static Runner runner;

		/// <summary>
		/// After the delay calls OnStart, reads the property, moves it to the end value over the duration,
		/// then calls OnComplete.
		/// </summary>
		public static void To(object target, float duration, TweenParms parms)
		{
			if (runner == null)
				runner = new GameObject("HOTween").AddComponent<Runner>();
			tweens.Add(new Tween { target = target, duration = duration, parms = parms });
		}

		/// <summary>
		/// Drops the target's tweens without calling anything.
		/// </summary>
		public static void Kill(object target)
		{
			foreach (Tween tween in tweens)
			{
				if (tween.target == target)
					tween.killed = true;
			}
			tweens.RemoveAll(t => t.killed);
		}

		static void Step(float dt)
		{
			foreach (Tween tween in tweens.ToArray())
			{
				if (tween.killed)
					continue;
				TweenParms p = tween.parms;
				tween.elapsed += dt;
				if (tween.elapsed < p.delay)
					continue;
				if (!tween.started)
				{
					tween.started = true;
					if (p.onStart != null)
						p.onStart(new TweenEvent(p.onStartParms));
					tween.property = tween.target.GetType().GetProperty(p.property);
					tween.startValue = (Color)tween.property.GetValue(tween.target);
				}
				if (tween.killed)
					continue;
				float t = tween.duration > 0f ? Mathf.Clamp01((tween.elapsed - p.delay) / tween.duration) : 1f;
				tween.property.SetValue(tween.target, Lerp(tween.startValue, (Color)p.endValue, t));
				if (t < 1f)
					continue;
				tweens.Remove(tween);
				if (p.onComplete != null)
					p.onComplete();
				if (p.onCompleteWParms != null)
					p.onCompleteWParms(new TweenEvent(p.onCompleteParms));
			}
		}

		static Color Lerp(Color a, Color b, float t)
		{
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}
}
