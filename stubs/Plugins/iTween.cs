// Stand-in for the iTween tweening plug-in: Hash, MoveTo (position, time, islocal) and FadeTo (alpha of
// the object's UI Text or Image), each run by an iTween component on the target that steps every frame
// and removes itself when done. A new tween of the same kind on the same object replaces the running one.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour {

	static List<iTween> running = new List<iTween> ();

	bool fade, isLocal;
	Vector3 fromPosition, toPosition;
	float fromAlpha, toAlpha, duration, elapsed;
	Text text;
	Image image;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = Launch (target, false, args ["time"] == null ? 1f : System.Convert.ToSingle (args ["time"], CultureInfo.InvariantCulture));
		tween.isLocal = args ["islocal"] is bool && (bool)args ["islocal"];
		tween.fromPosition = tween.isLocal ? target.transform.localPosition : target.transform.position;
		tween.toPosition = (Vector3)args ["position"];
	}

	public static void FadeTo (GameObject target, float alpha, float time)
	{
		iTween tween = Launch (target, true, time);
		tween.text = target.GetComponent<Text> ();
		tween.image = target.GetComponent<Image> ();
		tween.fromAlpha = tween.text != null ? tween.text.color.a : tween.image != null ? tween.image.color.a : alpha;
		tween.toAlpha = alpha;
	}

	static iTween Launch (GameObject target, bool fade, float time)
	{
		running.RemoveAll (t => t == null);
		foreach (iTween old in running.FindAll (t => t.gameObject == target && t.fade == fade))
			old.Stop ();
		iTween tween = target.AddComponent<iTween> ();
		tween.fade = fade;
		tween.duration = time;
		running.Add (tween);
		return tween;
	}

	void Stop ()
	{
		running.Remove (this);
		enabled = false;
		Destroy (this);
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0f ? System.Math.Min (elapsed / duration, 1f) : 1f;
		if (fade) {
			float alpha = fromAlpha + (toAlpha - fromAlpha) * t;
			if (text != null) {
				Color color = text.color;
				color.a = alpha;
				text.color = color;
			}
			if (image != null) {
				Color color = image.color;
				color.a = alpha;
				image.color = color;
			}
		} else {
			Vector3 position = Vector3.Lerp (fromPosition, toPosition, t);
			if (isLocal)
				transform.localPosition = position;
			else
				transform.position = position;
		}
		if (t >= 1f)
			Stop ();
	}
}
