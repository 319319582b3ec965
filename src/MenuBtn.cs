using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuBtn : MonoBehaviour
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

    // 追跡ゲーム終了
    public void ClickedForceQuitBtn()
    {
        // Quit can close the app before the sound is heard.
        selectSE.Play();
        Application.Quit();
    }

    // リトライ
    public void ClickedRestartBtn()
    {
        // Reloads whichever scene is active, so the same button works in any game scene.
        string sceneName = SceneManager.GetActiveScene().name;
        selectSE.Play();
        SceneManager.LoadScene(sceneName);
    }

    // 戻る(タイトルに戻る)
    public void ClickedBackBtn()
    {
        selectSE.Play();
        SceneManager.LoadScene("TitleScene");
    }

}
