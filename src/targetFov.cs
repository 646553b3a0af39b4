using UnityEngine;

/// <summary>
/// Eases the field of view of the camera on mainCam to a target with a sine ease-out, as targetAni
/// does for transforms. aniEnd is true while nothing animates.
/// </summary>
[System.Serializable]
public class targetFov : MonoBehaviour
{
	public bool aniEnd = true;
	public Camera mainCam;
	public float aniStartTime;
	public float aniTime;
	public float startFov;
	public float targetFovValue;

	public void Awake()
	{
		mainCam = GameObject.Find("mainCam").GetComponent<Camera>();
	}

	public void fovAni(float fov, float seconds)
	{
		startFov = mainCam.fieldOfView;
		targetFovValue = fov;
		aniStartTime = Time.time;
		aniTime = seconds;
		aniEnd = false;
	}

	public void Update()
	{
		if (aniEnd) return;
		float t = (Time.time - aniStartTime) / aniTime;
		if (t >= 1)
		{
			mainCam.fieldOfView = targetFovValue;
			aniEnd = true;
			return;
		}
		mainCam.fieldOfView = startFov + (targetFovValue - startFov) * Mathf.Sin(t * Mathf.PI / 2);
	}
}
