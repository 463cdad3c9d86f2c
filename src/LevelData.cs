/*
 * Serializable shapes for the level JSON read by JsonUtility: each level has an award, boost,
 * process and rows giving each pillar's capacity, target and ring count.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelData
{
    public List<Leves> levels;
}

[System.Serializable]
public class Leves
{
    public int level;
    public int award;
    public int boost;
    public float process;

    public List<rows> rows;
}

[System.Serializable]
public class rows
{
    public int tall;
    public int target;
    public int circle;
}
