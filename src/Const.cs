/// <summary>
/// PlayerPrefs key names shared by the start menu and game screens, covering the first-play marker,
/// both saved flag masks, two volumes, six item slot keys and photo keys.
/// </summary>
public static class Const
{
    public const string FIRSTPLAY = "first_play";
    public const string FLAGS = "flags";
    public const string LOCALFLAGS = "local_flags";
    public const string VOLUME = "music_volume";
    public const string SE_VOLUME = "se_volume";
    public const string ITEMBUTTON1 = "item_1";
    public const string ITEMBUTTON2 = "item_2";
    public const string ITEMBUTTON3 = "item_3";
    public const string ITEMBUTTON4 = "item_4";
    public const string ITEMBUTTON5 = "item_5";
    public const string ITEMBUTTON6 = "item_6";
    public const string PHOTONUM = "photo_num";
    public const string PHOTOBASE = "photo_";
}
