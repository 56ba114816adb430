/*
 * Advances to another scene when the player enters the goal trigger, and also handles two keys
 * each frame: holding R loads build index 0 and pressing Escape quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class GoalScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.R))
        {
            SceneManager.LoadScene(0);
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();

        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Scene scene = SceneManager.GetActiveScene();
            // Build index 3 jumps to 10. Otherwise, indices below 9 advance by one (for example 5
            // goes to 6), and index 9 or higher returns to 0.
            if (scene.buildIndex == 3)
            {
                SceneManager.LoadScene(10);
                return;
            }

            if (scene.buildIndex < 9)
            {
                SceneManager.LoadScene(scene.buildIndex + 1);
            }
            else
            {
                SceneManager.LoadScene(0);

            }
        }
    }

}
