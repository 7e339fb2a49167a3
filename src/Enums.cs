/*
 * Enumerations shared by the data assets and managers: action kinds, bit-mask progress flags, and
 * item, location, sound and view identifiers. Each flag enum is a [Flags] mask whose NONE member
 * is 1 rather than 0, so a stored mask of 1 means no progress yet.
 */
using System;

public enum ActionPointType
{
    ChangeFOV = 0,
    ChangePOV = 1,
    ToggleFlag = 2,
    InvokeEvent = 3,
    GotItem = 4,
    CheckItem = 5,
    DoNothing = 6,
}

/// <summary>
/// Each member is a distinct power of two, so several can be OR-ed into one int; ResetGame stores 1
/// under the flags key, which is NONE alone.
/// </summary>
[Flags]
public enum GameFlag
{
    NONE = 1,
    HangerInputCleared = 2,
    BedroomDoorUnlocked = 4,
    LightShadeInput = 8,
    SaucerInputCleared = 16,
    BallInputCelared = 32,
    ClockInputClear = 64,
    BathKeyOpened = 128,
    ShowerInputCleared = 256,
    BedDrawerBarRemoved = 512,
    DialInputCleared = 1024,
    ToiletFlushed = 2048,
    FourDigitInputCleared = 4096,
    ColorLightsInputCleared = 8192,
    BathFilled = 16384,
    BathBallDroped = 32768,
    BathBallInputCleared = 65536,
    BookInputCleared = 131072,
    TeaColorInputCleared = 262144,
    AllOwlReturned = 524288,
    OwlInputCleared = 1048576,
    GameEnded = 2097152,
    /// <summary>
    /// int.MinValue is the sign bit by itself, so any mask with this member set reads as a negative
    /// int.
    /// </summary>
    LocalFlag = int.MinValue,
}

[Flags]
public enum GameFlagTemplate
{
    NONE = 1,
    GameEnded = 2,
    ___BORDER___ = 4,
}

public enum ItemID
{
    /// <summary>
    /// Zero matches the value ResetGame writes into each item slot key, and ItemFromID returns null
    /// for it.
    /// </summary>
    NONE = 0,
    CARDKEY = 1,
    BATTERYSOLO = 2,
    BATTERYDUEL = 3,
    FlushButton = 4,
    PODCABLE = 5,
    Kettle = 6,
    KettleWithWater = 7,
    KettleWithHotWater = 8,
    RemoteContorller = 9,
    BathRoomKey = 10,
    ShowerDriver = 11,
    BathBall = 12,
}

/// <summary>
/// Every bit from 1 up to the sign bit is taken here, so this enum has no room left for another
/// member in an int mask.
/// </summary>
[Flags]
public enum LocalFlag
{
    NONE = 1,
    GotCardKey = 2,
    CardKeyInHolder = 4,
    KettlePowered = 8,
    GotKettle = 16,
    KettleFilledWithWater = 32,
    KettleWithWaterSetted = 64,
    KettleWaterBoiled = 128,
    WindowSideTableTeaPoured = 256,
    DeskTeaPoured = 512,
    NewtonCradleHasBattery = 1024,
    NewtonCradleAnimating = 2048,
    WindowSideTableTeaAnimEnded = 4096,
    GotBatterySoloSaucer = 8192,
    GotRemote = 16384,
    GotBathRoomKey = 32768,
    TVOn = 65536,
    GotKettleWithBoiledWater = 131072,
    SinkWaterFlowing = 262144,
    KettleWaterFillingAnimationOnGoing = 524288,
    FlushButtonPlaced = 1048576,
    GotKettleCable = 2097152,
    ShowerDriverAnimationStarted = 4194304,
    DriverAnimationStarted = 8388608,
    DriverAnimationFinished = 16777216,
    GotFlushButtonPart = 33554432,
    ColorLightAnimating = 67108864,
    BathBallDropingAnim = 134217728,
    Owl2Returned = 268435456,
    Owl3Returned = 536870912,
    Owl4Returned = 1073741824,
    GotBathBall = int.MinValue,
}

[Flags]
public enum LocalFlagTemplate
{
    NONE = 1,
}

public enum LocationID
{
    NONE = 0,
    WalkWay = 1,
    BathRoom = 2,
    MainRoom1 = 3,
    MainRoom2 = 4,
    End = 5,
}

public enum SoundID
{
    /// <summary>
    /// SoundManager.PlaySound returns at once for NONE, so it acts as no sound.
    /// </summary>
    NONE = 0,
    InterFaceBasic = 1,
    GotItem = 2,
    Success = 3,
    MenuClose = 4,
    MenuOpen = 5,
    StartGame = 6,
    Caution = 7,
    Fail = 8,
    KeyDrop = 9,
    LightShadeMove = 10,
    ToiletFlush = 11,
    DoorLocked = 12,
    MetalSwitch = 13,
    OpenDoorKnob = 14,
    OpenDrawer = 15,
    KeyLockOpen = 16,
    Hanger = 17,
    WaterFromFaucet = 18,
    owlWing = 19,
    NewtonCradle = 20,
    ValveTrun = 21,
    BathWater = 22,
    BathBallDrop = 23,
    KettleFilling = 24,
    KettleBoiling = 25,
    TeaPour = 26,
    TearPourSolo = 27,
    Clock = 28,
    PaintScrach = 29,
    valveRotate = 30,
    owlRotate = 31,
    Unlock = 32,
    FootStep = 33,
    CameraShutter = 34,
    Open = 35,
    Close = 36,
    UIReaction = 37,
}

public enum ViewType
{
    StaticImage = 0,
    RealTime = 1,
    MultiFlagView = 2,
}
