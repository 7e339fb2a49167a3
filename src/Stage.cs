/*
 * Asset grouping the maps that make up one stage.
 */
using UnityEngine;
using System.Collections.Generic;
public class Stage : ScriptableObject
{
    public List<Map> MapList;
}
