/*
 * Drives the title screen by wiring its buttons in Start and routing new game, continue, credit
 * and privacy actions. A new game asks for confirmation only when saved progress exists, and
 * confirming resets the saved keys before loading the game scene. Continue loads the same scene
 * and leaves the saves as they are. The first-play key decides which case applies, with 0 meaning
 * a first play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DarkTonic.MasterAudio;

public class StartUpMenuManager : MonoBehaviour
{
    private const string PRIVACYURL = "http://studio.example/index.php/privacypolicy/";

    public Canvas StartUpMenuCanvas;
    public Canvas LoadingCanvas;

    public Button NewGameButton;
    public Button ContinueButton;
    public Button CreditButton;
    public Button PrivacyButton;

    public GameObject ConfirmationView;
    public Canvas ConfirmationCanvas;
    public Button OkButton;
    public Button CancelButton;

    public Canvas CreditCanvas;
    public Button CreditExitButton;
    
    void Start()
    {
        StartUpMenuCanvas = this.gameObject.GetComponent<Canvas>();

        LoadingCanvas = GameObject.Find("LoadingCanvas").GetComponent<Canvas>();

        NewGameButton.onClick.AddListener(NewGamePressed);
        ContinueButton.onClick.AddListener(ContinuePressed);
        CreditButton.onClick.AddListener(CreditPressed);
        PrivacyButton.onClick.AddListener(PrivacyPolicyPressed);

        ConfirmationCanvas = ConfirmationView.GetComponent<Canvas>();

        OkButton.onClick.AddListener(OKButtonPressed);
        CancelButton.onClick.AddListener(CancelButtonPressed);
        
        CreditExitButton.onClick.AddListener(CreditExitPressed);
}

#region Button Controller

    public void NewGamePressed()
    {
        // IsFirstPlay is true when the key is 0 or absent, so a player with nothing to lose skips
        // the dialog and goes straight to OKButtonPressed.
        if(!IsFirstPlay()){
            MasterAudio.PlaySound("Touch-Reaction_010"); // SE
            ConfirmationCanvas.enabled = true;
        }else{
            OKButtonPressed();      
        }
    }

    public void ContinuePressed()
    {
        MasterAudio.PlaySound("Touch-Reaction_008"); // SE
        IsFirstPlay();
        LoadingCanvas.enabled = true;
        // Continue keeps every saved key as is.
        SceneManager.LoadSceneAsync("GameOnGoing");

    }

    public void PrivacyPolicyPressed()
    {
        Application.OpenURL(PRIVACYURL);
    }

    public void CreditPressed()
    {
        MasterAudio.PlaySound("Menu-Open_002"); // SE
        CreditCanvas.enabled = true;
    }

    public void CreditExitPressed()
    {
        MasterAudio.PlaySound("Menu-Close_002"); // SE
        CreditCanvas.enabled = false;
    }

    public void OKButtonPressed()
    {
        ConfirmationCanvas.enabled = false;
        LoadingCanvas.enabled = true;
        ResetGame();
        MasterAudio.PlaySound("Touch-Reaction_008"); // SE
    }
    
    public void CancelButtonPressed()
    {
        ConfirmationCanvas.enabled = false;
        MasterAudio.PlaySound("Touch-Reaction_006"); // SE
    }

#endregion

    public bool IsFirstPlay()
    {
        // The default of 0 treats a device that never stored the key as a first play.
        int is_first_play = PlayerPrefs.GetInt(Const.FIRSTPLAY, 0);
        if(is_first_play == 0){
            return true;
        }else{
            return false;
        }

    }

    public void ResetGame(){

        // Writing 0 marks the next game as a first play again, which makes OverlayViewManager
        // enable the welcome canvas.
        PlayerPrefs.SetInt(Const.FIRSTPLAY, 0);

        // 1 is the NONE member of both GameFlag and LocalFlag, so both masks restart with no
        // progress bits.
        PlayerPrefs.SetInt(Const.FLAGS,1);
        PlayerPrefs.SetInt(Const.LOCALFLAGS, 1);

        // All six slot keys are cleared to 0, the value of ItemID.NONE.
        PlayerPrefs.SetInt(Const.ITEMBUTTON1, 0);
        PlayerPrefs.SetInt(Const.ITEMBUTTON2, 0);
        PlayerPrefs.SetInt(Const.ITEMBUTTON3, 0);
        PlayerPrefs.SetInt(Const.ITEMBUTTON4, 0);
        PlayerPrefs.SetInt(Const.ITEMBUTTON5, 0);
        PlayerPrefs.SetInt(Const.ITEMBUTTON6, 0);
        // Save writes the keys to storage before the scene load starts.
        PlayerPrefs.Save();

        SceneManager.LoadSceneAsync("GameOnGoing");

    }
   
}
