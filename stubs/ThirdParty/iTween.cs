// Stand-in for the iTween animation library (see README): moves, turns and scales evenly, then removes itself.
using System;
using System.Collections;
using UnityEngine;

// Abstract so that the engine stand-in never adds a blank one: GetComponent<iTween>() is null once no tween runs.
public abstract class iTween : MonoBehaviour
{
	sealed class Tween : iTween
	{
	}

	enum eKind
	{
		MOVE,
		ROTATE,
		SCALE,
	}

	eKind MemKind;
	bool MemStopped;
	bool MemIsLocal;
	float MemTime;
	float MemElapsed;
	Vector3 MemFrom;
	Vector3 MemTo;

	// Pairs of name and value, as iTween.Hash("x", 1f, "time", 0.5f) takes them.
	public static Hashtable Hash(params object[] args_)
	{
		Hashtable table = new Hashtable(args_.Length / 2);

		for (int i = 0; i + 1 < args_.Length; i += 2)
			table[args_[i]] = args_[i + 1];

		return table;
	}

	public static void MoveTo(GameObject target_, Vector3 position_, float time_)
	{
		MoveTo(target_, Hash("position", position_, "time", time_));
	}

	public static void MoveTo(GameObject target_, Hashtable args_)
	{
		bool isLocal = GetBool(args_, "islocal");
		Vector3 from = isLocal ? target_.transform.localPosition : target_.transform.position;
		Launch(target_, eKind.MOVE, isLocal, from, GetVector(args_, "position", from), GetTime(args_));
	}

	public static void RotateTo(GameObject target_, Vector3 rotation_, float time_)
	{
		Vector3 from = target_.transform.eulerAngles;
		Launch(target_, eKind.ROTATE, false, from, rotation_, time_);
	}

	public static void ScaleTo(GameObject target_, Hashtable args_)
	{
		Vector3 from = target_.transform.localScale;
		Launch(target_, eKind.SCALE, true, from, GetVector(args_, "scale", from), GetTime(args_));
	}

	// The scale is multiplied by the amount, axis by axis.
	public static void ScaleBy(GameObject target_, Vector3 amount_, float time_)
	{
		Vector3 from = target_.transform.localScale;
		Vector3 to = new Vector3(from.x * amount_.x, from.y * amount_.y, from.z * amount_.z);
		Launch(target_, eKind.SCALE, true, from, to, time_);
	}

	// Every tween on the object stops where it is.
	public static void Stop(GameObject target_)
	{
		if (null == target_)
			return;

		foreach (iTween tween in target_.GetComponents<iTween>())
			tween.Dispose();
	}

	// A new tween replaces one of the same kind already running on the object.
	static void Launch(GameObject target_, eKind kind_, bool isLocal_, Vector3 from_, Vector3 to_, float time_)
	{
		foreach (iTween running in target_.GetComponents<iTween>())
		{
			if (running.MemKind == kind_)
				running.Dispose();
		}

		if (time_ <= 0f)
		{
			Apply(target_.transform, kind_, isLocal_, to_);
			return;
		}

		iTween tween = target_.AddComponent<Tween>();
		tween.MemKind = kind_;
		tween.MemIsLocal = isLocal_;
		tween.MemFrom = from_;
		tween.MemTo = kind_ == eKind.ROTATE ? NearestAngles(from_, to_) : to_;
		tween.MemTime = time_;
		tween.MemElapsed = 0f;
	}

	// Removed at the end of the frame; it moves nothing more meanwhile.
	void Dispose()
	{
		MemStopped = true;
		Destroy(this);
	}

	void Update()
	{
		if (MemStopped)
			return;

		MemElapsed += Time.deltaTime;
		float t = MemElapsed >= MemTime ? 1f : MemElapsed / MemTime;

		Vector3 now = new Vector3(MemFrom.x + (MemTo.x - MemFrom.x) * t, MemFrom.y + (MemTo.y - MemFrom.y) * t,
			MemFrom.z + (MemTo.z - MemFrom.z) * t);
		Apply(transform, MemKind, MemIsLocal, now);

		if (t >= 1f)
			Dispose();
	}

	static void Apply(Transform target_, eKind kind_, bool isLocal_, Vector3 value_)
	{
		switch (kind_)
		{
			case eKind.MOVE:
				if (isLocal_)
					target_.localPosition = value_;
				else
					target_.position = value_;
				break;

			case eKind.ROTATE:
				if (isLocal_)
					target_.localEulerAngles = value_;
				else
					target_.eulerAngles = value_;
				break;

			case eKind.SCALE:
				target_.localScale = value_;
				break;
		}
	}

	// Each angle of the target is brought within half a turn of the start, so the turn takes the short way.
	static Vector3 NearestAngles(Vector3 from_, Vector3 to_)
	{
		return new Vector3(from_.x + ShortAngle(from_.x, to_.x), from_.y + ShortAngle(from_.y, to_.y),
			from_.z + ShortAngle(from_.z, to_.z));
	}

	static float ShortAngle(float from_, float to_)
	{
		float delta = (to_ - from_) % 360f;

		if (delta > 180f)
			delta -= 360f;
		else if (delta < -180f)
			delta += 360f;

		return delta;
	}

	// A whole vector given under its name, with "x", "y" and "z" overriding single axes.
	static Vector3 GetVector(Hashtable args_, string name_, Vector3 current_)
	{
		Vector3 value = args_.Contains(name_) ? (Vector3)args_[name_] : current_;

		if (args_.Contains("x"))
			value.x = Convert.ToSingle(args_["x"]);
		if (args_.Contains("y"))
			value.y = Convert.ToSingle(args_["y"]);
		if (args_.Contains("z"))
			value.z = Convert.ToSingle(args_["z"]);

		return value;
	}

	static float GetTime(Hashtable args_)
	{
		return args_.Contains("time") ? Convert.ToSingle(args_["time"]) : 1f;
	}

	static bool GetBool(Hashtable args_, string name_)
	{
		return args_.Contains(name_) && Convert.ToBoolean(args_[name_]);
	}
}
