/*
 * While JumpEnemy is true and timeScale is nonzero, shows this object's mesh and moves it 0.004
 * units down its local up axis each frame; every scene branch uses the same step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class PointScript : MonoBehaviour
{
    /// <summary>
    /// Stays false until set from outside this class, such as the Inspector.
    /// </summary>
    public bool JumpEnemy = false;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (JumpEnemy == true && Time.timeScale != 0)
        {
            GetComponent<MeshRenderer>().enabled = true;

            if (SceneManager.GetActiveScene().buildIndex == 3) //用紙の要素に触れる速さ
            {
                transform.Translate(Vector3.up * (-0.004f));
            }

            else if (SceneManager.GetActiveScene().buildIndex == 5)
            {
                transform.Translate(Vector3.up * (-0.004f));
            }

            else
            {
                transform.Translate(Vector3.up * (-0.004f));
            }
        }
    }

}
