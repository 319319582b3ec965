/*
 * Drives the title screen. It enables the experiment button only while both player name and age
 * are non-empty, re-checking every frame. It restores the "Disabilities" toggle and saves changes
 * to it with SaveGame. Its click handlers set StaticVariableField_For_GazeTest.PlayMode before
 * loading a scene. Escape quits the application, and T returns to the title canvas by hiding the
 * option, ranking and score graph canvases.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BayatGames.SaveGameFree;


public class TitleBtnManager : MonoBehaviour
{
    //SE
    [SerializeField] private AudioSource selectSE;
    [SerializeField] private Canvas titleCanvas, optionCanvas,rankingCanvas,scoreGraphCanvas;
    

    [SerializeField] private Button experimentBtn;
    [SerializeField] private Image experimentBtn_image;
    [SerializeField] private TMP_Text experimentBtn_txt;
    /// <summary>
    /// Caches whether the button is currently enabled, so Update changes the button and its colours
    /// only when the name/age state flips, not on every frame.
    /// </summary>
    private bool experimentEnabled_bool;
    private Color onColor = new Color(1f,1f,1f);
    private Color offColor = new Color(0.5f,0.5f,0.5f);
    
    [SerializeField] private Toggle disabilitiesToggle;
    private string KEY = "Disabilities";


    // Start is called before the first frame update
    void Start()
    {
        // The two checks are complementary, so exactly one branch runs and the button starts
        // either white and clickable or grey and disabled.
        if(StaticVariableField_For_GazeTest.PlayerName != "" && StaticVariableField_For_GazeTest.PlayerAge != "")
        {
            experimentBtn.enabled = true;
            experimentBtn_image.color = onColor;
            experimentBtn_txt.color = onColor;
            experimentEnabled_bool = true;
        }

        if(StaticVariableField_For_GazeTest.PlayerName == "" || StaticVariableField_For_GazeTest.PlayerAge == "")
        {
            experimentBtn.enabled = false;
            experimentBtn_image.color = offColor;
            experimentBtn_txt.color = offColor;
            experimentEnabled_bool = false;
        }
        
        // Only the toggle is restored here; in this class
        // StaticVariableField_For_GazeTest.DisabilitiesEnabled is written only by
        // ChangedToggleValue.
        disabilitiesToggle.isOn = SaveGame.Load<bool>(KEY,false);
    }

    // Update is called once per frame
    void Update()
    {
        //ゲーム終了
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
            selectSE.Play();
        }

        if(Input.GetKeyDown(KeyCode.T))
        {

            titleCanvas.enabled = true;
            optionCanvas.enabled = false;
            rankingCanvas.enabled = false;
            scoreGraphCanvas.enabled = false;
            selectSE.Play();
        }

        if(StaticVariableField_For_GazeTest.PlayerName != "" && StaticVariableField_For_GazeTest.PlayerAge != "")
        {
            if(!experimentEnabled_bool)
            {
                experimentBtn.enabled = true;
                experimentBtn_image.color = onColor;
                experimentBtn_txt.color = onColor;
                experimentEnabled_bool = true;
            }
        }
        else if(StaticVariableField_For_GazeTest.PlayerName == "" || StaticVariableField_For_GazeTest.PlayerAge == "")
        {
            if(experimentEnabled_bool)
            {
                experimentBtn.enabled = false;
                experimentBtn_image.color = offColor;
                experimentBtn_txt.color = offColor;
                experimentEnabled_bool = false;
            }
        }
    }



    //実験（注視）シーンに移動
    public void ClickedGazeTestBtn()
    {
        selectSE.Play();
        // PlayMode is set before LoadScene so the shared static value is in place when
        // GazeTestScene starts; the three experiment handlers differ only in this string.
        StaticVariableField_For_GazeTest.PlayMode = "Gaze";
        UnityEngine.SceneManagement.SceneManager.LoadScene("GazeTestScene");

    }

    //実験（追従）シーンに移動
    public void ClickedGazeFollowingTestBtn()
    {
        selectSE.Play();
        StaticVariableField_For_GazeTest.PlayMode = "Following";
        UnityEngine.SceneManagement.SceneManager.LoadScene("GazeTestScene");
    }

    //両方合わせた実験モードのシーンに移動。注視と追従をそのまま繋げただけ。
    public void ClickedBothGazeAndFollowingTestBtn()
    {
        selectSE.Play();
        StaticVariableField_For_GazeTest.PlayMode = "Both";
        UnityEngine.SceneManagement.SceneManager.LoadScene("GazeTestScene");
    }

    public void ClickedWordInputBtn()
    {
        selectSE.Play();
        // Leaves PlayMode at whatever value it already holds.
        UnityEngine.SceneManagement.SceneManager.LoadScene("WordPadScene");
    }

    public void ChangedToggleValue()
    {
        StaticVariableField_For_GazeTest.DisabilitiesEnabled = disabilitiesToggle.isOn;
        SaveGame.Save<bool>(KEY,StaticVariableField_For_GazeTest.DisabilitiesEnabled);
        Debug.Log(StaticVariableField_For_GazeTest.DisabilitiesEnabled.ToString());
    }
}
