/*
 * Asset for a standing point: location, map marker and its fields of view.
 */
using UnityEngine;
using System.Collections.Generic;
public class POV : ScriptableObject
{
    public string POVName;
    public LocationID location_id;
    public RectTransform MapPosition;
    public List<FOV> FOVList;
}
