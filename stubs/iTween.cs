// Stand-in for the iTween tweening library and its iTweenPath component: a small working
// replacement with only what the guide runners (HD, HD1) call. MoveTo moves along a path at an
// even speed in game time, only while the tween is enabled, and lands on the last node.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }
	List<Vector3> points;
	float time, elapsed, length;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween> ();
		tween.points = new List<Vector3> { target.transform.position };
		tween.points.AddRange ((Vector3[])args["path"]);
		tween.time = Convert.ToSingle (args["time"]);
		tween.length = Enumerable.Range (1, tween.points.Count - 1).Sum (i => Vector3.Distance (tween.points[i - 1], tween.points[i]));
	}

	void Update () {
		elapsed += Time.deltaTime;
		if (elapsed >= time) {
			transform.position = points[points.Count - 1];
			Destroy (this);
			return;
		}
		float left = elapsed / time * length;
		for (int i = 1; i < points.Count; i++) {
			float leg = Vector3.Distance (points[i - 1], points[i]);
			if (left <= leg) {
				transform.position = Vector3.MoveTowards (points[i - 1], points[i], left);
				return;
			}
			left -= leg;
		}
	}
}

public class iTweenPath : MonoBehaviour {
	public string pathName;
	public List<Vector3> nodes = new List<Vector3> ();
	public int nodeCount { get { return nodes.Count; } }

	public static Vector3[] GetPath (string name) {
		iTweenPath path = ((iTweenPath[])FindObjectsOfType (typeof (iTweenPath))).FirstOrDefault (p => p.pathName == name);
		return path == null ? null : path.nodes.ToArray ();
	}
}
