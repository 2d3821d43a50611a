/*
 * Pauses the game by setting the time scale to zero while the menu canvas is shown, and restores
 * normal speed when it is hidden.
 */
using UnityEngine;

public class GameMenuView : MonoBehaviour
{
    public GameObject GameMenuCanvas;
    public void Show() 
    {
        Time.timeScale = 0f;
        GameMenuCanvas.SetActive(true);
    }

    public void Hide()
    {
        Time.timeScale = 1f;
        GameMenuCanvas.SetActive(false);
    }
}
