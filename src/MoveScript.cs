/*
 * Drives the player: arrow-key walking and turning, grounded jumps, fall-height failure, and the
 * rules for coins, projectiles and the jump enemy. Start finds the level's coins, jump coins and
 * projectiles by name and counts the coins into NumberOfCoin, which CoinScript and JumpEnemyScript
 * decrement. Trigger callbacks set flags (HighJumpZone, stepHeight, AmmoCatch, JumpCatch) that
 * Update reads on its next run. Update uses them to arm projectiles, notify PointScript and check
 * each coin's DeadFlag. Every failure shows a text mesh and sets Time.timeScale to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MoveScript : MonoBehaviour
{

    /// <summary>
    /// These arrays are filled by name in Start; a slot stays null when the scene has no object of
    /// that name.
    /// </summary>
    GameObject[] coins = new GameObject[coinNum];
    GameObject[] ammos = new GameObject[ammoNum];
    GameObject[] points = new GameObject[JumpCoin];

    public Animator anime;
    private Animator slimeAnime;

    public Vector3 Startpos = Vector3.zero;
    /// <summary>
    /// Records which way the player faces. Each turn rotates the player 180 degrees about its up
    /// axis and flips this flag, and the projectile contact rule also reads it.
    /// </summary>
    private bool Right = true;

    public float gravity = -9.8f;
    private const int coinNum = 9;
    private const int ammoNum = 3;
    private const int JumpCoin = 3;
    /// <summary>
    /// Counts the coins and jump coins still to collect. CoinScript lowers it on each entry, and
    /// JumpEnemyScript lowers it for each jump coin it destroys.
    /// </summary>
    public int NumberOfCoin;

    /// <summary>
    /// OnTriggerStay sets this to the zone parent's height above the zone itself; it is read only
    /// while HighJumpZone is true.
    /// </summary>
    private float stepHeight;
    private bool HighJumpZone;
    private Vector3 posJump = Vector3.zero;

    /// <summary>
    /// Set by staying in an EnemyReload trigger and never cleared in this class, so once it is set
    /// the projectile block runs every frame.
    /// </summary>
    private bool AmmoCatch;

    private bool JumpCatch;

    void Start()
    {
        // Time.timeScale persists across scene loads, so this clears a pause left by a failure in
        // the previous scene.
        Time.timeScale = 1;
        Startpos = gameObject.transform.position;
        for (int i = 0; i < coinNum; i++)
        {
            // Names run from Coin1 to Coin9, and a missing name leaves a null slot that is not
            // counted. For example, a level with Coin1 to Coin4 and three jump coins starts at 7.
            coins[i] = GameObject.Find("Coin" + (i + 1));
            if (coins[i] != null)
            {
                NumberOfCoin++;
            }
        }

        for (int i = 0; i < JumpCoin; i++)
        {
            points[i] = GameObject.Find("JumpCoin" + (i + 1));
            if (points[i] != null)
            {
                NumberOfCoin++;
            }
        }

        for (int i = 0; i < ammoNum; i++)
        {
            ammos[i] = GameObject.Find("Ammo" + (i + 1));
        }

        posJump = gameObject.transform.position;
        anime = GetComponent<Animator>();
        // Only levels with an object named Enemy get slimeAnime; OnTriggerStay uses it on contact
        // with an EnemyReload trigger.
        if (GameObject.Find("Enemy") != null)
        {
            slimeAnime = GameObject.Find("Enemy").GetComponent<Animator>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // When Coin1 is absent and JumpCoin1 is absent or already destroyed, the display shows 0
        // instead of the counter.
        if (coins[0] != null ||  points[0] != null){

            GameObject.Find("NumOfCoin").GetComponent<Text>().text = NumberOfCoin.ToString();
        }else{
            GameObject.Find("NumOfCoin").GetComponent<Text>().text = "0";
        }
        
        // After any failure has frozen time, holding Space reloads the active scene and restores
        // normal speed.
        if (Time.timeScale == 0 && Input.GetKey(KeyCode.Space))
        {
            Time.timeScale = 1;
            Scene scene = SceneManager.GetActiveScene();
            SceneManager.LoadScene(scene.buildIndex);
        }

        Vector3 pos = transform.position;
        if (Time.timeScale != 0)
        {
            // The step per frame depends on the build index: 0.02 in scenes 4 and 5, 0.04 in scene
            // 6, 0.025 in scene 8 and 0.03 elsewhere. The step is applied per Update call, so
            // speed follows the frame rate.
            if (Right == true)
            {
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    anime.SetBool("IsRun", true);
                    if (SceneManager.GetActiveScene().buildIndex == 4)
                        transform.Translate(transform.forward * 0.02f);
                    else if (SceneManager.GetActiveScene().buildIndex == 5)
                    {
                        transform.Translate(transform.forward * 0.02f);

                    }
                    else if (SceneManager.GetActiveScene().buildIndex == 6)
                    {
                        transform.Translate(transform.forward * 0.04f);

                    }
                    else if (SceneManager.GetActiveScene().buildIndex == 8)
                    {
                        transform.Translate(transform.forward * 0.025f);
                    }
                    else
                        transform.Translate(transform.forward * 0.03f);
                }
                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    // Turning this way uses GetKeyDown, but turning back uses GetKey. A held key
                    // still flips the player only once, because Right changes and moves input to
                    // the other branch.
                    transform.rotation = Quaternion.AngleAxis(180, transform.up) * transform.rotation;
                    transform.position = pos;
                    Right = false;
                }

            }
            else //Right == false
            {
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    anime.SetBool("IsRun", true);
                    if (SceneManager.GetActiveScene().buildIndex == 4)
                        transform.Translate(transform.forward * -0.02f);

                    else if (SceneManager.GetActiveScene().buildIndex == 5)
                    {
                        transform.Translate(transform.forward * -0.02f);

                    }
                    else if (SceneManager.GetActiveScene().buildIndex == 8)
                    {
                        transform.Translate(transform.forward * -0.025f);
                    }
                    else if (SceneManager.GetActiveScene().buildIndex == 6)
                    {
                        transform.Translate(transform.forward * -0.04f);

                    }
                    else
                    {
                        transform.Translate(transform.forward * -0.03f);
                    }

                }
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    transform.rotation = Quaternion.AngleAxis(-180, transform.up) * transform.rotation;
                    transform.position = pos;
                    Right = true;
                }

            }
        }
        if (!Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftArrow))
        {
            anime.SetBool("IsRun", false);
        }

        if (CheckGrounded() == true)
        {
            anime.SetBool("IsGround", true);
        }
        else if (CheckGrounded() == false)
        {
            anime.SetBool("IsGround", false);
        }

        // Physics.gravity is global, so setting it every frame keeps every rigidbody in the scene
        // at -29.
        Physics.gravity = new Vector3(0, -29f, 0);
        if (CheckGrounded() == true)
        {
            // Refreshing posJump on each grounded frame makes the fall check below measure from
            // the last surface the player stood on.
            posJump = gameObject.transform.position;
            if (HighJumpZone == false)
            {
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    // VelocityChange adds the speed to the rigidbody directly, without regard to
                    // mass: 7 upward in scene 4 and 8 elsewhere.
                    if (SceneManager.GetActiveScene().buildIndex == 4)
                    {
                        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 7f, ForceMode.VelocityChange);
                    }
                    else
                        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 8f, ForceMode.VelocityChange);
                }

            }
            else
            {
                // In a high-jump zone the impulse grows with stepHeight; heights 2.6 to 3.0 and
                // 4.65 and above get none.
                if (stepHeight < 1.65)
                {
                    if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 10f, ForceMode.VelocityChange);
                    }

                }
                else if (stepHeight < 1.9)
                {
                    if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 11f, ForceMode.VelocityChange);
                    }
                }
                else if (stepHeight < 2.15)
                {
                    if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 12f, ForceMode.VelocityChange);
                    }
                }
                else if (stepHeight < 2.6)
                {
                    if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 13f, ForceMode.VelocityChange);
                    }
                }
                else if (3.0f < stepHeight && stepHeight < 4.1)
                {
                    if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        // For example, stepHeight 3.5 gives 16 and 4.3 gives 17. A height of
                        // exactly 3.0 fails this test and matches no branch.
                        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 16, ForceMode.VelocityChange);
                    }
                }
                else if (stepHeight < 4.65)
                {
                    if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 17f, ForceMode.VelocityChange);
                    }
                }

                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    Debug.Log(stepHeight);
                }
            }
        }

        if (SceneManager.GetActiveScene().buildIndex == 8)
        {
            // Scene 8 fails on a drop of more than 1 unit below the last grounded height, other
            // scenes on more than 1.245. For example, leaving a ledge at y 3 and reaching y 1.8 (a
            // drop of 1.2) fails only in scene 8. The check runs every frame, even mid-fall.
            if (posJump.y - gameObject.transform.position.y > 1f)
            {
                GameObject.Find("HightDeadText").GetComponent<MeshRenderer>().enabled = true;
                GameObject.Find("ContunueText").GetComponent<MeshRenderer>().enabled = true;
                GameObject.Find("ContunueText2").GetComponent<MeshRenderer>().enabled = true;
                Time.timeScale = 0.0f;
            }
        }
        else
        {
            if (posJump.y - gameObject.transform.position.y > 1.245)
            {
                GameObject.Find("HightDeadText").GetComponent<MeshRenderer>().enabled = true;
                GameObject.Find("ContunueText").GetComponent<MeshRenderer>().enabled = true;
                GameObject.Find("ContunueText2").GetComponent<MeshRenderer>().enabled = true;
                Time.timeScale = 0.0f;
            }
        }

        if (AmmoCatch == true)
        {
            // Needs an object named Enemy and at least one object tagged AmmoSlime. The first
            // AmmoSlime's color, with alpha 0.8, is copied to all of them.
            GameObject enemy = GameObject.Find("Enemy");
            enemy.tag = "Finish";
            GameObject[] ammoSlime = GameObject.FindGameObjectsWithTag("AmmoSlime");
            Color color = ammoSlime[0].GetComponent<MeshRenderer>().material.color;
            color.a = 0.8f;
            for (int i = 0; i < ammoSlime.Length; i++)
            {
                ammoSlime[i].GetComponent<MeshRenderer>().material.color = color;
            }

            // Arming continues only while all three projectiles exist; once contact destroys one,
            // the others are no longer armed by this block.
            if (ammos[0] && ammos[1] && ammos[2])
            {
                ammos[0].GetComponent<AmmoScript>().AmmoCatch = true;
                float[] difZ = new float[2];
                float[] difY = new float[2];
                float[] dist = new float[2];

                // Each later projectile is armed once the one before it has moved more than 0.5
                // away from it in the y–z plane, so they leave one after another.
                for (int i = 0; i < 2; i++)
                {
                    difZ[i] = Mathf.Abs((ammos[i].transform.position.z) - (ammos[i + 1].transform.position.z));

                    difY[i] = Mathf.Abs((ammos[i].transform.position.y) - (ammos[i + 1].transform.position.y));

                    dist[i] = Mathf.Sqrt(difZ[i] * difZ[i] + difY[i] * difY[i]);

                }

                if (dist[0] > 0.5f)
                {

                    ammos[1].GetComponent<AmmoScript>().AmmoCatch = true;

                }
                if (dist[1] > 0.5f)
                {
                    ammos[2].GetComponent<AmmoScript>().AmmoCatch = true;
                }
            }
        }

        // Flags each PointScript once and clears JumpCatch. This needs all three JumpCoin objects
        // to exist whenever the first one does.
        if (JumpCatch == true && points[0] != null)
        {
            for (int i = 0; i < JumpCoin; i++)
            {
                points[i].GetComponent<PointScript>().JumpEnemy = true;
            }

            JumpCatch = false;
        }

        // The scan stops at the first null slot, so coins numbered after a gap are not checked.
        // The first coin with DeadFlag set freezes the game and shows the coin failure text.
        for (int i = 0; i < coinNum; i++)
        {
            if (coins[i] == null)
            {
                break;
            }
            else
            {
                if (coins[i].GetComponent<CoinScript>().DeadFlag == true)
                {
                    Time.timeScale = 0.0f;
                    GameObject.Find("CoinDeadText").GetComponent<MeshRenderer>().enabled = true;
                    GameObject.Find("ContunueText").GetComponent<MeshRenderer>().enabled = true;
                    GameObject.Find("ContunueText2").GetComponent<MeshRenderer>().enabled = true;
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Casts 0.3 down from 0.1 above the pivot, so ground up to 0.2 below the feet counts. Only the
    /// nearest hit decides: it must be tagged Ground, HighJumpZone or EnemyUAC, so any other
    /// collider in between returns false.
    /// </summary>
    public bool CheckGrounded()
    {
        bool isGround = false;
        Ray ray = new Ray(transform.position + Vector3.up * 0.1f, Vector3.down);
        float rayMaxDistance = 0.3f;
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, rayMaxDistance))
        {
            if ((hit.collider.gameObject.tag == "Ground") ||
           (hit.collider.gameObject.tag == "HighJumpZone") || (hit.collider.gameObject.tag == "EnemyUAC"))
            {
                isGround = true;
            }
            else
            {
                isGround = false;
            }

        }

        return isGround;
    }

    private void ResetAll()
    {

            gameObject.transform.position = Startpos;

        for (int i = 0; i < coinNum; i++)
        {
            coins[i].GetComponent<CoinScript>().ResetCoin();
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        // Colliders switched to "Finish" by JumpEnemyScript or by the projectile block in Update
        // are fatal on contact.
        if (collider.gameObject.tag == "Finish")
        {
            GameObject.Find("EnemyDeadText").GetComponent<MeshRenderer>().enabled = true;
            GameObject.Find("ContunueText").GetComponent<MeshRenderer>().enabled = true;
            GameObject.Find("ContunueText2").GetComponent<MeshRenderer>().enabled = true;
            Time.timeScale = 0.0f;
        }
        if (collider.gameObject.tag == "HighJumpZone")
        {
            HighJumpZone = true;
        }
        if (collider.gameObject.tag == "AmmoAC")
        {
            // Which facing survives a projectile depends on the scene: in scene 8, Right true
            // destroys it; elsewhere, Right false does. The other facing ends the run.
            if (SceneManager.GetActiveScene().buildIndex == 8)
            {
                if (Right)
                {
                    Destroy(collider.gameObject);
                }
                else
                {
                    GameObject.Find("AmmoDeadText").GetComponent<MeshRenderer>().enabled = true;
                    GameObject.Find("ContunueText").GetComponent<MeshRenderer>().enabled = true;
                    GameObject.Find("ContunueText2").GetComponent<MeshRenderer>().enabled = true;
                    Time.timeScale = 0.0f;
                }
            }
            else
            {
                if (Right != true)
                {
                    Destroy(collider.gameObject);
                }
                else
                {
                    GameObject.Find("AmmoDeadText").GetComponent<MeshRenderer>().enabled = true;
                    GameObject.Find("ContunueText").GetComponent<MeshRenderer>().enabled = true;
                    GameObject.Find("ContunueText2").GetComponent<MeshRenderer>().enabled = true;
                    Time.timeScale = 0.0f;
                }

            }

        }

    }
    private void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject.tag == "HighJumpZone")
        {
            // stepHeight is the parent's y minus the zone's y; for example, a parent at 2.0 and a
            // zone at 0.2 give 1.8, which falls in the 11 impulse band.
            GameObject stepObj = collider.gameObject.transform.parent.gameObject;
            stepHeight = stepObj.transform.position.y - collider.gameObject.transform.position.y;
        }
        if (collider.gameObject.tag == "EnemyReload")
        {
            AmmoCatch = true;
            // This needs slimeAnime, which Start sets only when an Enemy object exists.
            slimeAnime.SetBool("IsDeath", false);

        }
        if (collider.gameObject.tag == "JumpEnemyReload")
        {
            JumpCatch = true;
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "HighJumpZone")
        {
            // Leaving the zone switches off the stepped impulses, but stepHeight keeps its last
            // value until the next zone contact.
            HighJumpZone = false;
        }

    }





}
