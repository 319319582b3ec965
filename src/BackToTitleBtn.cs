using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToTitleBtn : MonoBehaviour
{
    [SerializeField] private AudioSource selectSE;

    
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 音が鳴ったらタイトルシーンに移動
    /// </summary>
    public void Clicked()
    {
        // The scene name must match a scene included in the build, or the load fails.
        selectSE.Play();
        SceneManager.LoadScene("TitleScene");
    }
}
