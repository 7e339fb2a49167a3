/*
 * Asset listing the flag definitions for the main flag set.
 */
using UnityEngine;
using System.Collections.Generic;
public class MainFlags : ScriptableObject
{
    public List<Flag> Flags = new List<Flag>();
}
