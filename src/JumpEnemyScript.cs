/*
 * Controls an enemy that activates once the player stands on top of the first slime found. Each
 * physics step casts two short upward rays from that slime; a player hit while JumpCoin1 still
 * exists sets JumpSuccess. From then on the object is retagged "Finish", stretched and made more
 * opaque. Each remaining jump coin is destroyed, and MoveScript's coin count drops by one for
 * each. The enemy then walks back and forth between two walls whose triggers flip RWall.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class JumpEnemyScript : MonoBehaviour
{
    GameObject[] points = new GameObject[JumpCoin];
    GameObject[] slimes = new GameObject[NumOfSlime];

    private Animator slimeAnime;

    private bool JumpSuccess;
    private const int JumpCoin = 3;
    private const int NumOfSlime = 3;

    Color color;
    private bool RWall;

    void Start()
    {
        JumpSuccess = false;
        slimeAnime = GetComponent<Animator>();

        for (int i = 0; i < JumpCoin; i++)
        {
            points[i] = GameObject.Find("JumpCoin" + (i + 1));

        }

        // This call replaces the preallocated array. The loops index it up to NumOfSlime, so the
        // scene needs at least three objects tagged JumpSlime.
        slimes = GameObject.FindGameObjectsWithTag("JumpSlime");
        Debug.Log(slimes[0].name);

        color = slimes[0].GetComponent<Renderer>().material.color;
        color.a = 0.1f;

        for (int i = 0; i < NumOfSlime; i++)
        {
            slimes[i].GetComponent<Renderer>().material.color = color;
        }


    }

    void FixedUpdate()
    {
        color = slimes[0].GetComponent<MeshRenderer>().material.color;
        if (!JumpSuccess)
        {
            color.a = 0.1f;
        }
        else
        {
            // MoveScript.OnTriggerEnter treats the "Finish" tag as a fatal contact, and the wall
            // checks in OnTriggerEnter here react only once this tag is set.
            gameObject.tag = "Finish";
            Vector3 scale = gameObject.transform.localScale;
            Vector3 pos = gameObject.transform.localPosition;
            scale.y = 15f;
            pos.y = 1.57f;
            transform.localScale = scale;
            gameObject.transform.localPosition = pos;
            color.a = 0.8f;
            // Unity reports a destroyed object as null on later frames, so the null check keeps
            // each coin from lowering NumberOfCoin more than once.
            for (int i = JumpCoin - 1; i >= 0; i--)
            {

                if (points[i] != null)
                {
                    Destroy(points[i]);
                    GameObject.Find("player").GetComponent<MoveScript>().NumberOfCoin--;

                }
            }
            slimeAnime.SetBool("EnemyAC", true);
            if (RWall == false)
            {
                transform.Translate(transform.forward * -0.01f);

            }
            else if (RWall == true)
            {
                transform.Translate(transform.forward * 0.01f);

            }
        }

        for (int i = 0; i < NumOfSlime; i++)
        {
            slimes[i].GetComponent<MeshRenderer>().material.color = color;
        }
        // Both rays start 0.1 above the slime, one 0.08 ahead and one 0.08 behind along world z,
        // and reach 0.5 upward, so they detect a player standing on the slime.
        Ray ray1 = new Ray(slimes[0].transform.position + Vector3.up * 0.1f + Vector3.forward * 0.08f, Vector3.up);
        Ray ray2 = new Ray(slimes[0].transform.position + Vector3.up * 0.1f + Vector3.forward * -0.08f, Vector3.up);
        Debug.DrawRay(slimes[0].transform.position + Vector3.up * 0.1f + Vector3.forward * 0.08f, Vector3.up, Color.red, 1000);
        Debug.DrawRay(slimes[0].transform.position + Vector3.up * 0.1f + Vector3.forward * -0.08f, Vector3.up, Color.red, 1000);
        float rayMaxDistance = 0.5f;
        RaycastHit hit1;
        RaycastHit hit2;

        if (Physics.Raycast(ray1, out hit1, rayMaxDistance) && (hit1.collider.gameObject.tag == "Player") && ((points[0] != null)))
        {
            JumpSuccess = true;

        }
        if (Physics.Raycast(ray2, out hit2, rayMaxDistance) && (hit2.collider.gameObject.tag == "Player") && ((points[0] != null)))
        {
            JumpSuccess = true;

        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        // A Point touched while this object is still tagged EnemyUAC ends the run; any other
        // contact with a Point just destroys that point.
        if (collider.gameObject.tag == "Point" && gameObject.tag == "EnemyUAC")
        {
            GameObject.Find("PointDeadText").GetComponent<MeshRenderer>().enabled = true;
            GameObject.Find("ContunueText").GetComponent<MeshRenderer>().enabled = true;
            GameObject.Find("ContunueText2").GetComponent<MeshRenderer>().enabled = true;
            Time.timeScale = 0.0f;
        }
        else if (collider.gameObject.tag == "Point")
        {
            Destroy(collider.gameObject);
        }

        if (collider.gameObject.name == "SlimeMoveWallR" && gameObject.tag == "Finish")
        {
            RWall = true;
        }
        if (collider.gameObject.name == "SlimeMoveWallL" && gameObject.tag == "Finish")
        {
            RWall = false;
        }
    }
}
