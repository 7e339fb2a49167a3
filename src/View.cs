/*
 * Asset for one displayed view: its kind, image or camera, owning FOV, action points, and the game
 * and local flags tied to it.
 */
using UnityEngine;
using System.Collections.Generic;
public class View : ScriptableObject
{
    public ViewType viewType;
    public bool isDiffImage;
    public FOV fov;
    public Sprite ViewImage;
    public GameObject ViewCamera;
    public List<ActionPoint> ActionPoints;
    public bool useOwnAPs;
    public GameFlag relatedFlag = GameFlag.NONE;
    public LocalFlag localFlag = LocalFlag.NONE;
}
