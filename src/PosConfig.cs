/*
 * Serializable shapes for the position JSON: for each pillar count, a repeat count and a list of
 * local positions with an X rotation.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TransformItem
{
    public float posx;
    public float posy;
    public float posz;
    public int rotx;
}

[System.Serializable]
public class ColumnCountsItem
{
    public int columnCount;
    public List<TransformItem> transform;
}

[System.Serializable]
public class Root
{
    public List<ColumnCountsItem> columnCounts;
}
