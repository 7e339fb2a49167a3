/*
 * Asset for one viewing direction, holding its views, owning POV and neighbouring directions.
 */
using UnityEngine;
using System.Collections.Generic;

public class FOV : ScriptableObject
{
    public int IDNum;
    public string FOVName;
    public List<View> Views;
    public POV pov;
	public FOV RightFOV;
	public FOV LeftFOV;
	public FOV BackFOV;

}
