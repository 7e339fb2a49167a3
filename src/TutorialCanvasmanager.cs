/*
 * Closes the tutorial canvas, which the welcome screen opens, and plays the menu-close sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialCanvasmanager : MonoBehaviour {

    public Canvas canvas;
    public Button ExitButton;

	void Start () {
        canvas = GetComponent<Canvas>();
        ExitButton.onClick.AddListener(OnExitPressed);
    }

    private void OnExitPressed() {
        SoundManager.Instance.PlaySound(SoundID.MenuClose);
        canvas.enabled = false;
    }

}
