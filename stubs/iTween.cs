// iTween stand-in, not the iTween asset: a small working replacement for what the scripts call,
// MoveTo along a path at an even pace (once or back and forth) and iTweenPath's named paths.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum LoopType { none, pingPong }

	Vector3[] path;
	float time, elapsed, length;
	LoopType looptype;

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		var tween = target.AddComponent<iTween> ();
		tween.path = (Vector3[]) args["path"];
		tween.time = System.Convert.ToSingle (args["time"]);
		tween.looptype = (LoopType) (args["looptype"] ?? LoopType.none);
		for (int i = 1; i < tween.path.Length; i++)
			tween.length += Vector3.Distance (tween.path[i - 1], tween.path[i]);
	}

	void Update () {
		elapsed += Time.deltaTime;
		float done = elapsed / time;
		if (looptype == LoopType.pingPong)
			done = 1 - System.Math.Abs (done % 2 - 1);
		float left = System.Math.Min (done, 1) * length;
		for (int i = 1; i < path.Length; i++) {
			float leg = Vector3.Distance (path[i - 1], path[i]);
			if (left < leg) {
				// Straight legs between nodes, unlike iTween, which curves its path through them.
				transform.position = path[i - 1] + (path[i] - path[i - 1]) * (left / leg);
				return;
			}
			left -= leg;
		}
		transform.position = path[path.Length - 1];
	}
}

public class iTweenPath : MonoBehaviour {
	public string pathName;
	public Vector3[] nodes;

	public static Vector3[] GetPath (string requestedName) {
		foreach (var path in FindObjectsOfType<iTweenPath> ())
			if (path.pathName == requestedName)
				return path.nodes;
		return null;
	}
}
