/*
 * Keeps one music object alive across scene loads. Awake registers the first instance and destroys
 * the GameObject of any later copy, and the instance getter falls back to a scene search.
 */
using UnityEngine;

public class MusicScript : MonoBehaviour
{

    private static MusicScript _instance;

    private void Start()
    {
        DontDestroyOnLoad(gameObject);   
    }

    // Instanceプロパティ
    public static MusicScript instance
    {
        get
        {
            // 読み込まだれていないか
            if (_instance == null)
            {
                // シーンに存在するBgmオブジェクトを探す
                _instance = FindObjectOfType<MusicScript>();
                // If no MusicScript exists in the scene, the search returns null and reading its
                // gameObject throws.
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

    private void Awake()
    {
        // BGMの二重読込防止.
        if ( _instance == null)
        {
            // 最初に読み込まれたインスタンスを登録して破棄しない
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
            {
                Destroy(gameObject);
            }

        }
    }

    void Update()
    {

    }

}
