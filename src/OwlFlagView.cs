/*
 * Shows which of the second to fourth owls have returned on its child canvas and adds the
 * AllOwlReturned game flag when all three local flags are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class OwlFlagView : MonoBehaviour {

    public Image owl2Image;
    public Image owl3Image;
    public Image owl4Image;

    private Canvas canvas;
    private GameManager gameMan;


    void Start()
    {
        canvas = transform.Find("Canvas").GetComponent<Canvas>();
        gameMan = GameManager.Instance;
        // These stay hidden until a frame runs with the canvas enabled, since only then does
        // Update read the flags.
        owl2Image.enabled =false;
        owl3Image.enabled =false;
        owl4Image.enabled =false;
    }

    void Update()
    {
		 if (canvas.enabled){
             owl2Image.enabled = gameMan.HasFlag(LocalFlag.Owl2Returned);
             owl3Image.enabled = gameMan.HasFlag(LocalFlag.Owl3Returned);
             owl4Image.enabled = gameMan.HasFlag(LocalFlag.Owl4Returned);
 
            if (owl2Image.enabled && owl3Image.enabled && owl4Image.enabled ) {
                gameMan.AddFlag(GameFlag.AllOwlReturned);
            }
         }        
    }
}
