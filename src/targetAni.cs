using UnityEngine;

/// <summary>
/// Eases the local position, angles (the shorter way round) and scale to a target with a sine
/// ease-out, and lands on the target exactly. aniEnd is true while nothing animates.
/// </summary>
[System.Serializable]
public class targetAni : MonoBehaviour
{
	public bool aniEnd = true;
	public float aniStartTime;
	public float aniTime;
	public Vector3 startPos;
	public Vector3 startAngles;
	public Vector3 startScale;
	public Vector3 targetPos;
	public Vector3 targetAngles;
	public Vector3 targetScale;

	public void ani(Vector3 pos, Vector3 angles, Vector3 scale, float seconds)
	{
		startPos = transform.localPosition;
		startAngles = transform.localEulerAngles;
		startScale = transform.localScale;
		targetPos = pos;
		targetAngles = angles;
		targetScale = scale;
		aniStartTime = Time.time;
		aniTime = seconds;
		aniEnd = false;
	}

	// The way from a to b, between -180 and 180 degrees.
	float shortAngle(float a, float b)
	{
		float d = b - a;
		return d - Mathf.Floor((d + 180) / 360) * 360;
	}

	public void Update()
	{
		if (aniEnd) return;
		float t = (Time.time - aniStartTime) / aniTime;
		if (t >= 1)
		{
			transform.localPosition = targetPos;
			transform.localEulerAngles = targetAngles;
			transform.localScale = targetScale;
			aniEnd = true;
			return;
		}
		float e = Mathf.Sin(t * Mathf.PI / 2);
		transform.localPosition = startPos + (targetPos - startPos) * e;
		transform.localEulerAngles = startAngles + new Vector3(shortAngle(startAngles.x, targetAngles.x), shortAngle(startAngles.y, targetAngles.y), shortAngle(startAngles.z, targetAngles.z)) * e;
		transform.localScale = startScale + (targetScale - startScale) * e;
	}
}
