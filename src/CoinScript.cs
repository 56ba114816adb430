/*
 * Tracks whether the player passes through a coin a second time, and shows a rim that changes size
 * as the player comes near. OnTriggerEnter makes the coin opaque and lowers
 * MoveScript.NumberOfCoin on every entry. OnTriggerExit arms twiceContactEnable, so the next entry
 * sets DeadFlag, which MoveScript polls each frame to end the run. Update copies these properties
 * into the public fields twice and deadflag2 only at its end, so the visual state lags one frame
 * behind a contact.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoinScript : MonoBehaviour
{
    public bool twiceContactEnable {get; set;} = false;
    public bool DeadFlag {get; set;} = false;
    public bool deadflag2 = false;
    public bool twice = false;
    
    void Start()
    {
    }

    public void ResetCoin()
    {
        GetComponent<Renderer>().material.color = new Color(255f, 255f, 0f, 0f);
        twiceContactEnable = false;
        DeadFlag = false;
        DontDestroyOnLoad(this);
    }

    void Update()
    {
        GameObject player = GameObject.Find("player"); 
        Color coincolor = gameObject.GetComponent<MeshRenderer>().material.color;
        GameObject rim = transform.Find("Rim").gameObject;
        Color rimcolor = rim.GetComponent<MeshRenderer>().material.color;

        Vector3 rimscale = rim.GetComponent<Transform>().localScale;

        float difZ = Mathf.Abs(player.transform.position.z - gameObject.transform.position.z);
        float difY = Mathf.Abs(player.transform.position.y - gameObject.transform.position.y);
        // Distance is measured only in the y–z plane; the x coordinates are ignored.
        float dist = Mathf.Sqrt(difZ * difZ + difY * difY);

        // Inside 0.6 units the rim scales as dist*7-1, from -1 at contact to 3.2 at 0.6, e.g.
        // 0.3 gives 1.1.
        if (dist < 0.6 && twice == false)
        {
            rimcolor.a = 1f;
            rimscale.x = rimscale.y = rimscale.z = ((dist * 7) - 1.0f);
            rim.GetComponent<Transform>().localScale = rimscale;
        }

        else if (dist > 0.6 && twice == false)
        {
            // This runs only beyond 0.6; at exactly 0.6 neither of the first two branches fires,
            // and both alphas are written back unchanged.
            coincolor.a = 0f;
            rimcolor.a = 0f;
        }
        else if (twice == true)
        {
            // After the player has left the coin once, the coin stays opaque and the rim stays
            // hidden at any distance.
            coincolor.a = 1f;
            rimcolor.a = 0f;
        }
        rim.GetComponent<MeshRenderer>().material.color = rimcolor;
        gameObject.GetComponent<MeshRenderer>().material.color = coincolor;
        
        deadflag2 = DeadFlag;
        twice = twiceContactEnable;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Color color = gameObject.GetComponent<MeshRenderer>().material.color;
            color.a = 1f;
            gameObject.GetComponent<MeshRenderer>().material.color = color;
            // The count drops on every entry, including the second entry that sets DeadFlag.
            GameObject.Find("player").GetComponent<MoveScript>().NumberOfCoin--;

            if (twiceContactEnable == true)
            {
                DeadFlag = true;
            }
        }


    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            twiceContactEnable = true;
        }

    }
}
