using DarkTonic.MasterAudio;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

public class OverlayViewManager : MonoBehaviour
{
    // public button
    public Button SettingButton;
    public Canvas SettingViewCanvas;
    Button CloseButton;
    public Button CameraButton;
    public Canvas ShutterCanvas;
    public Button AlbumButton;
    public Canvas AlbumCanvas;
    public Canvas WelcomeCanvas;
    public Canvas ReviewCanvas;
    //スライダー
    public Slider VolumeSlider;
    public Slider SEVolumeSlider;

    private const string ANDROID_STORE_URL = "http://play.google.com/store/apps/details?id={0}";
    private const string IOS_STORE_URL = "itms-apps://itunes.apple.com/app/id{0}";
    private const string IOS_APP_ID = "YOUR_IOS_APP_ID";
    private const string ANDROID_AUTHOR_URL = "https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID";
    private const string IOS_AUTHOR_URL = "itms-apps://itunes.apple.com/us/developer/example-developer/idYOUR_DEVELOPER_ID";

    private GameManager gameMan;
    public List<View> PhotoViewList = new List<View>();
    // Use this for initialization
    void Start()
    {
        SettingButton = transform.Find("SettingButton").GetComponent<Button>();
        SettingButton.onClick.AddListener(() => { OpenSetting(); });
        SettingViewCanvas = transform.Find("SettingCanvas").GetComponent<Canvas>();
        CloseButton = transform.Find("SettingCanvas/SettingsPanel/BackButton")
            .GetComponent<Button>();
        CloseButton.onClick.AddListener(() => { CloseSetting(); });
        CameraButton.onClick.AddListener(CameraShootButtonPressed);
        AlbumButton.onClick.AddListener(AlbumButtonPressed);
        ReviewCanvas = transform.Find("ReviewCanvas").GetComponent<Canvas>();

        if(PlayerPrefs.GetInt(Const.FIRSTPLAY)==0)
        {
            WelcomeCanvas.enabled=true;
        }

        gameMan = GameManager.Instance;
    }

    private void Update() {

        if (gameMan.CurrentView.viewType == ViewType.StaticImage) {

            CameraButton.gameObject.SetActive(true);

        }else {
            CameraButton.gameObject.SetActive(false);
        }

        if(PhotoViewList.Count == 0) {
            AlbumButton.gameObject.SetActive(false);
        }else {
            AlbumButton.gameObject.SetActive(true);
        }

    }

    private void OpenSetting()
    {
        MasterAudio.PlaySound("Menu-Open_002"); // SE
        SettingViewCanvas.enabled = true;
        VolumeSlider.value=MasterAudio.PlaylistMasterVolume;
        SEVolumeSlider.value=MasterAudio.MasterVolumeLevel;
    }

    private void CloseSetting()
    {
        MasterAudio.PlaySound("Menu-Close_002"); // SE 
        SettingViewCanvas.enabled = false;
        GameManager.Instance.SaveVolumes();
    }

    public void ChangeMusicVolume(float val)
    {
        MasterAudio.PlaylistMasterVolume=val;
    }

    public void ChangeSEVolume(float val)
    {
        MasterAudio.MasterVolumeLevel = val;
        MasterAudio.PlaySound("Touch-Reaction_007");
    }

    public void BackToHome(){
        SettingViewCanvas.enabled = false;
        GameManager.Instance.SaveVolumes();
        SceneManager.LoadScene("StartMenu"); // スタート画面へ移る
        MasterAudio.PlaySound("Touch-Reaction_008");  // SE
    }

    private void CameraShootButtonPressed() {
        SavePhoto();
        SoundManager.Instance.PlaySound(SoundID.CameraShutter);
        StartCoroutine("ShowShutterCanvas");
    }

    private System.Collections.IEnumerator ShowShutterCanvas() {

        ShutterCanvas.enabled = true;
        yield return new WaitForSeconds(0.1f);
        ShutterCanvas.enabled = false;
    }

    private void SavePhoto() {
        View currentView = GameManager.Instance.CurrentView;

        PhotoViewList.Add(currentView);
    }

    private void AlbumButtonPressed() {
        MasterAudio.PlaySound("Menu-Open_002"); // SE
        AlbumCanvas.enabled = true;
    }

    public void OpenStore()
    {
        string url = String.Empty;
    #if UNITY_IOS
		url = IOS_STORE_URL;
		url = String.Format(url, IOS_APP_ID);
    #elif UNITY_ANDROID
        url = ANDROID_STORE_URL;
        url = String.Format(url, Application.identifier);
    #endif
		if (!String.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
        else
        {
            Debug.Log("Something went wrong");
        }
    }

    public void CloseReviewView(){
        MasterAudio.PlaySound("Menu-Close_002"); // SE
        ReviewCanvas.enabled=false;
    }


    public void OpenAuthorPage()
    {
        
        string url = String.Empty;
#if UNITY_IOS
		url = IOS_AUTHOR_URL;
#elif UNITY_ANDROID
        url = ANDROID_AUTHOR_URL;
#endif
        if (!String.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
        else
        {
            Debug.Log("something went wrong");
        }
    }

    public void OtherAppButtonPressed() {
        AdManager.Instance.ShowRewardMovie();
    }

}
