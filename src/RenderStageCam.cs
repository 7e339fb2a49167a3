/*
 * Asset storing a named camera position, rotation and field-of-view angle.
 */
using UnityEngine;

public class RenderStageCam : ScriptableObject
{
    public Vector3 CameraPos;
    public Quaternion CameraRot;
    public float FieldOfView;
    public string CamName;
}
