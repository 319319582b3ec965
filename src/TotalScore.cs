/*
 * Shows the final scores on the result screen and counts them up from zero. Each frame until
 * textUpdate is set, it checks the shared state for the current PlayMode. Once the gaze parameters
 * are ready, it computes and stores the weighted gaze score, fills the texts and passes the score
 * to OutputResult. Once the matching CreatedParam flag is set, it starts the count-up, and the
 * count-up methods then run every frame until GAZETIME has elapsed. The following-test score is
 * read from TotalScore_Following, which AssignParamState_GazeFollow writes.
 */
using TMPro;
using UnityEngine;

public class TotalScore : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI TM_scoreText_1;
    [SerializeField] private TextMeshProUGUI TM_scoreText_2;
    [SerializeField] private TextMeshProUGUI TM_scoreText_3;
    [SerializeField] private AudioSource gageChargeSE;
    /// <summary>
    /// textUpdate stops the per-mode checks once a count-up has started, and calc makes the score
    /// computation and output run once.
    /// </summary>
    private bool textUpdate;
    private bool calc;
    /// <summary>
    /// Set by Update to run the count-ups and cleared by each count-up when it finishes.
    /// </summary>
    private bool startCoroutine_Gaze;
    private bool startCoroutine_Following;

    private float scoreGaze_flo;
    private float scoreFollowing_flo;
    private float calcScore_Gaze;
    private float calcScore_Following;
    private float time_Gaze;
    private float time_Following;

    // Start is called before the first frame update
    void Start()
    {
        textUpdate = false;
        calc = false;
        startCoroutine_Gaze = false;
        startCoroutine_Following = false;
        scoreGaze_flo = 0.0f;
        scoreFollowing_flo = 0.0f;
        calcScore_Gaze = 0.0f;
        calcScore_Following = 0.0f;
        time_Gaze = 0.0f;
        time_Following = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        //視線検査のスコアを表示
        if (textUpdate == false)
        {
            switch (StaticVariableField_For_GazeTest.PlayMode)
            {
                case "Gaze":
                    //結果を計算し、テキストに表示
                    if (StaticVariableField_For_GazeTest.Pl != 0 && StaticVariableField_For_GazeTest.Ps != 0 && StaticVariableField_For_GazeTest.Pa != 0 && StaticVariableField_For_GazeTest.Pt != 0 && StaticVariableField_For_GazeTest.Pd != 0 && StaticVariableField_For_GazeTest.FadeEnabled && !calc)
                    {
                        // A zero in any of the five parameters counts as not yet measured, and
                        // FadeEnabled must also be set. For example, Pl 0.9, Ps 0.8, Pa 0.7, Pt
                        // 0.6 and Pd 0.5 give 4.5 + 20 + 17.5 + 6 + 17.5 = 65.50.
                        StaticVariableField_For_GazeTest.TotalScore = (StaticVariableField_For_GazeTest.Pl * StaticVariableField_For_GazeTest.W_Pl) +
                                                                      (StaticVariableField_For_GazeTest.Ps * StaticVariableField_For_GazeTest.W_Ps) +
                                                                      (StaticVariableField_For_GazeTest.Pa * StaticVariableField_For_GazeTest.W_Pa) +
                                                                      (StaticVariableField_For_GazeTest.Pt * StaticVariableField_For_GazeTest.W_Pt) +
                                                                      (StaticVariableField_For_GazeTest.Pd * StaticVariableField_For_GazeTest.W_Pd);

                        // Text 1 starts at zero for the count-up, while text 2 shows the final
                        // value at once.
                        TM_scoreText_1.text = "スコア : 0.00";
                        TM_scoreText_2.text = "スコア : " + StaticVariableField_For_GazeTest.TotalScore.ToString("N2");

                        OutputResult outputResult = this.GetComponent<OutputResult>();
                        outputResult.Output(StaticVariableField_For_GazeTest.PlayerName, StaticVariableField_For_GazeTest.TotalScore);
                        Debug.Log("スコア表示");
                        calc = true;
                    }

                    //スコアをアニメーションで更新
                    if (StaticVariableField_For_GazeTest.CreatedParam)
                    {
                        if (StaticVariableField_For_GazeTest.PlayMode == "Gaze")
                        {
                            gageChargeSE.Play();
                            startCoroutine_Gaze = true;
                        }
                        // Setting textUpdate keeps this switch from running again, so the charge
                        // sound plays once.
                        textUpdate = true;
                    }
                    break;

                //追視課題のスコアを表示
                case "Following":
                    // Only resets text 3 to zero. The value it counts up to comes from
                    // TotalScore_Following.
                    if (StaticVariableField_For_GazeTest.GameEnd && !calc)
                    {
                        TM_scoreText_3.text = "スコア : 0.00";
                        calc = true;
                    }

                    //スコアをアニメーションで更新
                    if (StaticVariableField_For_GazeTest.CreatedParam_Following)
                    {
                        gageChargeSE.Play();
                        startCoroutine_Following = true;
                        textUpdate = true;
                    }
                    break;

                case "Both":
                    // Waits for GameEnd_Both, then does the gaze computation, and starts both
                    // count-ups together once CreatedParam is set.
                    if (StaticVariableField_For_GazeTest.GameEnd_Both)
                    {
                        //視線検査の結果を計算し、テキストに表示
                        if (!calc)
                        {
                            StaticVariableField_For_GazeTest.TotalScore = (StaticVariableField_For_GazeTest.Pl * StaticVariableField_For_GazeTest.W_Pl) +
                                                                      (StaticVariableField_For_GazeTest.Ps * StaticVariableField_For_GazeTest.W_Ps) +
                                                                      (StaticVariableField_For_GazeTest.Pa * StaticVariableField_For_GazeTest.W_Pa) +
                                                                      (StaticVariableField_For_GazeTest.Pt * StaticVariableField_For_GazeTest.W_Pt) +
                                                                      (StaticVariableField_For_GazeTest.Pd * StaticVariableField_For_GazeTest.W_Pd);

                            TM_scoreText_1.text = "スコア : 0.00";
                            TM_scoreText_2.text = "スコア : " + StaticVariableField_For_GazeTest.TotalScore.ToString("N2");

                            OutputResult outputResult = this.GetComponent<OutputResult>();
                            outputResult.Output(StaticVariableField_For_GazeTest.PlayerName, StaticVariableField_For_GazeTest.TotalScore);
                            Debug.Log("スコア表示");
                            calc = true;
                        }

                        if (StaticVariableField_For_GazeTest.CreatedParam)
                        {
                            gageChargeSE.Play();
                            startCoroutine_Gaze = true;
                            startCoroutine_Following = true;
                            textUpdate = true;
                        }
                    }
                    break;
            }
        }

        // Checked after the switch on every frame, so a count-up started this frame also advances
        // this frame.
        if(startCoroutine_Gaze)
        {
            ScoreUpdate_Gaze();
        }

        if(startCoroutine_Following)
        {
            ScoreUpdate_Following();
        }
    }

    //視線検査　スコアのアニメーション
    void ScoreUpdate_Gaze()
    {
        scoreGaze_flo = (Time.deltaTime / StaticVariableField_For_GazeTest.GAZETIME) * StaticVariableField_For_GazeTest.TotalScore;
        time_Gaze += Time.deltaTime;
        // The shown value is the score times the elapsed seconds; for example, a score of 80 shows
        // 20.00 after 0.25 s. When time_Gaze reaches GAZETIME (1 s), the exact score is written
        // and the count-up stops.
        calcScore_Gaze = StaticVariableField_For_GazeTest.TotalScore * time_Gaze;

        TM_scoreText_1.text = "スコア : " + calcScore_Gaze.ToString("N2");

        if (time_Gaze >= StaticVariableField_For_GazeTest.GAZETIME)
        {
            TM_scoreText_1.text = "スコア : " + StaticVariableField_For_GazeTest.TotalScore.ToString("N2");
            startCoroutine_Gaze = false;
        }
    }

    //追視課題　スコアのアニメーション
    void ScoreUpdate_Following()
    {
        scoreFollowing_flo = (Time.deltaTime / StaticVariableField_For_GazeTest.GAZETIME) * StaticVariableField_For_GazeTest.TotalScore_Following;
        time_Following += Time.deltaTime;
        // Same ramp for the following score. time_Following is never reset, so the count-up runs
        // once per component.
        calcScore_Following = StaticVariableField_For_GazeTest.TotalScore_Following * time_Following;

        TM_scoreText_3.text = "スコア : " + calcScore_Following.ToString("N2");

        if (time_Following >= StaticVariableField_For_GazeTest.GAZETIME)
        {
            TM_scoreText_3.text = "スコア : " + StaticVariableField_For_GazeTest.TotalScore_Following.ToString("N2");
            startCoroutine_Following = false;
        }
    }
}
