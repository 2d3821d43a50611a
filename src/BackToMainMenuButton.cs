/*
 * Loads the scene named MainMenu asynchronously whenever its OnClick handler is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToMainMenuButton : MonoBehaviour
{
    public void OnClick()
    {
        SceneManager.LoadSceneAsync("MainMenu");
    }
}
