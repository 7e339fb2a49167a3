/*
 * On the first frame its canvas is enabled, plays a paper sound and fades in a sentence image. On
 * exit it hides itself and enables the tutorial canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class WelcomeCanvasManager : MonoBehaviour {

    Canvas canvas;
    public Button ExitButton;
    public Image SentenceImage;
    bool soundPlayed;

    public Canvas TutorialCanvas;

    void Start () {
        canvas = GetComponent<Canvas>();
        ExitButton.onClick.AddListener(OnExitButtonPressed);
	}
	
	void Update () {

        // soundPlayed is never cleared, so the sound and fade run only once for this object.
        if (canvas.enabled && !soundPlayed) {
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Grabbing Paper 03");
             soundPlayed = true;
             StartCoroutine("ShowSentence");
        }

	}

    IEnumerator ShowSentence() {
        yield return new WaitForSeconds(1);
        // After a one-second wait, alpha rises by 0.05 each frame, so going from 0 to 1 takes
        // about 20 frames.
        while (SentenceImage.color.a < 1.0f) {
            yield return new WaitForEndOfFrame();
            Color col = SentenceImage.color;
            SentenceImage.color = new Color(col.r, col.g, col.b, col.a + 0.05f);
        }
    }

    private void OnExitButtonPressed() {
        canvas.enabled = false;
        SoundManager.Instance.PlaySound(SoundID.MenuClose);
        TutorialCanvas.enabled = true;
    }
}
