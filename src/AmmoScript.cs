/*
 * Moves a projectile once MoveScript arms it through AmmoCatch, and ends the run when it strays
 * too far along z from the player. Once armed it takes the tag that MoveScript's trigger handler
 * looks for, becomes visible and moves by a fixed per-scene step each physics tick.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AmmoScript : MonoBehaviour
{
    private Vector3 AmmoPos = Vector3.zero;
    public bool AmmoCatch;


    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        if (Time.timeScale == 0 && Input.GetKey(KeyCode.Space))
        {
            Time.timeScale = 1;
            Scene scene = SceneManager.GetActiveScene();
            SceneManager.LoadScene(scene.buildIndex);
        }

        GameObject player = GameObject.Find("player");
        AmmoPos = gameObject.transform.position;
        if (AmmoCatch)
        {
            // MoveScript destroys the object or ends the run on contact, but only with objects
            // that carry this tag.
            gameObject.tag = "AmmoAC";
            gameObject.GetComponent<MeshRenderer>().enabled = true;

            if (SceneManager.GetActiveScene().buildIndex == 6)
            {
                transform.Translate(transform.forward * -0.02f);
                transform.Translate(transform.up * 0.01f);
            }
            else if (SceneManager.GetActiveScene().buildIndex == 9){
                transform.Translate(transform.forward * -0.02f);
            }
            else if (SceneManager.GetActiveScene().buildIndex == 8){
                transform.Translate(transform.forward * 0.012f);
                transform.Translate(transform.up * -0.015f);
            }

            // Only the z gap counts: with the projectile at z 10 and the player at z 6.4 the gap
            // is 3.6, which is above 3.5, so the failure texts appear and time stops.
            if (Mathf.Abs(AmmoPos.z - player.transform.position.z) > 3.5f)
            {
                GameObject.Find("AmmoDeadText2").GetComponent<MeshRenderer>().enabled = true;
                GameObject.Find("ContunueText").GetComponent<MeshRenderer>().enabled = true;
                GameObject.Find("ContunueText2").GetComponent<MeshRenderer>().enabled = true;
                Time.timeScale = 0.0f;

            }
        }

    }

}
