/*
 * Closing the screenshot deactivates the assigned ScreenShotPanel GameObject.
 */
using UnityEngine;

public class UIScreenShot : MonoBehaviour
{
    public GameObject ScreenShotPanel;

    public void CloseScreenShot()
    {
        ScreenShotPanel.SetActive(false);
    }
}
