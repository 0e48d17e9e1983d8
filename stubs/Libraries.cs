// Stand-ins for the libraries and services the scripts call: LeanTween (tweens over game time),
// ObjectPool (handed on to Microsoft.Extensions.ObjectPool), GameAnalytics, Upsight ads, the tk2d
// and NGUI kits, Google Play Games (the scores go through Social) and the store's billing service.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.ObjectPool;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame { }

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		/// <summary>
		/// This only prints the event, while the real GameAnalytics SDK queues it to send to its
		/// service.
		/// </summary>
		public static void NewDesignEvent(string eventId) => Debug.Log("GameAnalytics: design event " + eventId);
	}
}

public enum LeanTweenType { linear, easeInBack, easeSpring, easeOutBack }

public class LTDescr
{
	internal GameObject target;
	internal Vector3 from, to;
	internal float duration, elapsed;
	internal bool local;
	internal LeanTweenType ease;
	internal System.Action done;

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setOnComplete(System.Action onComplete) { done = onComplete; return this; }
	public LTDescr setDelay(float delay) { elapsed = -delay; return this; }
}

/// <summary>
/// Moves objects frame by frame over game time; a hidden object of its own drives the tweens.
/// </summary>
public class LeanTween : MonoBehaviour
{
	static LeanTween driver;
	static List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr moveLocalY(GameObject go, float to, float time)
	{
		Vector3 p = go.transform.localPosition;
		return moveLocal(go, new Vector3(p.x, to, p.z), time);
	}

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time) => Add(new LTDescr { target = go, from = go.transform.localPosition, to = to, duration = time, local = true });
	public static LTDescr move(GameObject go, Vector3 to, float time) => Add(new LTDescr { target = go, from = go.transform.position, to = to, duration = time });

	static LTDescr Add(LTDescr tween)
	{
		if (driver == null) {
			var go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			driver = go.AddComponent<LeanTween>();
		}
		tweens.Add(tween);
		return tween;
	}

	void Update()
	{
		foreach (LTDescr d in tweens.ToArray()) {
			if (d.target == null) {
				tweens.Remove(d);
				continue;
			}
			d.elapsed += Time.deltaTime;
			if (d.elapsed < 0)
				continue;
			float t = d.elapsed >= d.duration ? 1 : d.elapsed / d.duration;
			Vector3 p = d.from + (d.to - d.from) * Ease(d.ease, t);
			if (d.local)
				d.target.transform.localPosition = p;
			else
				d.target.transform.position = p;
			if (t < 1)
				continue;
			tweens.Remove(d);
			d.done?.Invoke();
		}
	}

	static float Ease(LeanTweenType type, float t) => type switch {
		LeanTweenType.easeInBack => t * t * (2.70158f * t - 1.70158f),
		LeanTweenType.easeOutBack => 1 + (t - 1) * (t - 1) * (2.70158f * (t - 1) + 1.70158f),
		LeanTweenType.easeSpring => 1 - Mathf.Cos(t * 7.5f) * (1 - t) * (1 - t),
		_ => t
	};
}

public static class ObjectPool
{
	static Dictionary<Component, ObjectPool<Component>> pools = new Dictionary<Component, ObjectPool<Component>>();
	static Dictionary<Component, ObjectPool<Component>> owners = new Dictionary<Component, ObjectPool<Component>>();

	class Copies : IPooledObjectPolicy<Component>
	{
		public Component prefab;
		public Component Create() => Object.Instantiate(prefab);

		public bool Return(Component c)
		{
			c.gameObject.SetActive(false);
			return true;
		}
	}

	public static void CreatePool<T>(T prefab, int count) where T : Component
	{
		ObjectPool<Component> pool = pools[prefab] = new DefaultObjectPool<Component>(new Copies { prefab = prefab }, count);
		Enumerable.Range(0, count).Select(i => pool.Get()).ToList().ForEach(pool.Return);
	}

	public static T Spawn<T>(T prefab) where T : Component
	{
		Component c = pools[prefab].Get();
		owners[c] = pools[prefab];
		c.gameObject.SetActive(true);
		return (T)c;
	}

	public static void Recycle<T>(this T obj) where T : Component => owners[obj].Return(obj);
}

/// <summary>
/// These methods only print, so no ad or content request is made, unlike the Upsight SDK.
/// </summary>
public static class Upsight
{
	public static void init(string appToken, string appSecret, object options) => Debug.Log("Upsight: init " + appToken + " " + appSecret);
	public static void requestAppOpen() => Debug.Log("Upsight: app open");
	public static void sendContentRequest(string placement, bool show, bool animate, object options) => Debug.Log("Upsight: content request " + placement + " " + show + " " + animate);
}

/// <summary>
/// This holds only targetObject; tk2d's button does its own input and messaging, which has no
/// counterpart here.
/// </summary>
public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) => go.SetActive(state);
}

/// <summary>
/// The store's billing service: it owns no product and answers unpaid, on a later frame as a
/// purchase dialog does. Only a test's own call may change that.
/// </summary>
public static class Billing
{
	internal static bool paid;
	internal static HashSet<string> owned = new HashSet<string>();

	public static void AnswerPaid(bool answer) => paid = answer;
	public static void Own(string product) => owned.Add(product);

	public static void Purchase(string product, System.Action<bool> done)
	{
		Debug.Log("Billing: purchase " + product);
		Engine.later.Add(() => done(paid));
	}

	public static void IsOwned(string product, System.Action<bool> done) => Engine.later.Add(() => done(owned.Contains(product)));
}
