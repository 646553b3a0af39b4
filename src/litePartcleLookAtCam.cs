/*
 * Copies the current camera's rotation onto the particle just before that camera renders it, so
 * the particle faces the view.
 */
using System;

[Serializable]
public class litePartcleLookAtCam : UnityEngine.MonoBehaviour
{
    private UnityEngine.Transform mainCamTransform;
	
	public litePartcleLookAtCam()
	{}
	
	public virtual void OnWillRenderObject()
	{
		mainCamTransform = UnityEngine.Camera.current.transform;
		this.transform.eulerAngles = mainCamTransform.eulerAngles;
	}
	
	public virtual void Main()
	{
    }
}
