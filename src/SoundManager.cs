/*
 * Single-instance player that maps SoundID values to MasterAudio sound names. Awake keeps the
 * first instance and destroys any later copy. Start loads the list from the SoundManagerObj
 * resource, and until then PlaySound finds no match and stays silent.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class SoundManager : MonoBehaviour {

    List<Sound> sounds = new List<Sound>();

    static SoundManager _instance = null;
    public static SoundManager Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        // A destroyed earlier instance also tests false here.
        if (_instance)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        _instance = this;
    }

    // Use this for initialization
    void Start () {

        SoundManagerObj objdata = (SoundManagerObj)Resources.Load("EscapeGames/SoundManagerObj");
        sounds = objdata.SoundList;
    }
	
    public void PlaySound (SoundID id) {

        if (id == SoundID.NONE) {
            return;
        }else {

            string filename = FileNameFromID(id);
            // An id missing from the list yields an empty name and no sound.
            if (!string.IsNullOrEmpty(filename)) {
                MasterAudio.PlaySound(filename);
            }

        }

        }

    private string FileNameFromID(SoundID id) {

        for (int i = 0; i < sounds.Count; i++) {
            if (sounds[i].soundID == id) {
                return sounds[i].FileName;
            }
        }
        return string.Empty;
    }
}
