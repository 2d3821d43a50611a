/*
 * On Start, destroys its own GameObject when more than one instance exists; otherwise it marks the
 * object to survive scene loads.
 */
using UnityEngine;

public class BackgroundAudioTrack : MonoBehaviour
{   
    void Start()
    {
        if(FindObjectsOfType<BackgroundAudioTrack>().Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
