/*
 * Camera position and rotation with a memo, plus its list of RenderStageFOV setups.
 */
using UnityEngine;
using System.Collections.Generic;

public class RenderStagePOV : ScriptableObject
{
    [SerializeField]
    public Vector3 CameraPos;
    public Quaternion CameraRot;
    public string Memo;
	public List<RenderStageFOV> Fovs = new List<RenderStageFOV>();
}
