/*
 * Button handler that switches the game to one preset field of view.
 */
using UnityEngine;

public class OwlMemoButtonMan : MonoBehaviour {

    public FOV fov;

    public void OnButtonPressed()
    {
        GameManager.Instance.ChangeFOV(fov);
    }
}
