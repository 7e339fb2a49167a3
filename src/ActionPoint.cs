/*
 * Asset describing one action point on a view: its placement and image, what kind of action it
 * runs, and the FOV, POV, item, sound and flags it uses.
 */
using UnityEngine;

public class ActionPoint : ScriptableObject
{
    public ActionPointType actionPointType;
    public View parentView;
    public Vector2 anchoredPos;
    public Vector2 sizeDelta;
    public Sprite buttonImage;
    public FOV destinationFOV;
    public POV destPOV;
    public FOV tempShowFOV;
    public ItemID item;
    public SoundID sound;
    public bool ConsumeItem;
    public bool ToggleFlag;
    public GameFlag flag = GameFlag.NONE;
    public LocalFlag localFlag = LocalFlag.NONE;
}
