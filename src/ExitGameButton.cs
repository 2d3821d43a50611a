/*
 * Quits the application whenever its OnClick handler is invoked.
 */
using UnityEngine;

public class ExitGameButton : MonoBehaviour
{
    public void OnClick()
    {
        Application.Quit();
    }
}
