using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;


/// <summary>
/// Plays the opening video and loads scene 4 when it stops or Space is pressed.
/// </summary>
public class Opening : MonoBehaviour
{
    private bool moive = true;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // isPlaying is also false before playback starts, so a video that starts late would skip
        // straight to scene 4.
        moive = GetComponent<VideoPlayer>().isPlaying;
        if (moive == false)
        {

            SceneManager.LoadScene(4);
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene(4);
        }
    }
}
