/*
 * Asset grouping the points of view that make up one map.
 */
using UnityEngine;
using System.Collections.Generic;
public class Map : ScriptableObject
{
    public List<POV> POVList;
}
