using UnityEngine;

public class GameMenuController: MonoBehaviour
{
    public GameMenuView GameMenuView;

    // Start is called before the first frame update
    void Start()
    {
        // Starts hidden, which also sets timeScale back to 1.
        GameMenuView.Hide();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape toggles the pause menu, using its active state as the paused flag.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!GameMenuView.gameObject.activeInHierarchy)
            {
                GameMenuView.Show();
            }
            else
            {
                GameMenuView.Hide();
            }
        }
    }
}
