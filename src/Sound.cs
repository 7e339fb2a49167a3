/*
 * Asset mapping a SoundID to the name passed to MasterAudio.
 */
using UnityEngine;

public class Sound : ScriptableObject {

    public SoundID soundID;
    public string FileName;
    public string SoundName;
}
