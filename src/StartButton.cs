using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class StartButton : MonoBehaviour
{
    //プレイするときのボタン
    // AudioClip, AudioSource は、効果音、BGMを再生する
    public AudioClip startSound;
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        // Requires an AudioSource on the same object, otherwise OnClick fails at PlayOneShot.
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Loading the scene first unloads this object, so the sound may be cut off before it is heard.
    /// </summary>
    public void OnClick()
    {
        SceneManager.LoadScene("GameScene_1");
        audioSource.PlayOneShot(startSound);
    }
}
