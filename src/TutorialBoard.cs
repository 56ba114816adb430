using UnityEngine;
using UnityEngine.Video;

public class TutorialBoard : MonoBehaviour
{
    /// <summary>
    /// Both fields stay null, since nothing in this class assigns them.
    /// </summary>
    VideoPlayer videoPlayer = null;
    VideoClip videoClip = null;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
