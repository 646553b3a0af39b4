/*
 * Makes web requests to a fixed server for a version file, a per-language ad file and an AdMob
 * file, and reports each result by SendMessage to components on this GameObject. Start launches
 * the version and ad coroutines side by side, and the AdMob check is started elsewhere. A failed
 * request is only logged, except in the AdMob check, where the failure itself is the result.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class checkServer : MonoBehaviour
{
    private int lang;
    public string adUrl;
    public float curVer;
    public float serverVer;

    public virtual IEnumerator checkSeverVer()
    {
        // Versions compare as floats, so "1.10" parses to 1.1 and counts as lower than "1.9".
        this.curVer = UnityBuiltins.parseFloat(Application.version);
        WWW www = new WWW("http://studio.example/banacatBuilding/ver.txt");
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
            Debug.Log(www.error);
        else
        {
            this.serverVer = UnityBuiltins.parseFloat(www.text);
            if (this.serverVer > this.curVer)
                this.gameObject.SendMessage("newVersion");
        }
    }

    public virtual IEnumerator checkSeverAd()
    {
        // lang is 0 until Main reads it from textLoader, which selects ad0.txt.
        WWW www = new WWW("http://studio.example/banacatBuilding/ad" + this.lang.ToString() + ".txt");
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
            Debug.Log(www.error);
        else
        {
            // Expects at least two lines: the first becomes the link that goSelfAdUrl opens, and
            // the second goes to setSelfAd unchanged, including any trailing carriage return.
            string[] lines = www.text.Split('\n');
            this.adUrl = lines[0].Replace("\r", string.Empty);
            Debug.Log(this.adUrl);
            Debug.Log(lines[1]);
            this.gameObject.SendMessage("setSelfAd", lines[1]);
        }
    }

    public virtual IEnumerator checkSeverAdMob()
    {
        WWW www = new WWW("http://studio.example/banacatBuilding/admobDisable.txt");
        yield return www;
        // A failed request sends true and a successful one sends false.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            this.gameObject.SendMessage("setAdmob", true);
        }
        else
            this.gameObject.SendMessage("setAdmob", false);
    }

    public virtual void checkServerCoupon()
    {
    }

    public virtual void goSelfAdUrl()
    {
        Application.OpenURL(this.adUrl);
    }

    public virtual void Start()
    {
        this.StartCoroutine(this.checkSeverVer());
        this.StartCoroutine(this.checkSeverAd());
        this.checkServerCoupon();
    }

    public virtual void Main()
    {
        this.lang = ((textLoader) this.GetComponent(typeof (textLoader))).getLangCode();
    }
}
