/*
 * Public methods load the scene at build index 10 or 1, or quit the application; mouse-over only
 * logs a message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonScript : MonoBehaviour
{

    public void StartButton()
    {
        SceneManager.LoadScene(10);
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Help()
    {
        SceneManager.LoadScene(1);
    }

    private void OnMouseOver()
    {
        Debug.Log("onmouse");
    }
}
