/*
 * Holds one camera target Transform per scene; gameManager.Start fills each field from a child of
 * mainCamTransformObj.
 */
using System;
using UnityEngine;

[Serializable]
public class mainCamTransformData
{
    public Transform intro;
    public Transform rankingBoard;
    public Transform selectCat;
    public Transform score;
    public Transform opening;
    public Transform setting;
}
