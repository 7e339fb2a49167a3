// One short test for each thing the game does, played from the start menu through the example's
// scenes and room.
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameplayTests
{
    /// <summary>
    /// With no save file at all, tapping NewGameButton is expected to load GameOnGoing at once,
    /// with no confirmation step in between.
    /// </summary>
    [Fact]
    public void NewGameStartsAtOnceOnAFirstPlay()
    {
        using var play = new Play();
        play.Do("tap NewGameButton");
        Assert.Equal("GameOnGoing", Engine.SceneName);
    }

    [Fact]
    public void NewGameOverASaveAsksAndOkWipesIt()
    {
        // first_play=1 together with saved data makes NewGameButton ask before wiping. After
        // CancelButton, Try must report that OkButton is gone, which shows the dialog closed
        // without wiping.
        using var play = new Play("first_play=1", "flags=5", "local_flags=3", "item_1=1", "item_6=9");
        play.Do("tap NewGameButton", "tap CancelButton");
        Assert.Contains("nothing to tap", play.Try("tap OkButton"));
        play.Do("tap NewGameButton", "tap OkButton");
        Assert.Equal("GameOnGoing", Engine.SceneName);
        var keys = new[] { Const.FLAGS, Const.LOCALFLAGS, Const.ITEMBUTTON1, Const.ITEMBUTTON2, Const.ITEMBUTTON3, Const.ITEMBUTTON4, Const.ITEMBUTTON5, Const.ITEMBUTTON6 };
        // A default of -1 makes any key that the wipe deletes fail the check. Every key must be
        // written back: 1 for both flag keys and 0 for all six item slots.
        Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 0 }, keys.Select(key => PlayerPrefs.GetInt(key, -1)));
    }

    [Fact]
    public void ContinueKeepsTheSave()
    {
        // Flags always ORs NONE into the saved number, so after Continue the read-back flags are
        // expected to hold NONE as well as the saved door flag.
        using var play = new Play("first_play=1", Flags(GameFlag.BedroomDoorUnlocked));
        play.Do("tap ContinueButton");
        Assert.Equal(GameFlag.NONE | GameFlag.BedroomDoorUnlocked, Game.Flags);
    }

    [Fact]
    public void CreditsOpenAndCloseAndPrivacyOpensItsPage()
    {
        using var play = new Play();
        // After CreditExitButton the exit button itself must be gone, which shows the credits
        // panel closed.
        play.Do("tap CreditButton", "tap CreditExitButton");
        Assert.Contains("nothing to tap", play.Try("tap CreditExitButton"));
        play.Do("tap PrivacyButton");
        // The privacy link is checked through the text that the stub's OpenURL prints.
        Assert.Contains("open url: http://studio.example/index.php/privacypolicy/", play.Said());
    }

    [Fact]
    public void GameOpensOnTheFirstFovWithTheSavedViewAndVolumes()
    {
        // The volumes 0.25 and 0.5 are saved under the keys music_volume and se_volume. They must
        // reach the two MasterAudio volumes unchanged, and the saved SinkWaterFlowing flag must
        // pick the north view that shows running water.
        using var play = new Play("first_play=1", Local(LocalFlag.SinkWaterFlowing), "music_volume=0.25", "se_volume=0.5");
        play.Do("tap ContinueButton");
        Assert.Equal(("North", "north_water_running"), (Fov, ViewName));
        Assert.Equal((0.25f, 0.5f), (MasterAudio.PlaylistMasterVolume, MasterAudio.MasterVolumeLevel));
        Assert.Contains("analytics: app_open", play.Said());
    }

    /// <summary>
    /// The expected route is North, Right to East, Left twice back past North to West, Right to
    /// North, then ActionPoint1 to Desk. Desk has no neighbour on its right, so RightButton must be
    /// hidden there, and BackButton must return to North.
    /// </summary>
    [Fact]
    public void TurningMovesBetweenFovsAndHidesWhereThereIsNoNeighbour()
    {
        using var play = new Play();
        play.Do("tap NewGameButton", "tap RightButton");
        Assert.Equal("East", Fov);
        play.Do("tap LeftButton", "tap LeftButton");
        Assert.Equal("West", Fov);
        play.Do("tap RightButton", "tap ActionPoint1");
        Assert.Equal("Desk", Fov);
        Assert.Contains("nothing to tap", play.Try("tap RightButton"));
        play.Do("tap BackButton");
        Assert.Equal("North", Fov);
    }

    /// <summary>
    /// From East, ActionPoint1 is expected to enter the Closet POV at its Closet FOV. Tapping
    /// ActionPoint1 again must return to the Room POV at East and play OpenDoorKnob.
    /// </summary>
    [Fact]
    public void ChangePovGoesToTheDestinationFovOrTheFirstOne()
    {
        using var play = new Play();
        play.Do("tap NewGameButton", "tap RightButton", "tap ActionPoint1");
        Assert.Equal(("Closet", "Closet"), (Game.CurrentPOV.POVName, Fov));
        play.Do("tap ActionPoint1");
        Assert.Equal(("Room", "East"), (Game.CurrentPOV.POVName, Fov));
        Assert.Contains("sound: OpenDoorKnob", play.Said());
    }

    [Fact]
    public void ToggleFlagSwitchesTheLocalFlagAndItsView()
    {
        using var play = new Play();
        // Right after the tap, the saved local_flags must already hold the flag. A second tap on
        // the same point clears it again.
        play.Do("tap NewGameButton", "tap ActionPoint2");
        Assert.Equal("north_water_running", ViewName);
        Assert.Equal(LocalFlag.NONE | LocalFlag.SinkWaterFlowing, (LocalFlag)PlayerPrefs.GetInt(Const.LOCALFLAGS));
        play.Do("tap ActionPoint2");
        Assert.Equal("north", ViewName);
    }

    [Fact]
    public void InvokeEventSavesTheFlagAndShowsTheTempFovFor1_5Seconds()
    {
        // AllOwlReturned is saved so that ActionPoint1 on West is the one that raises
        // BedroomDoorUnlocked and saves it.
        using var play = new Play("first_play=1", Flags(GameFlag.AllOwlReturned));
        // At 1.4 s the temporary door_opening view is still up and the turn buttons are hidden. At
        // 1.5 s, after 1.4 + 0.1, West's normal view follows.
        play.Do("tap ContinueButton", "tap LeftButton", "tap ActionPoint1", "wait 1.4");
        Assert.True(((GameFlag)PlayerPrefs.GetInt(Const.FLAGS)).HasFlag(GameFlag.BedroomDoorUnlocked));
        Assert.Equal("door_opening", ViewName);
        Assert.Contains("nothing to tap", play.Try("tap RightButton"));
        play.Do("wait 0.1");
        Assert.Equal(("West", "west_door_open"), (Fov, ViewName));
    }

    [Fact]
    public void DoNothingOnlyPlaysItsSound()
    {
        using var play = new Play();
        play.Do("tap NewGameButton", "tap LeftButton");
        // Said clears the output printed so far, so the next Said returns only what the single tap
        // printed.
        play.Said();
        play.Do("tap ActionPoint1");
        Assert.Equal("sound: DoorLocked", play.Said().Trim());
        Assert.Equal(("west_door_locked", GameFlag.NONE), (ViewName, Game.Flags));
    }

    [Fact]
    public void GotItemFillsASlotAndCheckItemTakesOnlyTheSelectedItem()
    {
        using var play = new Play();
        // The two taps on ActionPoint1 from North are expected to end with the card key saved in
        // slot 1.
        play.Do("tap NewGameButton", "tap ActionPoint1", "tap ActionPoint1");
        Assert.Equal((int)ItemID.CARDKEY, PlayerPrefs.GetInt(Const.ITEMBUTTON1));
        // The taps go Back to North, then Left, Left to the wall holding the owl panel, whose
        // CardHolderButton opens the card holder.
        play.Do("tap BackButton", "tap LeftButton", "tap LeftButton", "tap ActionPoint2", "tap CardHolderButton");
        play.Said();
        // With no item selected, the check fails. It plays Fail, leaves the view on card_holder,
        // and keeps the card.
        play.Do("tap ActionPoint1");
        Assert.Equal(("sound: Fail", "card_holder"), (play.Said().Trim(), ViewName));
        // Once slot 1 is selected, the check takes the card. The slot's key is saved as 0,
        // CardKeyInHolder is set, and the selection goes back to NONE.
        play.Do("tap ItemSlot1", "tap ActionPoint1");
        Assert.Equal(0, PlayerPrefs.GetInt(Const.ITEMBUTTON1));
        Assert.True(Game.HasFlag(LocalFlag.CardKeyInHolder));
        Assert.Equal(ItemID.NONE, InventoryManager.Instance.GetSelectedItemID());
    }

    [Fact]
    public void CheckItemWithoutConsumeKeepsTheItem()
    {
        using var play = new Play("first_play=1", "item_3=9");
        // Using the slot 3 item on the south wall is expected to show the TV code view while slot
        // 3 still holds the same item afterwards.
        play.Do("tap ContinueButton", "tap LeftButton", "tap LeftButton", "tap ItemSlot3", "tap ActionPoint1");
        Assert.Equal("south_tv_code_2413", ViewName);
        Assert.Equal((int)ItemID.RemoteContorller, PlayerPrefs.GetInt(Const.ITEMBUTTON3));
    }

    [Fact]
    public void KeypadClearsAWrongCodeWaitsForAShortOneAndOpensOnTheRightOne()
    {
        using var play = new Play();
        // On East, ActionPoint2 opens the keypad. The digits 1, 1, 1, 3 and then 1 leave the
        // keypad open and raise no flag.
        play.Do("tap NewGameButton", "tap RightButton", "tap ActionPoint2", "tap Button1", "tap Button1", "tap Button1", "tap Button3", "tap Button1");
        Assert.Equal(("keypad", GameFlag.NONE), (ViewName, Game.Flags));
        play.Said();
        // One more tap, Button4, is expected to raise FourDigitInputCleared, play Success and go
        // back to East.
        play.Do("tap Button4");
        Assert.Equal(("East", GameFlag.NONE | GameFlag.FourDigitInputCleared), (Fov, Game.Flags));
        Assert.Contains("sound: Success", play.Said());
        // Once the puzzle is cleared, the same kind of taps are expected to leave the player on
        // East.
        play.Do("tap ActionPoint2", "tap Button2");
        Assert.Equal("East", Fov);
    }

    [Fact]
    public void EnterKeypadChecksOnlyOnEnter()
    {
        using var play = new Play();
        // Inside the Closet, ActionPoint2 opens the lockbox. The digits 2, 4, 1, 3 alone must
        // leave the lockbox shown and raise no flag.
        play.Do("tap NewGameButton", "tap RightButton", "tap ActionPoint1", "tap ActionPoint2", "tap Button2", "tap Button4", "tap Button1", "tap Button3");
        Assert.Equal("lockbox", ViewName);
        play.Do("tap EnterButton");
        Assert.Equal(("closet_owls", GameFlag.NONE | GameFlag.BookInputCleared), (ViewName, Game.Flags));
    }

    [Fact]
    public void GameEndedShowsTheEndingAndTheReviewAfter5Seconds()
    {
        using var play = new Play("first_play=1", Flags(GameFlag.BedroomDoorUnlocked));
        // The door opens into the ending. At 4.9 s the ending and congratulation canvases are
        // shown but the review is not, and it appears once the wait reaches 5.0 s.
        play.Do("tap ContinueButton", "tap LeftButton", "tap ActionPoint1", "wait 4.9");
        Assert.Contains("analytics: unlock_achievement achievement_id=Game_Cleared", play.Said());
        Assert.Equal((true, true, false), (Shown("EndingCanvas"), Shown("CongraturationCanvas"), Shown("ReviewCanvas")));
        play.Do("wait 0.1", "tap ReviewCloseButton");
        Assert.False(Shown("ReviewCanvas"));
    }

    [Fact]
    public void SettingsOpenCloseAndSaveTheVolumes()
    {
        using var play = new Play();
        // The panel's button is named by path because each view also has a BackButton. The two
        // slider values must already be saved when the panel closes.
        play.Do("tap NewGameButton", "tap SettingButton", "slide MusicSlider 0.3", "slide SEVolumeSlider 0.6", "tap SettingsPanel/BackButton");
        Assert.False(Shown("SettingCanvas"));
        Assert.Equal((0.3f, 0.6f), (PlayerPrefs.GetFloat(Const.VOLUME), PlayerPrefs.GetFloat(Const.SE_VOLUME)));
    }

    [Fact]
    public void CameraShotAddsAPhotoAndTheCameraHidesOnALiveView()
    {
        using var play = new Play();
        play.Do("tap NewGameButton");
        // Before any shot there is no album to open.
        Assert.Contains("nothing to tap", play.Try("tap AlbumButton"));
        play.Do("tap CameraButton", "tap AlbumButton");
        Assert.True(Shown("AlbumCanvas"));
        // Single requires exactly one photo, and it must be named after the view that was shot,
        // north.
        Assert.Equal("north", GameObject.Find("OverlayCanvas").GetComponent<OverlayViewManager>().PhotoViewList.Single().name);
        // The keypad opened from East is one of the views where the camera button is hidden.
        play.Do("tap RightButton", "tap ActionPoint2");
        Assert.Contains("nothing to tap", play.Try("tap CameraButton"));
    }

    [Fact]
    public void OverlayLinksTheStoreTheAuthorAndTheAdAndGoesHome()
    {
        using var play = new Play();
        play.Do("tap NewGameButton", "tap SettingButton", "tap StoreButton", "tap AuthorButton", "tap OtherAppButton");
        var said = play.Said();
        Assert.Contains("open url: http://play.google.com/store/apps/details?id=com.example.escaperoom", said);
        // Only the start of the developer link is checked, not its id.
        Assert.Contains("open url: https://play.google.com/store/apps/dev?id=", said);
        Assert.Contains("ad: rewarded video", said);
        play.Do("tap HomeButton");
        Assert.Equal("StartMenu", Engine.SceneName);
    }

    [Fact]
    public void WelcomeShowsOnAFirstPlayOnlyThenTheTutorial()
    {
        // The first Play is disposed before the second starts, which gives back the console and
        // deletes its save. The second run then starts from a save that has first_play=1.
        using (var play = new Play())
        {
            play.Do("tap NewGameButton", "wait 2.5");
            // After 2.5 s the welcome text image must be fully faded in, with alpha at 1 or above.
            Assert.True(GameObject.Find("SentenceImage").GetComponent<Image>().color.a >= 1f);
            play.Do("tap WelcomeExitButton", "tap TutorialExitButton");
            Assert.Equal((false, false), (Shown("WelcomeCanvas"), Shown("TutorialCanvas")));
        }
        using var again = new Play("first_play=1");
        again.Do("tap ContinueButton");
        Assert.False(Shown("WelcomeCanvas"));
    }

    [Fact]
    public void OwlCanvasShowsOwlsAndCardByTheFlagsAndItsButtonsMoveOn()
    {
        using var play = new Play("first_play=1", Local(LocalFlag.Owl3Returned | LocalFlag.CardKeyInHolder));
        play.Do("tap ContinueButton", "tap LeftButton", "tap LeftButton", "tap ActionPoint2");
        var images = new[] { "Owl2Image", "Owl3Image", "Owl4Image", "CardHolderImage" };
        // Find returns null for an inactive object, so the check shows that only the third owl and
        // the card holder are visible, matching the two saved local flags.
        Assert.Equal(new[] { false, true, false, true }, images.Select(image => GameObject.Find("MultiFlagCanvas/" + image) != null));
        play.Do("tap MemoButton");
        Assert.Equal(("Memo", "memo_code_314"), (Fov, ViewName));
        play.Do("tap BackButton", "tap CardHolderButton");
        Assert.Equal("CardHolder", Fov);
        play.Do("tap BackButton", "tap OwlInputButton");
        Assert.Equal("OwlInput", Fov);
    }

    [Fact]
    public void OwlFlagViewRaisesAllOwlReturnedOnceAllThreeAreBack()
    {
        using var play = new Play("first_play=1", Local(LocalFlag.Owl2Returned | LocalFlag.Owl3Returned));
        play.Do("tap ContinueButton", "tap LeftButton", "tap LeftButton", "tap ActionPoint2", "tap OwlInputButton");
        Assert.False(Game.HasFlag(GameFlag.AllOwlReturned));
        // The flag is added directly while OwlInput is shown. Within one short wait, the view must
        // raise AllOwlReturned as the main flag.
        Game.AddFlag(LocalFlag.Owl4Returned);
        play.Do("wait 0.05");
        Assert.Equal(GameFlag.AllOwlReturned, Game.CurrentMainFlag);
    }

    [Fact]
    public void SaveComesBackInANewGameAndLoadSaveDataRestoresIt()
    {
        using var play = new Play();
        // The run turns on the water, takes the card key and sets the music to 0.2, then goes home
        // and continues, so every value has to come back from the save.
        play.Do("tap NewGameButton", "tap ActionPoint2", "tap ActionPoint1", "tap ActionPoint1", "tap SettingButton", "slide MusicSlider 0.2",
            "tap SettingsPanel/BackButton", "tap SettingButton", "tap HomeButton", "tap ContinueButton");
        var slot = InventoryManager.Instance.ItemButtons[0].GetComponent<RawImage>();
        Assert.Equal(LocalFlag.NONE | LocalFlag.SinkWaterFlowing | LocalFlag.GotCardKey, Game.localFlags);
        Assert.Equal(("card_key", 0.2f), (slot.texture.name, MasterAudio.PlaylistMasterVolume));
        // These three values are cleared by hand so that only LoadSaveData can restore them.
        Game.localFlags = LocalFlag.NONE;
        slot.texture = null;
        MasterAudio.PlaylistMasterVolume = 1f;
        Game.LoadSaveData();
        Assert.Equal(LocalFlag.NONE | LocalFlag.SinkWaterFlowing | LocalFlag.GotCardKey, Game.localFlags);
        Assert.Equal(("card_key", 0.2f), (slot.texture.name, MasterAudio.PlaylistMasterVolume));
    }
}
