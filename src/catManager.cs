/*
 * Drives a cat model's animation and sets the face material's texture offset to match the clip
 * that is playing. Awake finds the Animation component and the face and body renderers, and
 * assigns their starting textures. aniPlay and aniCrossFade record curAniClip, and Update compares
 * it with last frame's clip to choose the face offset. The dead coroutine holds a flag for 1.5
 * seconds so that Update leaves the face alone while the die clip plays.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class catManager : MonoBehaviour
{
    public Animation ani;
    public GameObject catFace;
    public Material catFaceMat;
    public Material catMat;
    public string curAniClip;
    public string prevAniClip;
    private bool deadStart;

    public void Awake()
    {
        this.ani = (Animation) this.GetComponent(typeof (Animation));
        this.catFace = this.transform.Find("Dummy001/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Neck/Bip001 Head/Plane001").gameObject;
        // sharedMaterial is the asset shared by every renderer that uses it, so the texture and
        // offset changes made here and below show on all of them.
        this.catFaceMat = ((Renderer) this.catFace.GetComponent(typeof (Renderer))).sharedMaterial;
        this.catMat = ((Renderer) this.transform.Find("Box001").gameObject.GetComponent(typeof (Renderer))).sharedMaterial;
        this.catMat.mainTexture = (Texture) Resources.Load("Textures/catTexture0", typeof (Texture));
        this.catFaceMat.mainTexture = (Texture) Resources.Load("Textures/catFace0", typeof (Texture));
    }

    public virtual void aniPlay(string clip)
    {
        this.ani.Play(clip);
        this.curAniClip = clip;
    }

    public virtual void aniCrossFade(string clip, float fade)
    {
        this.ani.CrossFade(clip, fade);
        this.curAniClip = clip;
    }

    public virtual IEnumerator dead()
    {
        // While deadStart is set, Update skips face changes, but it still copies any clip change
        // into prevAniClip, so such a change never updates the face later.
        this.deadStart = true;
        this.catFaceMat.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.0f));
        // "die" is not one of the clips Update maps, so only the offset set just above applies
        // during the wait.
        this.aniCrossFade("die", 0.1f);
        yield return new WaitForSeconds(1.5f);
        this.deadStart = false;
        this.catFaceMat.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
    }

    public virtual void Update()
    {
        // Acts only on the frame curAniClip changes; clips other than the three listed keep the
        // current offset.
        if (this.prevAniClip != this.curAniClip && !this.deadStart)
        {
            if (this.curAniClip == "idle")
                this.catFaceMat.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.0f));
            else if (this.curAniClip == "push")
                this.catFaceMat.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.5f));
            else if (this.curAniClip == "good")
                this.catFaceMat.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.5f));
        }
        this.prevAniClip = this.curAniClip;
        // Falls back to idle once a non-idle clip has stopped playing, for example after die ends.
        if (this.curAniClip == "idle" || this.ani.isPlaying)
            return;
        this.aniPlay("idle");
    }

    public virtual void Main()
    {
    }
}
