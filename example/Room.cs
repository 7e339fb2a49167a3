// The example's assets, in place of the editor's Resources folder: one small room built in code,
// with blank placeholder art, each sprite and texture named after what it shows.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both world-building passes run before the first scene load: Build() makes the POVs, FOVs, views,
/// keypad and owl cameras, items and sounds, and registers them as assets.
/// </summary>
public static class Room
{
    /// <summary>
    /// Width and height given to the sizeDelta of every ActionPoint that either Point overload
    /// makes.
    /// </summary>
    static readonly Vector2 Spot = new Vector2(160f, 160f);

    /// <summary>
    /// Makes a new Sprite on each call, so two calls with the same name give two distinct objects
    /// that only share a name.
    /// </summary>
    public static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// Matches on FOVName, not on the object name. First throws if nothing matches, so Build must
    /// have run earlier in the same boot. If two FOVs share a name, the first one found is
    /// returned.
    /// </summary>
    public static FOV Fov(string name) => Resources.FindObjectsOfTypeAll<FOV>().First(fov => fov.FOVName == name);

    /// <summary>
    /// The FOV's object name and FOVName are the same string. The FOV is appended to the POV's
    /// FOVList in call order, and its Views start empty for Add to fill. back becomes BackFOV and
    /// stays null for the four walls, DoorOpening and Closet.
    /// </summary>
    static FOV AddFov(POV pov, string name, FOV back = null)
    {
        var fov = new FOV { name = name, FOVName = name, pov = pov, BackFOV = back, Views = new List<View>() };
        pov.FOVList.Add(fov);
        return fov;
    }

    /// <summary>
    /// Appends the view to fov.Views, so a FOV's views keep the order of these calls. A RealTime
    /// view gets a null ViewImage and carries a ViewCamera instead. Any other view gets a sprite
    /// named after itself, e.g. "desk_empty". With no points passed, ActionPoints is an empty list,
    /// not null.
    /// </summary>
    static View Add(FOV fov, View view, params ActionPoint[] actionPoints)
    {
        view.fov = fov;
        view.ViewImage = view.viewType == ViewType.RealTime ? null : Art(view.name);
        view.ActionPoints = actionPoints.ToList();
        fov.Views.Add(view);
        return view;
    }

    static ActionPoint Point(ActionPointType type, SoundID sound) =>
        new ActionPoint { actionPointType = type, sound = sound, sizeDelta = Spot };

    /// <summary>
    /// Ties the point to a local flag: flag becomes GameFlag.LocalFlag, and localFlag says which
    /// one.
    /// </summary>
    static ActionPoint Point(ActionPointType type, SoundID sound, LocalFlag flag)
    {
        var actionPoint = Point(type, sound);
        actionPoint.flag = GameFlag.LocalFlag;
        actionPoint.localFlag = flag;
        return actionPoint;
    }

    // A keypad device's camera prefab, laid out as GeneralFlowInputManager looks it up, and its sprites.
    static GameObject Keypad(string device, bool hasEnter, int[] answer, GameFlag flag, FOV next, SoundID sound)
    {
        // Build runs before the first LoadScene, while the Engine has no scene. So this camera and
        // everything under it stay an asset, reached only through a view's ViewCamera.
        var camera = new GameObject(device + "Camera");
        var keypad = camera.AddComponent<GeneralFlowInputManager>();
        keypad.DeviceName = device;
        keypad.DigitNum = 4;
        keypad.HasEnterButton = hasEnter;
        keypad.AnsList = answer.ToList();
        keypad.RelatedGameFlag = flag;
        keypad.NextFOV = next;
        keypad.soundID = sound;
        keypad.buttonSoundID = SoundID.InterFaceBasic;
        // Layout is {device}Camera/Canvas/BaseImage. ButtonImage, the optional EnterButton and
        // Button1 to Button4 are all children of BaseImage.
        var baseImage = Scenes.Image("BaseImage", Scenes.Add<Canvas>("Canvas", camera.transform));
        Scenes.Image("ButtonImage", baseImage);
        if (hasEnter) Scenes.Button("EnterButton", baseImage);
        // Paths and sprite names come from the device name. For example, "Keypad" gives
        // EscapeGames/Keypad/KeypadBase with sprite keypad_base, and
        // EscapeGames/Keypad/Keypad_Button_2 with keypad_button_2_pressed.
        Engine.AddAsset($"EscapeGames/{device}/{device}Base", Art(device.ToLower() + "_base"));
        for (int i = 1; i <= 4; i++)
        {
            Scenes.Button("Button" + i, baseImage);
            Engine.AddAsset($"EscapeGames/{device}/{device}_Button_{i}", Art($"{device.ToLower()}_button_{i}_pressed"));
        }
        return camera;
    }

    /// <summary>
    /// The perch image is fixed. There is one image each for owls 2 to 4, the same three owls whose
    /// local flags the closet's InvokeEvent points set.
    /// </summary>
    static GameObject OwlCamera()
    {
        var camera = new GameObject("OwlCamera");
        var owls = camera.AddComponent<OwlFlagView>();
        var canvas = Scenes.Add<Canvas>("Canvas", camera.transform);
        Scenes.Image("OwlPerch", canvas, "owl_perch");
        owls.owl2Image = Scenes.Image("Owl2Image", canvas, "owl2_on_perch");
        owls.owl3Image = Scenes.Image("Owl3Image", canvas, "owl3_on_perch");
        owls.owl4Image = Scenes.Image("Owl4Image", canvas, "owl4_on_perch");
        return camera;
    }

    public static void Build()
    {
        // The object names (POV1, POV2) differ from POVName. Only POV1 is registered as an asset
        // at the end; the closet is reached through destPOV links.
        var room = new POV { name = "POV1", POVName = "Room", FOVList = new List<FOV>() };
        var closet = new POV { name = "POV2", POVName = "Closet", FOVList = new List<FOV>() };
        FOV north = AddFov(room, "North"), east = AddFov(room, "East"), south = AddFov(room, "South"), west = AddFov(room, "West");
        var ring = new[] { north, east, south, west };
        // Links the walls into a ring: (i + 1) % 4 is the right neighbour and (i + 3) % 4, one
        // step back, is the left. For example, South (i = 2) gets West on its right and East on
        // its left.
        for (int i = 0; i < 4; i++)
        {
            ring[i].RightFOV = ring[(i + 1) % 4];
            ring[i].LeftFOV = ring[(i + 3) % 4];
        }
        // The third argument is the FOV that back returns to: Desk goes back to North, Keypad to
        // East and OwlShelf to South. CardHolder, OwlInput and Memo all go back to OwlShelf.
        FOV desk = AddFov(room, "Desk", north), keypad = AddFov(room, "Keypad", east), owlShelf = AddFov(room, "OwlShelf", south);
        FOV cardHolder = AddFov(room, "CardHolder", owlShelf), owlInput = AddFov(room, "OwlInput", owlShelf), memo = AddFov(room, "Memo", owlShelf);
        FOV doorOpening = AddFov(room, "DoorOpening"), closetRoom = AddFov(closet, "Closet"), lockbox = AddFov(closet, "Lockbox", closetRoom);

        // North: the desk, and a tap that runs until it is turned off again.
        var toDesk = Point(ActionPointType.ChangeFOV, SoundID.OpenDrawer);
        toDesk.destinationFOV = desk;
        toDesk.buttonImage = Art("desk_drawer_pressed");
        var faucet = Point(ActionPointType.ToggleFlag, SoundID.WaterFromFaucet, LocalFlag.SinkWaterFlowing);
        Add(north, new View { name = "north" }, toDesk, faucet);
        // Keyed to the flag that the faucet point sets, and given no action points of its own.
        Add(north, new View { name = "north_water_running", relatedFlag = GameFlag.LocalFlag, localFlag = LocalFlag.SinkWaterFlowing });
        // Taking the card sets GotCardKey as well as giving CARDKEY. desk_empty, keyed to that
        // flag, has useOwnAPs set and no points.
        var takeCard = Point(ActionPointType.GotItem, SoundID.NONE, LocalFlag.GotCardKey);
        takeCard.item = ItemID.CARDKEY;
        Add(desk, new View { name = "desk_card_key" }, takeCard);
        Add(desk, new View { name = "desk_empty", relatedFlag = GameFlag.LocalFlag, localFlag = LocalFlag.GotCardKey, useOwnAPs = true });

        // East: the door to the closet, and a keypad whose panel opens on the remote control.
        var toCloset = Point(ActionPointType.ChangePOV, SoundID.OpenDoorKnob);
        // Reaches the closet by POV alone. toRoom, by contrast, also names East as the FOV to land
        // on.
        toCloset.destPOV = closet;
        var toKeypad = Point(ActionPointType.ChangeFOV, SoundID.InterFaceBasic);
        toKeypad.destinationFOV = keypad;
        var takeRemote = Point(ActionPointType.GotItem, SoundID.NONE, LocalFlag.GotRemote);
        takeRemote.item = ItemID.RemoteContorller;
        // All three east views share the same toCloset and toKeypad objects, so an edit to either
        // point shows in every view. Only the remote view adds takeRemote.
        Add(east, new View { name = "east" }, toCloset, toKeypad);
        Add(east, new View { name = "east_panel_remote", relatedFlag = GameFlag.FourDigitInputCleared, isDiffImage = true }, toCloset, toKeypad, takeRemote);
        Add(east, new View { name = "east_panel_empty", relatedFlag = GameFlag.LocalFlag, localFlag = LocalFlag.GotRemote, isDiffImage = true }, toCloset, toKeypad);
        // Drawn by its keypad camera. It has no Enter button and the answer 2, 0, 3; it sets
        // FourDigitInputCleared and names East as NextFOV.
        Add(keypad, new View { name = "keypad", viewType = ViewType.RealTime,
            ViewCamera = Keypad("Keypad", false, new[] { 2, 0, 3 }, GameFlag.FourDigitInputCleared, east, SoundID.Unlock) });

        // South: the TV that the remote turns on and off, and the owl shelf.
        var tv = Point(ActionPointType.CheckItem, SoundID.MetalSwitch, LocalFlag.TVOn);
        // A CheckItem point that needs the remote. It sets ToggleFlag and not ConsumeItem;
        // placeCard below does the opposite.
        tv.item = ItemID.RemoteContorller;
        tv.ToggleFlag = true;
        var toOwlShelf = Point(ActionPointType.ChangeFOV, SoundID.owlWing);
        toOwlShelf.destinationFOV = owlShelf;
        Add(south, new View { name = "south_tv_off" }, tv, toOwlShelf);
        Add(south, new View { name = "south_tv_code_2413", relatedFlag = GameFlag.LocalFlag, localFlag = LocalFlag.TVOn }, tv, toOwlShelf);
        // Keyed to no flag and given no points. The scene's MultiFlagCanvas buttons lead on to
        // CardHolder, OwlInput and Memo through Room.Fov, so those FOVName strings must match
        // Scenes.GameOnGoing.
        Add(owlShelf, new View { name = "owl_shelf", viewType = ViewType.MultiFlagView, useOwnAPs = true });
        var placeCard = Point(ActionPointType.CheckItem, SoundID.KeyLockOpen, LocalFlag.CardKeyInHolder);
        placeCard.item = ItemID.CARDKEY;
        placeCard.ConsumeItem = true;
        Add(cardHolder, new View { name = "card_holder" }, placeCard);
        Add(cardHolder, new View { name = "card_holder_card_key", relatedFlag = GameFlag.LocalFlag, localFlag = LocalFlag.CardKeyInHolder, isDiffImage = true, useOwnAPs = true });
        Add(owlInput, new View { name = "owl_input", viewType = ViewType.RealTime, ViewCamera = OwlCamera() });
        Add(memo, new View { name = "memo_blank", useOwnAPs = true });
        // Keyed to the same local flag as the card holder's second view, so both change together.
        Add(memo, new View { name = "memo_code_314", relatedFlag = GameFlag.LocalFlag, localFlag = LocalFlag.CardKeyInHolder, useOwnAPs = true });

        // West: the way out, open once the owls are back.
        var unlock = Point(ActionPointType.InvokeEvent, SoundID.Unlock);
        // This point and leave set GameFlag values directly rather than a local flag. tempShowFOV
        // names DoorOpening for the unlock.
        unlock.flag = GameFlag.BedroomDoorUnlocked;
        unlock.tempShowFOV = doorOpening;
        var leave = Point(ActionPointType.InvokeEvent, SoundID.FootStep);
        leave.flag = GameFlag.GameEnded;
        // The locked view's only point plays DoorLocked and does nothing else.
        Add(west, new View { name = "west_door_locked" }, Point(ActionPointType.DoNothing, SoundID.DoorLocked));
        Add(west, new View { name = "west_door_owls_back", relatedFlag = GameFlag.AllOwlReturned }, unlock);
        Add(west, new View { name = "west_door_open", relatedFlag = GameFlag.BedroomDoorUnlocked }, leave);
        Add(doorOpening, new View { name = "door_opening", useOwnAPs = true });

        // The closet: a lockbox with an Enter button, holding three owls.
        var toRoom = Point(ActionPointType.ChangePOV, SoundID.OpenDoorKnob);
        toRoom.destPOV = room;
        toRoom.destinationFOV = east;
        var toLockbox = Point(ActionPointType.ChangeFOV, SoundID.InterFaceBasic);
        toLockbox.destinationFOV = lockbox;
        Add(closetRoom, new View { name = "closet" }, toRoom, toLockbox);
        // Has five points: the two links plus one InvokeEvent per owl, made through the local-flag
        // overload. Five fits within the six ActionPoint slots that Scenes.GameOnGoing builds.
        Add(closetRoom, new View { name = "closet_owls", relatedFlag = GameFlag.BookInputCleared }, toRoom, toLockbox,
            Point(ActionPointType.InvokeEvent, SoundID.owlRotate, LocalFlag.Owl2Returned),
            Point(ActionPointType.InvokeEvent, SoundID.owlRotate, LocalFlag.Owl3Returned),
            Point(ActionPointType.InvokeEvent, SoundID.owlRotate, LocalFlag.Owl4Returned));
        // Has an Enter button and the answer 1, 3, 0, 2; it sets BookInputCleared and names Closet
        // as NextFOV.
        Add(lockbox, new View { name = "lockbox", viewType = ViewType.RealTime,
            ViewCamera = Keypad("Lockbox", true, new[] { 1, 3, 0, 2 }, GameFlag.BookInputCleared, closetRoom, SoundID.KeyLockOpen) });

        var items = new ItemInventory();
        // These texture names are what the host prints for a filled inventory slot, e.g. card_key.
        items.InventoryItemList.Add(new Item { name = "CardKey", item_id = ItemID.CARDKEY, ItemName = "Card key", ItemImage = new Texture2D { name = "card_key" } });
        items.InventoryItemList.Add(new Item { name = "Remote", item_id = ItemID.RemoteContorller, ItemName = "Remote control", ItemImage = new Texture2D { name = "remote_control" } });
        var sounds = new SoundManagerObj();
        foreach (var id in new[] { SoundID.InterFaceBasic, SoundID.GotItem, SoundID.Success, SoundID.MenuClose, SoundID.MenuOpen, SoundID.Fail,
            SoundID.OpenDrawer, SoundID.WaterFromFaucet, SoundID.OpenDoorKnob, SoundID.Unlock, SoundID.MetalSwitch, SoundID.owlWing,
            SoundID.KeyLockOpen, SoundID.DoorLocked, SoundID.FootStep, SoundID.owlRotate, SoundID.CameraShutter })
        {
            // Object name, FileName and SoundName are all the enum member's name; for example,
            // SoundID.Unlock gives "Unlock".
            sounds.SoundList.Add(new Sound { name = id.ToString(), soundID = id, FileName = id.ToString(), SoundName = id.ToString() });
        }
        // InventoryManager loads EscapeGames/ItemInventory in its Start, so renaming that path
        // leaves it with no inventory asset.
        Engine.AddAsset("EscapeGames/POV1", room);
        Engine.AddAsset("EscapeGames/ItemInventory", items);
        Engine.AddAsset("EscapeGames/SoundManagerObj", sounds);
    }
}
