// Stand-in for the iTween plug-in: MoveTo and RotateTo move or turn an object to the x, y, z given, over "time"
// seconds, frame by frame, through a component added to that object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool mRotate;
	Vector3 mFrom, mTo;
	float mDuration, mElapsed;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Begin(target, args, false);
	public static void RotateTo(GameObject target, Hashtable args) => Begin(target, args, true);

	static void Begin(GameObject target, Hashtable args, bool rotate)
	{
		var tween = target.AddComponent<iTween>();
		tween.mRotate = rotate;
		tween.mFrom = rotate ? target.transform.eulerAngles : target.transform.position;
		tween.mTo = new Vector3(Value(args, "x", tween.mFrom.x), Value(args, "y", tween.mFrom.y), Value(args, "z", tween.mFrom.z));
		tween.mDuration = Value(args, "time", 1f);
	}

	static float Value(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	void Update()
	{
		mElapsed += Time.deltaTime;
		Vector3 now = Vector3.Lerp(mFrom, mTo, mDuration > 0 ? mElapsed / mDuration : 1f);
		if (mRotate)
			transform.eulerAngles = now;
		else
			transform.position = now;
		if (mElapsed >= mDuration)
			enabled = false;
	}
}
