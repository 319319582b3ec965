/*
 * Handles keyboard shortcuts on the title and result screens. The arrow keys step through a fixed
 * sequence of result canvases chosen by the shared PlayMode, T or H returns to the title, Escape
 * leaves the test scene or quits from the title, and R reloads the scene. The current page is
 * recognised by which canvas is enabled rather than by a stored index, so when several are enabled
 * the first match in the check order wins. Arrow steps only happen once the shared CreatedParam or
 * CreatedParam_Following flag is set, and each accepted shortcut plays the select sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShortCutKey : MonoBehaviour
{
    /// <summary>
    /// Result pages switched by the arrow keys. ThroughTestCanvas is only toggled in "Both" mode
    /// and is never part of a page.
    /// </summary>
    [SerializeField] private Canvas MainCanvas;
    [SerializeField] private Canvas ParamCanvas;
    [SerializeField] private Canvas GazeTraceCanvas;
    [SerializeField] private Canvas GazeCanvas;
    [SerializeField] private Canvas radarChartCanvas_Following;
    [SerializeField] private Canvas resultStageCanvas_Following;
    [SerializeField] private Canvas ParamCanvas_Following;
    [SerializeField] private Canvas HeatMapCanvas;
    [SerializeField] private Canvas ThroughTestCanvas;

    /// <summary>
    /// Turned on together with the gaze trace page and off whenever that page is left.
    /// </summary>
    [SerializeField] private GameObject ResultCamera;

    /// <summary>
    /// Played after each accepted shortcut. An arrow press that matches no page plays nothing.
    /// </summary>
    [SerializeField] private AudioSource selectSEObject;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //右矢印キー：正答もしくは誤答の結果へ変更
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            // The keys form one else-if chain, so at most one shortcut is handled per frame, and
            // the right arrow takes precedence over the others.
            CanvasUpdate_RightArrow(StaticVariableField_For_GazeTest.PlayMode);
        }
        //左矢印キー：正答もしくは誤答の数のデータへ変更
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            CanvasUpdate_LeftArrow(StaticVariableField_For_GazeTest.PlayMode);
        }
        //Tキー/Hキー：タイトルへ戻る
        else if (Input.GetKeyDown(KeyCode.T) || Input.GetKeyDown(KeyCode.H))
        {
            // The sound is started after the load request. LoadScene switches scenes at the end of
            // the frame, not at once.
            SceneManager.LoadScene("TitleScene");
            selectSEObject.Play();
        }
        //Escapeキー：ゲームの終了
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            string sceneName = SceneManager.GetActiveScene().name;

            // In any scene other than these two, Escape changes nothing but still plays the sound.
            if (sceneName == "GazeTestScene")
            {
                SceneManager.LoadScene("TitleScene");
            }
            else if (sceneName == "TitleScene")
            {
                Application.Quit();
            }
            selectSEObject.Play();
        }
        //Rキー:現在のシーンを再読み込み
        else if(Input.GetKeyDown(KeyCode.R) && StaticVariableField_For_GazeTest.PlayMode != "Both")
        {
            // Loads the active scene again by name, so its objects start over from their initial
            // state. This shortcut is not offered in "Both" mode.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            selectSEObject.Play();
        }
        
    }

    //右矢印キー時の描写の変更
    private void CanvasUpdate_RightArrow(string mode)
    {
        // A mode string other than the three cases leaves every canvas unchanged.
        switch (mode)
        {
            // Gaze order: MainCanvas, then ParamCanvas, then the gaze trace page (GazeTraceCanvas
            // and GazeCanvas with ResultCamera active). Pressing right on the last page matches no
            // branch and does nothing.
            case "Gaze":
                {
                    //メインのデータを描写中のとき
                    if (StaticVariableField_For_GazeTest.CreatedParam && MainCanvas.enabled == true)
                    {
                        MainCanvas.enabled = false;
                        ParamCanvas.enabled = true;
                        selectSEObject.Play();
                    }
                    //パラメーターの描写中のとき
                    else if (StaticVariableField_For_GazeTest.CreatedParam && ParamCanvas.enabled == true)
                    {
                        // Entering the trace page disables ParamCanvas, so the next right press
                        // matches neither branch.
                        ParamCanvas.enabled = false;
                        GazeTraceCanvas.enabled = true;
                        GazeCanvas.enabled = true;
                        ResultCamera.SetActive(true);
                        selectSEObject.Play();
                    }
                }
                break;

            // Following order: radar chart, then ParamCanvas_Following, then the heat map page
            // (HeatMapCanvas with resultStageCanvas_Following). Every step in this mode is gated
            // by CreatedParam_Following.
            case "Following":
                {
                    //缶に刺さった視線データを描写中のとき
                    if (StaticVariableField_For_GazeTest.CreatedParam_Following && radarChartCanvas_Following.enabled == true)
                    {
                        radarChartCanvas_Following.enabled = false;
                        ParamCanvas_Following.enabled = true;
                        selectSEObject.Play();
                    }
                    //パラメーターの描写中のとき
                    else if (StaticVariableField_For_GazeTest.CreatedParam_Following && ParamCanvas_Following.enabled == true)
                    {
                        ParamCanvas_Following.enabled = false;
                        HeatMapCanvas.enabled = true;
                        resultStageCanvas_Following.enabled = true;
                        selectSEObject.Play();
                    }
                }
                break;

            // Both mode joins the two sequences: Main, Param, gaze trace, radar chart, following
            // parameters, heat map. Every step here is gated by CreatedParam alone, and the
            // else-if order matches the page order.
            case "Both":
                //メインのデータを描写中のとき
                if (StaticVariableField_For_GazeTest.CreatedParam && MainCanvas.enabled == true)
                {
                    MainCanvas.enabled = false;
                    ParamCanvas.enabled = true;

                    // Disabling and then re-enabling leaves ThroughTestCanvas enabled whatever its
                    // earlier state. Every Both step repeats this pair.
                    ThroughTestCanvas.enabled = false;
                    ThroughTestCanvas.enabled = true;
                    selectSEObject.Play();
                }
                //パラメーターの描写中のとき
                else if (StaticVariableField_For_GazeTest.CreatedParam && ParamCanvas.enabled == true)
                {
                    ParamCanvas.enabled = false;
                    GazeTraceCanvas.enabled = true;
                    GazeCanvas.enabled = true;

                    ThroughTestCanvas.enabled = false;
                    ThroughTestCanvas.enabled = true;

                    ResultCamera.SetActive(true);
                    selectSEObject.Play();
                }
                //視線のデータを描写中のとき
                else if (StaticVariableField_For_GazeTest.CreatedParam && GazeTraceCanvas.enabled == true)
                {
                    // Leaving the gaze trace page turns ResultCamera off as the radar chart is
                    // shown. That is why the radar branch below is reached on the next press.
                    radarChartCanvas_Following.enabled = true;
                    GazeTraceCanvas.enabled = false;
                    GazeCanvas.enabled = false;

                    ThroughTestCanvas.enabled = false;
                    ThroughTestCanvas.enabled = true;

                    ResultCamera.SetActive(false);
                    selectSEObject.Play();
                }
                //缶に刺さった視線データを描写中のとき
                else if(StaticVariableField_For_GazeTest.CreatedParam && radarChartCanvas_Following.enabled == true)
                {
                    radarChartCanvas_Following.enabled = false;
                    ParamCanvas_Following.enabled = true;

                    ThroughTestCanvas.enabled = false;
                    ThroughTestCanvas.enabled = true;
                    selectSEObject.Play();
                }
                //パラメーターの描写中のとき
                else if (StaticVariableField_For_GazeTest.CreatedParam && ParamCanvas_Following.enabled == true)
                {
                    ParamCanvas_Following.enabled = false;
                    HeatMapCanvas.enabled = true;
                    resultStageCanvas_Following.enabled = true;

                    ThroughTestCanvas.enabled = false;
                    ThroughTestCanvas.enabled = true;
                    selectSEObject.Play();
                }
                break;
        }
    }

    //左矢印キー時の描写の変更
    private void CanvasUpdate_LeftArrow(string mode)
    {
        // Each branch undoes the matching right-arrow step. The first page of each sequence has no
        // branch, so pressing left there does nothing.
        switch (mode)
        {
            case "Gaze":
                {
                    //パラメーターの描写中のとき
                    if (StaticVariableField_For_GazeTest.CreatedParam && ParamCanvas.enabled == true)
                    {
                        MainCanvas.enabled = true;
                        ParamCanvas.enabled = false;
                        selectSEObject.Play();
                    }
                    //視線の描写中のとき
                    else if (StaticVariableField_For_GazeTest.CreatedParam && GazeTraceCanvas.enabled == true)
                    {
                        ParamCanvas.enabled = true;
                        GazeTraceCanvas.enabled = false;
                        GazeCanvas.enabled = false;
                        ResultCamera.SetActive(false);
                        selectSEObject.Play();
                    }
                }
                break;

            case "Following":
                {
                    //パラメーターの描写中のとき
                    if (StaticVariableField_For_GazeTest.CreatedParam_Following && ParamCanvas_Following.enabled == true)
                    {
                        ParamCanvas_Following.enabled = false;
                        radarChartCanvas_Following.enabled = true;
                        selectSEObject.Play();
                    }
                    //缶に刺さった視線データを描写中のとき
                    if (StaticVariableField_For_GazeTest.CreatedParam_Following && HeatMapCanvas.enabled == true)
                    {
                        ParamCanvas_Following.enabled = true;
                        HeatMapCanvas.enabled = false;
                        resultStageCanvas_Following.enabled = false;
                        selectSEObject.Play();
                    }
                    break;
                }
            case "Both":
                //パラメーターの描写中のとき
                if (StaticVariableField_For_GazeTest.CreatedParam && ParamCanvas.enabled == true)
                {
                    MainCanvas.enabled = true;
                    ParamCanvas.enabled = false;

                    ThroughTestCanvas.enabled = false;
                    ThroughTestCanvas.enabled = true;
                    selectSEObject.Play();
                }
                //視線の描写中のとき
                else if (StaticVariableField_For_GazeTest.CreatedParam && GazeTraceCanvas.enabled == true)
                {
                    ParamCanvas.enabled = true;
                    GazeTraceCanvas.enabled = false;
                    GazeCanvas.enabled = false;
                    ResultCamera.SetActive(false);

                    ThroughTestCanvas.enabled = false;
                    ThroughTestCanvas.enabled = true;
                    selectSEObject.Play();
                }
                //缶に刺さった視線のデータを描写中のとき
                else if (StaticVariableField_For_GazeTest.CreatedParam && radarChartCanvas_Following.enabled == true)
                {
                    // Stepping back from the radar chart turns ResultCamera on again for the gaze
                    // trace page.
                    radarChartCanvas_Following.enabled = false;
                    GazeTraceCanvas.enabled = true;
                    GazeCanvas.enabled = true;
                    ResultCamera.SetActive(true);

                    ThroughTestCanvas.enabled = false;
                    ThroughTestCanvas.enabled = true;
                    selectSEObject.Play();
                }
                //パラメーターの描写中のとき
                else if (StaticVariableField_For_GazeTest.CreatedParam && ParamCanvas_Following.enabled == true)
                {
                    ParamCanvas_Following.enabled = false;
                    radarChartCanvas_Following.enabled = true;

                    ThroughTestCanvas.enabled = false;
                    ThroughTestCanvas.enabled = true;
                    selectSEObject.Play();
                }
                //缶に刺さった視線のデータを描写中のとき
                else if (StaticVariableField_For_GazeTest.CreatedParam && HeatMapCanvas.enabled == true)
                {
                    // Going back from the heat map hides resultStageCanvas_Following with it and
                    // shows the following parameters again.
                    ParamCanvas_Following.enabled = true;
                    HeatMapCanvas.enabled = false;
                    resultStageCanvas_Following.enabled = false;

                    ThroughTestCanvas.enabled = false;
                    ThroughTestCanvas.enabled = true;
                    selectSEObject.Play();
                }
                break;
        }
    }
}
