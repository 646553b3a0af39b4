/*
 * Saves and restores the player's userData through PlayerPrefs. Score, coin, selected cat, owned
 * items and the ad-removal flag are stored as encoded strings. savePlayerPrefs picks a random key
 * from 1 to 51, stores it, and runs each of these values through inputStr. loadPlayerPrefs reads
 * the key back and decodes each value with outputStr, which returns -1 when a value fails its
 * length check. Language, sound and bgm are stored as plain ints and, on load, passed to other
 * components by SendMessage.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class fileIO : MonoBehaviour
{
    public gameManager gameMgr;
    public userData ud;
    private int itemCount = 20;
    private string internalDataPath;
    public string pathPlayerData;
    public string pathItemData;
    public string pathSettingData;
    private string apKey = "AbCdEfGhIj";

    public virtual void savePlayerPrefs()
    {
        this.gameMgr.debugTm.text = RuntimeServices.op_Addition(this.gameMgr.debugTm.text, "\nSave PlayerPrefs.");
        // Random.value lies in [0, 1], so the key ranges from 1 to 51 and is never zero, which
        // matters because outputStr divides by it.
        int n = Mathf.RoundToInt(1f + UnityEngine.Random.value * 50f);
        PlayerPrefs.SetInt("key", n);
        PlayerPrefs.SetString("score", this.inputStr(this.ud.score, n));
        PlayerPrefs.SetString("coin", this.inputStr(this.ud.coin, n));
        PlayerPrefs.SetString("selectCat", this.inputStr(this.ud.selectCat, n));
        for (int index = 0; index < this.ud.item.Length; ++index)
        {
            // Owned item i is stored as (i + 1) * 8 and an unowned item as 0; loading marks an
            // item owned only if its value decodes to exactly (i + 1) * 8.
            if (this.ud.item[index])
                PlayerPrefs.SetString(RuntimeServices.op_Addition("item", (object) index), this.inputStr((index + 1) * 8, n));
            else
                PlayerPrefs.SetString(RuntimeServices.op_Addition("item", (object) index), this.inputStr(0, n));
        }
        PlayerPrefs.SetInt("lang", this.ud.lang);
        PlayerPrefs.SetInt("sound", this.ud.sound);
        PlayerPrefs.SetInt("bgm", this.ud.bgm);
        PlayerPrefs.SetString("hasRemoveAds", this.inputStr(this.ud.hasRemoveAds, n));
        PlayerPrefs.Save();
    }

    public virtual void loadPlayerPrefs()
    {
        // With no stored key, nothing is read and the game is flagged as a first play.
        if (PlayerPrefs.HasKey("key"))
        {
            this.gameMgr.debugTm.text = RuntimeServices.op_Addition(this.gameMgr.debugTm.text, "\nLoad PlayerPrefs.");
            int key = PlayerPrefs.GetInt("key");
            this.ud.score = this.outputStr(PlayerPrefs.GetString("score"), key);
            this.ud.coin = this.outputStr(PlayerPrefs.GetString("coin"), key);
            this.ud.selectCat = this.outputStr(PlayerPrefs.GetString("selectCat"), key);
            for (int index = 0; index < this.ud.item.Length; ++index)
            {
                if ((index + 1) * 8 == this.outputStr(PlayerPrefs.GetString(RuntimeServices.op_Addition("item", (object) index)), key))
                    this.ud.item[index] = true;
                else
                    this.ud.item[index] = false;
            }
            this.ud.lang = PlayerPrefs.GetInt("lang");
            this.ud.sound = PlayerPrefs.GetInt("sound");
            this.ud.bgm = PlayerPrefs.GetInt("bgm");
            this.gameObject.SendMessage("setLang", (object) this.ud.lang);
            this.gameObject.SendMessage("setSoundVol", (object) this.ud.sound);
            this.gameObject.SendMessage("setBgmVol", (object) this.ud.bgm);
            this.ud.hasRemoveAds = this.outputStr(PlayerPrefs.GetString("hasRemoveAds"), key);
        }
        else
            this.gameMgr.firstPlay = true;
    }

    public virtual string intToApb(int v)
    {
        string str1 = v.ToString();
        string str2 = (string) null;
        // Replaces each decimal digit d with the character at index d of apKey; apbToInt can
        // reverse this only if apKey holds ten distinct characters.
        for (int index = 0; index < UnityScript.Lang.Extensions.get_length(str1); ++index)
            str2 = RuntimeServices.op_Addition(str2, this.apKey.Substring(UnityBuiltins.parseInt(str1.Substring(index, 1)), 1));
        return str2;
    }

    public virtual int apbToInt(string str)
    {
        string str1 = (string) null;
        // Maps each character back to its index in apKey and parses the joined digits as one
        // number.
        for (int index = 0; index < UnityScript.Lang.Extensions.get_length(str); ++index)
            str1 = RuntimeServices.op_Addition(str1, this.apKey.IndexOf(str.Substring(index, 1)).ToString());
        return UnityBuiltins.parseInt(str1);
    }

    public virtual int getKeyV(int key)
    {
        string str = (key * 8 + 10).ToString();
        return UnityBuiltins.parseInt(str.Substring(str.Length - 2, 2));
    }

    public virtual string inputStr(int v, int key)
    {
        // The shift by one lets 0 be stored. Example with v = 5 and key = 3: v becomes 6, the
        // product 18 is encoded as two characters, and the length of "6", which is 1, adds one
        // more character, giving three in all.
        ++v;
        return RuntimeServices.op_Addition(this.intToApb(v * key), this.intToApb(v.ToString().Length));
    }

    public virtual int outputStr(string s, int key)
    {
        // A missing entry (an older save) reads as the mismatch below.
        if (s.Length == 0)
            return -1;
        // Every character but the last gives the product, and the last gives the digit count.
        // Continuing the example: 18 / 3 = 6, and "6" has length 1, which matches, so 6 - 1 = 5 is
        // returned; a mismatch returns -1.
        int num1 = this.apbToInt(s.Substring(0, s.Length - 1));
        int num2 = this.apbToInt(s.Substring(s.Length - 1, 1));
        int num3 = num1 / key;
        return num3.ToString().Length != num2 ? -1 : num3 - 1;
    }

    public virtual void Main()
    {
        // Finds gameManager and userData on this same GameObject; the save and load methods above
        // depend on both.
        this.gameMgr = (gameManager) this.gameObject.GetComponent("gameManager");
        this.ud = (userData) this.gameObject.GetComponent("userData");
        this.internalDataPath = Application.persistentDataPath;
    }
}
