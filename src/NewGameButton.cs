/*
 * Loads the scene named Intro asynchronously whenever its OnClick handler is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NewGameButton : MonoBehaviour
{
    public void OnClick()
    {
        SceneManager.LoadSceneAsync("Intro");

    }
}
