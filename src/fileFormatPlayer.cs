/*
 * A serializable record with a version, a key and a time, plus string and int fields for score,
 * coin and the selected cat.
 */
using System;

[Serializable]
public class fileFormatPlayer
{
    public int ver;
    public int key;
    public string time;
    public string scoreS;
    public string coinS;
    public string selectCatS;
    public int score;
    public int coin;
    public int selectCat;
}
