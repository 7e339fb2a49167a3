/*
 * Keeps the owl puzzle screen in step with saved progress and sends its two buttons to preset
 * fields of view. While its canvas is enabled, each frame shows or hides the second, third and
 * fourth owl images and the card holder image from local flags read through GameManager. The first
 * owl image is not touched here.
 */
using UnityEngine;
using UnityEngine.UI;

public class OwlCanvasManager : MonoBehaviour
{

    public Image BaseImage;
    public Image Owl1Image;
    public Image Owl2Image;
    public Image Owl3Image;
    public Image Owl4Image;
    public Image CardHolderImage;

    public Button OwlInputButton;
    public Button CardHolderButton;

    public FOV OwlInputFOV;
    public FOV CardHolderFOV;

    private Canvas canvas;
    private GameManager gameMan;

    void Start()
    {
        gameMan = GameManager.Instance;
        canvas = GetComponent<Canvas>();

        OwlInputButton.onClick.AddListener(OwlInputButtonPressed);
        CardHolderButton.onClick.AddListener(CardHolderButtonPressed);

    }

    void Update()
    {

        if (canvas.enabled) {
            UpdateView();
        }
        
    }

    private void UpdateView() {
        Owl2Image.gameObject.SetActive(gameMan.HasFlag(LocalFlag.Owl2Returned));
        Owl3Image.gameObject.SetActive(gameMan.HasFlag(LocalFlag.Owl3Returned));
        Owl4Image.gameObject.SetActive(gameMan.HasFlag(LocalFlag.Owl4Returned));
        CardHolderImage.gameObject.SetActive(gameMan.HasFlag(LocalFlag.CardKeyInHolder));
    }

    /// <summary>
    /// Both button handlers pass a preset FOV asset to GameManager.ChangeFOV.
    /// </summary>
    public void OwlInputButtonPressed() {
        gameMan.ChangeFOV(OwlInputFOV);
    }

    public void CardHolderButtonPressed() {
        gameMan.ChangeFOV(CardHolderFOV);
    }
}
