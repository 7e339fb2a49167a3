/*
 * Asset pairing a flag number with a name and main-set marker.
 */
using UnityEngine;

public class Flag : ScriptableObject
{
    public int FlagID;
    public string FlagName;
    public bool isMainFlag;
}
