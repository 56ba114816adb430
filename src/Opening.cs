using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;


/// <summary>
/// Plays the opening video and loads scene 4 when it stops or Space is pressed.
/// </summary>
public class Opening : MonoBehaviour
{
    private bool playing = true;
    private bool started = false;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // isPlaying is also false before playback starts, so scene 4 loads only once the video has
        // played and stopped.
        playing = GetComponent<VideoPlayer>().isPlaying;
        started |= playing;
        if (playing == false && started)
        {

            SceneManager.LoadScene(4);
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene(4);
        }
    }
}
