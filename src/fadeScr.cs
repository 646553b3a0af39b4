/*
 * Fades a black overlay from opaque to transparent over about one second, then deactivates its
 * GameObject.
 */
using UnityEngine;

[System.Serializable]
public class fadeScr : MonoBehaviour
{
    public Material mat;
    private float fv;
    private bool startFade;

    public virtual void Start()
    {
        // Renderer.material gives this object its own copy of the material, so the alpha change
        // affects only this object.
        this.mat = ((Renderer) this.GetComponent(typeof (Renderer))).material;
        this.startFade = true;
    }

    public virtual void Update()
    {
        if (!this.startFade)
            return;
        // fv must start above zero (Main sets it to 1); at 0 it goes negative on the first frame
        // and the object turns off at once.
        this.fv -= 1f * Time.deltaTime;
        if (this.fv < 0.0)
        {
            this.gameObject.SetActive(false);
            this.startFade = false;
        }
        else
            this.mat.color = new Color(0.0f, 0.0f, 0.0f, this.fv);
    }

    public virtual void Main()
    {
        this.fv = 1f;
    }
}
