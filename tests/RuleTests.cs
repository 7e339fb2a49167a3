// The rules that the gameplay rests on, related cases grouped.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
    /// <summary>
    /// Both flags are saved, so the West view with the highest requirement shows. Each RemoveFlag
    /// must re-pick the view at once, and NONE always counts as held.
    /// </summary>
    [Fact]
    public void TheLastMatchingViewWinsAndNoneIsAlwaysHeld()
    {
        using var play = new Play("first_play=1", Flags(GameFlag.AllOwlReturned | GameFlag.BedroomDoorUnlocked));
        play.Do("tap ContinueButton", "tap LeftButton");
        Assert.Equal("west_door_open", ViewName);
        Game.RemoveFlag(GameFlag.BedroomDoorUnlocked);
        Assert.Equal("west_door_owls_back", ViewName);
        Game.RemoveFlag(GameFlag.AllOwlReturned);
        Assert.Equal("west_door_locked", ViewName);
        Assert.True(Game.HasFlag(GameFlag.NONE) && Game.HasFlag(LocalFlag.NONE));
    }

    /// <summary>
    /// The main image keeps the east sprite while the diff image changes from remote to empty.
    /// </summary>
    [Fact]
    public void ADiffViewDrawsOverThePreviousViewOrOverViewsZero()
    {
        using var play = new Play("first_play=1", Flags(GameFlag.FourDigitInputCleared));
        play.Do("tap ContinueButton", "tap RightButton");
        Assert.Equal(("east", "east_panel_remote"), (Game.MainViewImage.sprite.name, Game.DiffImage.sprite.name));
        play.Do("tap ActionPoint3");
        Assert.Equal(("east", "east_panel_empty"), (Game.MainViewImage.sprite.name, Game.DiffImage.sprite.name));
    }

    [Fact]
    public void AViewWithoutActionPointsTakesThePreviousOnesAndUnusedButtonsShrink()
    {
        // The running-water view has no action points of its own, so it uses those of North's
        // first view.
        using var play = new Play("first_play=1", Local(LocalFlag.SinkWaterFlowing));
        play.Do("tap ContinueButton");
        Assert.Equal(Room.Fov("North").Views[0].ActionPoints, Game.CurrentView.ActionPoints);
        var widths = Game.APButtons.Select(button => button.GetComponent<RectTransform>().sizeDelta.x);
        // Of the six buttons, only the two in use keep a width of 160. The other four shrink to a
        // width of 0.
        Assert.Equal(new[] { 160f, 160f, 0f, 0f, 0f, 0f }, widths);
    }

    [Fact]
    public void OnlyASingleFlagBecomesTheMainFlagAndTheNextIsTheFirstNotHeld()
    {
        using var play = new Play();
        play.Do("tap NewGameButton");
        Assert.Equal(GameFlag.HangerInputCleared, Game.FindNextMainGameFlag());
        // Adding two flags at once sets no main flag. The next main flag is then the first one not
        // held.
        Game.AddFlag(GameFlag.HangerInputCleared | GameFlag.BedroomDoorUnlocked);
        Assert.Equal(GameFlag.NONE, Game.CurrentMainFlag);
        Assert.Equal(GameFlag.LightShadeInput, Game.FindNextMainGameFlag());
        Game.AddFlag(GameFlag.LightShadeInput);
        Assert.Equal(GameFlag.LightShadeInput, Game.CurrentMainFlag);
    }

    [Fact]
    public void ASoundThatIsNoneOrNotInTheTablePlaysNothing()
    {
        using var play = new Play();
        play.Do("tap NewGameButton");
        play.Said();
        // NONE and Clock must play nothing, so only Success is printed.
        SoundManager.Instance.PlaySound(SoundID.NONE);
        SoundManager.Instance.PlaySound(SoundID.Clock);
        SoundManager.Instance.PlaySound(SoundID.Success);
        Assert.Equal("sound: Success", play.Said().Trim());
    }

    [Fact]
    public void ItemFromIdOfNoneOrAnUnlistedIdIsNull()
    {
        using var play = new Play();
        var items = (ItemInventory)Resources.Load("EscapeGames/ItemInventory");
        Assert.Null(items.ItemFromID(ItemID.NONE));
        // Kettle is not listed in the inventory, so looking it up gives null.
        Assert.Null(items.ItemFromID(ItemID.Kettle));
        Assert.Equal("Card key", items.ItemFromID(ItemID.CARDKEY).ItemName);
    }
}
