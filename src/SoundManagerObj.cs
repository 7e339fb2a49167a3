/*
 * Resource asset holding the sound list SoundManager loads at start.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManagerObj : ScriptableObject {

    public List<Sound> SoundList = new List<Sound>();
}
