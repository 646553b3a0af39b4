/*
 * Declares four serializable enums naming creation modes, CSV kinds, damage kinds and scenes, so
 * Unity can store them in fields.
 */
using UnityEngine;
using System;

[Serializable]
public enum createTypes
{
    continuous , once	
};

[Serializable]
public enum csvTypes
{ 
	none,
	text,
	item
};

[Serializable]
public enum damageTypes
{
	none,
	down,
	thorn,
	tick,
	wait
};

[Serializable]
public enum sceneTypes
{
    intro ,
    rankingBoard ,
	selectCat,
	play,
	score,
	tutorial,
	coin,
	opening,
	setting
};
