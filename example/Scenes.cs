// The example's two scenes, built in code in place of the editor's scene files: only the objects,
// names and inspector links that the scripts look up or that their public handlers need.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Engine.Frame runs the builder registered under the scene name that LoadScene asked for. Boot
    /// loads "StartMenu", so the keys must match exactly.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("StartMenu", StartMenu);
        Engine.AddScene("GameOnGoing", GameOnGoing);
    }

    public static T Add<T>(string name, Component parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        // A null parent makes a root object; otherwise the object hangs under the parent's
        // transform.
        go.transform.parent = parent ? parent.transform : null;
        return go.AddComponent<T>();
    }

    public static Canvas Canvas(string name, bool enabled, Component parent = null)
    {
        var canvas = Add<Canvas>(name, parent);
        // A disabled canvas hides everything below it from the host's CanSee, so its buttons are
        // neither listed nor tappable until it is enabled.
        canvas.enabled = enabled;
        return canvas;
    }

    // A button with its OnClick set in the inspector.
    public static Button Button(string name, Component parent, UnityAction onClick = null)
    {
        var button = Add<Button>(name, parent);
        // With onClick null, no listener is added here.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    public static Image Image(string name, Component parent, string sprite = null)
    {
        var image = Add<Image>(name, parent);
        // A null sprite name leaves the image empty; any other name gets a fresh placeholder from
        // Room.Art.
        image.sprite = sprite == null ? null : Room.Art(sprite);
        return image;
    }

    static Slider Slider(string name, Component parent, UnityAction<float> onValueChanged)
    {
        var slider = Add<Slider>(name, parent);
        slider.onValueChanged.AddListener(onValueChanged);
        return slider;
    }

    static void StartMenu()
    {
        var menu = Add<StartUpMenuManager>("StartUpMenuCanvas");
        // The menu script and its Canvas share one object, which is the root of the four menu
        // buttons.
        var canvas = menu.gameObject.AddComponent<Canvas>();
        menu.NewGameButton = Button("NewGameButton", canvas);
        menu.ContinueButton = Button("ContinueButton", canvas);
        menu.CreditButton = Button("CreditButton", canvas);
        menu.PrivacyButton = Button("PrivacyButton", canvas);
        // All dialog canvases start disabled, so none of their buttons show in the tap list at
        // first.
        Canvas("LoadingCanvas", false);
        var confirmation = Canvas("ConfirmationView", false);
        menu.ConfirmationView = confirmation.gameObject;
        menu.OkButton = Button("OkButton", confirmation);
        menu.CancelButton = Button("CancelButton", confirmation);
        menu.CreditCanvas = Canvas("CreditCanvas", false);
        menu.CreditExitButton = Button("CreditExitButton", menu.CreditCanvas);
    }

    static void GameOnGoing()
    {
        var game = Add<GameManager>("GameManager");
        var gameCanvas = Canvas("GameCanvas", true);
        var mainImage = Image("GameMainImage", gameCanvas);
        // Six numbered ActionPoint images, each with a Button, sit under the main image. The
        // busiest Room view, closet_owls, uses five points.
        for (int i = 1; i <= 6; i++) Image("ActionPoint" + i, mainImage).gameObject.AddComponent<Button>();
        Image("GameDiffImage", gameCanvas);
        Image("GameButtonImage", gameCanvas);
        game.RightButton = Button("RightButton", gameCanvas);
        game.LeftButton = Button("LeftButton", gameCanvas);
        game.BackButton = Button("BackButton", gameCanvas);

        var owls = Add<OwlCanvasManager>("MultiFlagCanvas");
        var owlCanvas = owls.gameObject.AddComponent<Canvas>();
        owls.BaseImage = Image("BaseImage", owlCanvas, "owl_shelf_base");
        owls.Owl1Image = Image("Owl1Image", owlCanvas, "owl1_on_shelf");
        owls.Owl2Image = Image("Owl2Image", owlCanvas, "owl2_on_shelf");
        owls.Owl3Image = Image("Owl3Image", owlCanvas, "owl3_on_shelf");
        owls.Owl4Image = Image("Owl4Image", owlCanvas, "owl4_on_shelf");
        owls.CardHolderImage = Image("CardHolderImage", owlCanvas, "card_in_holder");
        owls.OwlInputButton = Button("OwlInputButton", owlCanvas);
        owls.CardHolderButton = Button("CardHolderButton", owlCanvas);
        // Room.Fov finds these FOVs by FOVName, so Room.Build must already have run in this boot,
        // as Boot ensures.
        owls.OwlInputFOV = Room.Fov("OwlInput");
        owls.CardHolderFOV = Room.Fov("CardHolder");
        var memo = Button("MemoButton", owlCanvas).gameObject.AddComponent<OwlMemoButtonMan>();
        memo.fov = Room.Fov("Memo");
        // The memo handler is wired by a listener here, as an inspector OnClick would be.
        memo.GetComponent<Button>().onClick.AddListener(memo.OnButtonPressed);

        Add<SoundManager>("SoundManager");
        var inventory = Add<InventoryManager>("InventoryManager");
        var inventoryCanvas = inventory.gameObject.AddComponent<Canvas>();
        // Six slots match InventoryManager's six saved items. UpdateSlotImages indexes its item
        // array by button, so more than six buttons would run past that array.
        inventory.ItemButtons = new Button[6];
        for (int i = 0; i < 6; i++)
        {
            inventory.ItemButtons[i] = Button("ItemSlot" + (i + 1), inventoryCanvas);
            // Each slot needs a RawImage, because UpdateSlotImages writes the item's texture into
            // it.
            inventory.ItemButtons[i].gameObject.AddComponent<RawImage>();
        }
        Add<AdManager>("AdManager");

        var overlay = Add<OverlayViewManager>("OverlayCanvas");
        var overlayCanvas = overlay.gameObject.AddComponent<Canvas>();
        Button("SettingButton", overlayCanvas);
        var panel = Image("SettingsPanel", Canvas("SettingCanvas", false, overlayCanvas));
        // This is a second BackButton. When both are in sight, the host labels this one
        // SettingsPanel/BackButton, and tapping by that path picks it.
        Button("BackButton", panel);
        Button("HomeButton", panel, overlay.BackToHome);
        Button("StoreButton", panel, overlay.OpenStore);
        Button("AuthorButton", panel, overlay.OpenAuthorPage);
        Button("OtherAppButton", panel, overlay.OtherAppButtonPressed);
        overlay.VolumeSlider = Slider("MusicSlider", panel, overlay.ChangeMusicVolume);
        overlay.SEVolumeSlider = Slider("SEVolumeSlider", panel, overlay.ChangeSEVolume);
        overlay.CameraButton = Button("CameraButton", overlayCanvas);
        overlay.AlbumButton = Button("AlbumButton", overlayCanvas);
        overlay.ShutterCanvas = Canvas("ShutterCanvas", false, overlayCanvas);
        overlay.AlbumCanvas = Canvas("AlbumCanvas", false, overlayCanvas);
        var review = Canvas("ReviewCanvas", false, overlayCanvas);
        // ReviewButton and StoreButton both call OpenStore.
        Button("ReviewButton", review, overlay.OpenStore);
        Button("ReviewCloseButton", review, overlay.CloseReviewView);
        game.ReviewViewCanvas = review;
        // The ending and congratulation canvases are roots rather than children of the overlay,
        // and both start disabled.
        game.EndingCanvas = Canvas("EndingCanvas", false);
        game.CongraturationCanvas = Canvas("CongraturationCanvas", false);

        var welcome = Add<WelcomeCanvasManager>("WelcomeCanvas");
        overlay.WelcomeCanvas = welcome.gameObject.AddComponent<Canvas>();
        overlay.WelcomeCanvas.enabled = false;
        welcome.ExitButton = Button("WelcomeExitButton", welcome);
        welcome.SentenceImage = Image("SentenceImage", welcome, "welcome_sentence");
        // Starts fully transparent (alpha 0).
        welcome.SentenceImage.color = new Color(1f, 1f, 1f, 0f);
        var tutorial = Add<TutorialCanvasmanager>("TutorialCanvas");
        // The tutorial canvas is linked only through the welcome manager, and starts disabled.
        welcome.TutorialCanvas = tutorial.gameObject.AddComponent<Canvas>();
        welcome.TutorialCanvas.enabled = false;
        tutorial.ExitButton = Button("TutorialExitButton", tutorial);
    }
}
