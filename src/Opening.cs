using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;


/// <summary>
/// Plays the opening video and loads scene 4 when it stops or Space is pressed.
/// </summary>
public class Opening : MonoBehaviour
{
    private bool moive = true;
    private bool started = false;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // isPlaying is also false before playback starts, so scene 4 loads only once the video has
        // played and stopped.
        moive = GetComponent<VideoPlayer>().isPlaying;
        started |= moive;
        if (moive == false && started)
        {

            SceneManager.LoadScene(4);
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene(4);
        }
    }
}
