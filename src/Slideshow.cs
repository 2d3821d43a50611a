using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Steps through the intro slides, then loads the next build scene.
/// </summary>
public class Slideshow : MonoBehaviour
{
    public Sprite[] Slides;

    private int slideIdx = 0;


    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("NextSlide"))
        {

            // On the last slide, the next press leaves the intro.
            if (slideIdx == Slides.Length - 1)
            {
                // if game has reached end of slides, go to the next level
                SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);
            }
            else
            {
                // click to proceed to next slide

                GetComponent<SpriteRenderer>().sprite = Slides[++slideIdx];
            }
        }
    }
}
