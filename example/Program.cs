// The example host: plays Unity's part for the game's scripts on the stand-in in stubs/. It
// registers the scenes and assets, loads StartMenu, then plays the commands read from standard
// input, one a line, and prints what the player would see after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string Usage = "usage: tap NAME | slide NAME VALUE | wait SECONDS";

    public static void Main()
    {
        Boot();
        Show();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (Run(line)) Show();
        }
    }

    // Starts the player afresh at the start menu, on the PlayerPrefs file at prefsPath or the setting.
    public static void Boot(string prefsPath = null)
    {
        Engine.Reset(prefsPath);
        Application.identifier = "com.example.escaperoom";
        Room.Build();
        Scenes.Register();
        SceneManager.LoadScene("StartMenu");
        Settle();
    }

    // Plays one command: a tap or a slide and the frame it happens in, or a wait's frames; then
    // frames run on until a scene that was asked for is loaded and started. False for a line it
    // does not understand.
    public static bool Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var command = words.Length == 0 ? "" : words[0];
        var frames = 1;
        if (command == "tap" && words.Length == 2)
        {
            var button = Control<Button>(words[1]);
            if (button) button.onClick.Invoke();
            else Console.WriteLine("nothing to tap: " + words[1]);
        }
        else if (command == "slide" && words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
        {
            var slider = Control<Slider>(words[1]);
            if (slider) slider.value = value;
            else Console.WriteLine("nothing to slide: " + words[1]);
        }
        else if (command == "wait" && words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            frames = (int)Math.Round(seconds / Engine.FrameTime);
        }
        else
        {
            Console.WriteLine(Usage);
            return false;
        }
        for (int i = 0; i < frames; i++) Engine.Frame();
        Settle();
        return true;
    }

    static void Settle()
    {
        while (Engine.Loading) Engine.Frame();
    }

    public static void Show()
    {
        Console.WriteLine("scene: " + Engine.SceneName);
        Console.WriteLine("canvases: " + string.Join(", ", Engine.SceneObjects.Where(go => go.GetComponent<Canvas>() && CanSee(go)).Select(Engine.PathOf)));
        var game = GameManager.Instance;
        if (game)
        {
            Console.WriteLine($"view: {game.CurrentPOV.POVName} / {game.CurrentFOV.FOVName} / {game.CurrentView.name}");
            Console.WriteLine($"sprites: main {Shown(game.MainViewImage)}, diff {Shown(game.DiffImage)}, button {Shown(game.ButtonImage)}");
            Console.WriteLine($"flags: {game.Flags}; local flags: {game.localFlags}");
            var inventory = InventoryManager.Instance;
            var slots = inventory.ItemButtons.Select(slot => slot.GetComponent<RawImage>().texture?.name ?? "-");
            Console.WriteLine($"items: {string.Join(", ", slots)}; selected: {inventory.GetSelectedItemID()}");
        }
        Console.WriteLine("tap: " + string.Join(", ", Controls<Button>().Select(Label)));
        var sliders = Controls<Slider>().Select(slider => Label(slider) + " " + slider.value.ToString(CultureInfo.InvariantCulture));
        if (sliders.Any()) Console.WriteLine("slide: " + string.Join(", ", sliders));
    }

    static string Shown(Image image) => image.gameObject.activeInHierarchy && image.sprite ? image.sprite.name : "-";

    // What a player could touch: active, under enabled canvases, and not of zero size.
    static bool CanSee(GameObject go)
    {
        var size = go.GetComponent<RectTransform>().sizeDelta;
        if (!go.activeInHierarchy || size.x == 0f || size.y == 0f) return false;
        for (var transform = go.transform; transform; transform = transform.parent)
        {
            var canvas = transform.GetComponent<Canvas>();
            if (canvas && !canvas.enabled) return false;
        }
        return true;
    }

    static IEnumerable<T> Controls<T>() where T : Component =>
        Engine.SceneObjects.Select(go => go.GetComponent<T>()).Where(control => control && CanSee(control.gameObject));

    static T Control<T>(string nameOrPath) where T : Component =>
        Engine.Named(nameOrPath).Select(go => go.GetComponent<T>()).FirstOrDefault(control => control && CanSee(control.gameObject));

    // A control's name, with its parent's where another control in sight has the same name.
    static string Label(Component control)
    {
        var name = control.gameObject.name;
        return Engine.Named(name).Count(CanSee) > 1 ? control.transform.parent.gameObject.name + "/" + name : name;
    }
}
