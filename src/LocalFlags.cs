/*
 * Asset listing the flag definitions for the local flag set.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalFlags : ScriptableObject
{
    public List<Flag> Flags = new List<Flag>();
}
