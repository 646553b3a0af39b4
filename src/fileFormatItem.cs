/*
 * A serializable record with a version, a key, a time string, and string and int item arrays.
 */
using System;

[Serializable]
public class fileFormatItem
{
    public int ver;
    public int key;
    public string time;
    public string[] itemS;
    public int[] item;
}
