/*
 * Asset storing a camera position, rotation and field-of-view angle with a memo.
 */
using UnityEngine;

public class RenderStageFOV : ScriptableObject
{
    public Vector3 CameraPos;
    public Quaternion CameraRot;
    public float FieldOfView;
    public string Memo;
}
