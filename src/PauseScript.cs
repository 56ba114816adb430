/*
 * Reveals this object's children when the object named player comes within 0.15 along z, and
 * destroys this object two seconds after a collider tagged Player enters its trigger.
 */
using UnityEngine;
using System.Threading;

public class PauseScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //プレイヤーと一定距離に近づくとGUIであるオブジェクトの子オブジェクトを描画させる

        GameObject player = GameObject.Find("player");
        // Only z is compared, so z 3.10 against 3.20 gives 0.10 and reveals the children whatever
        // x and y are.
        float distance = Mathf.Abs(player.transform.position.z - gameObject.transform.position.z);

        if (distance < 0.15)
        {
            foreach (Transform child in this.transform)
            {
                child.gameObject.GetComponent<MeshRenderer>().enabled = true;
            }
        }
       
    }

    //プレイヤーが触れたら子オブジェクトを消す
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Thread.Sleep(2000);
            Destroy(gameObject);
        }
    }

}
