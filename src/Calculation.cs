/*
 * Runs a pointer-driven gaze test in one of three modes read from
 * StaticVariableField_For_GazeTest.PlayMode ("Gaze", "Following" or "Both") and scores it. In the
 * gaze modes, Update samples the mouse every frame into one list per target, and when the shared
 * target count reaches its total it starts a coroutine chain. That chain fills centroid, spread
 * and correlation lists in a fixed order, turns them into five scores stored back on the static
 * field class, draws result lines, writes a CSV and fades to the result screens. Following data
 * arrives from other components through GetData, and once enough targets are reported, linearity
 * and accuracy are computed, logged and charted. Most state lives in private lists that Start
 * resets, and the later steps index them by target, so the calculation order matters.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using System.Threading;

/// <summary>
/// Keeps every sample list for one run. In "Both" mode, Start is called again between the two gaze
/// rounds to clear these lists and counters.
/// </summary>
public class Calculation : MonoBehaviour
{
    /// <summary>
    /// Rectangle used to turn screen pixels into world points for the regression and trace lines,
    /// and the parent those lines are attached to.
    /// </summary>
    [SerializeField] RectTransform MainCanvas;
    /// <summary>
    /// Parent of the centroid and stability markers. Half of its sizeDelta is subtracted from
    /// screen positions to place them, and it is disabled once the markers are built.
    /// </summary>
    [SerializeField] Canvas GazeTraceCanvas;
    /// <summary>
    /// Camera used to round-trip the start position and to project the centroid direction lines
    /// into world space.
    /// </summary>
    [SerializeField] Camera MainCamera;
    /// <summary>
    /// Prefab with a LineRenderer, cloned once for each segment of the gaze trace.
    /// </summary>
    [SerializeField] GameObject EmptyObject;
    /// <summary>
    /// Prefab with a LineRenderer, cloned once per target for its regression line.
    /// </summary>
    [SerializeField] GameObject RegressionLineObject;
    [SerializeField] GameObject paramImage;
    [SerializeField] GameObject chartImage;
    [SerializeField] GameObject shortCut_txt;
    [SerializeField] GameObject BGMObject;
    [SerializeField] GameObject startPosObject;
    [SerializeField] GameObject goalPosObject;
    [SerializeField] GameObject CreateObject;
    [SerializeField] GameObject GazeCentroidObject;
    [SerializeField] GameObject GazeCentroidDirectionObject;
    [SerializeField] GameObject StabilityObject;
    [SerializeField] GameObject BackgroundImageObject;
    /// <summary>
    /// Receives the per-target linearity, stability and accuracy lists once the results are shown.
    /// </summary>
    [SerializeField] PDFCreate pdfCreate;
    [SerializeField] Text debugText;

    [SerializeField] Camera gazeFollowLocusCamera;
    [SerializeField] RectTransform gazeFollowCanvas;
    /// <summary>
    /// Cloned once per following target and rotated to that target's angle.
    /// </summary>
    [SerializeField] GameObject gazeFollowLocusImage_obj;
    /// <summary>
    /// Number label cloned per following target and placed on a circle around the parent below.
    /// </summary>
    [SerializeField] GameObject numOfGazeFollowLocusImage_obj;
    [SerializeField] GameObject numOfGazeFollowLocusImage_parentObj;

    [SerializeField] Canvas radarChartCanvas_Following;
    [SerializeField] AssignParamState_GazeFollow assignParamState_GazeFollow;

    [SerializeField] Image fadeImage_image;
    [SerializeField] TMP_Text finishText_tmtxt;
    [SerializeField] AudioSource finishSE_aSource;

    [SerializeField] CreateTarget createTarget;

    [SerializeField] GameObject cautionCanvas;

    [SerializeField] GazeFollowingObjectCreate gazeFollowingObjectCreate;
    [SerializeField] GameStartScript gameStartScript;

    [SerializeField] Canvas mainCanvas;
    [SerializeField]TMP_Text ModeNameText;

    /// <summary>
    /// Only its x position is used, as the horizontal offset for the heat-map copies of the
    /// direction lines.
    /// </summary>
    [SerializeField] GameObject pdfforHeatMapCamera;
    [SerializeField] Canvas throughTestCanvas;

    /// <summary>
    /// Instance reference, needed for ResetData. Every other member of this class is read through
    /// the type.
    /// </summary>
    [SerializeField] StaticVariableField_For_GazeTest staticVariableField_For_GazeTest;

    [SerializeField] Canvas errorCanvas;


    /// <summary>
    /// Rotation in degrees passed with each GetData call, kept in arrival order.
    /// CreateGazeFollowObjectLocus matches locus angles against it to number them.
    /// </summary>
    List<int> createRot_arr;

    /// <summary>
    /// Mouse samples for the target being approached. Each list is handed to allGazeX/allGazeY and
    /// replaced by a new one when the target count advances.
    /// </summary>
    private List<float> gazeX;
    private List<float> gazeY;
    /// <summary>
    /// One list per target from GetObjectGazeData. The centroid and spread are measured against
    /// StaticVariableField_For_GazeTest.ObjectPos at the same index.
    /// </summary>
    private List<List<float>> objectGazeX;
    private List<List<float>> objectGazeY;
    /// <summary>
    /// Mean offset of the gaze samples from the target position, in screen pixels, one entry per
    /// target.
    /// </summary>
    private List<float> gazeCentroidX;
    private List<float> gazeCentroidY;
    /// <summary>
    /// All mouse samples taken between two target changes, one list per target. These drive
    /// linearity, path length and the trace lines.
    /// </summary>
    private List<List<float>> allGazeX;
    private List<List<float>> allGazeY;
    /// <summary>
    /// Per-target means of allGazeX/allGazeY. CalcRegressionLine uses them as the point its line
    /// passes through.
    /// </summary>
    private List<float> aveX;
    private List<float> aveY;
    /// <summary>
    /// Population standard deviations per axis. They are set to 1 when either axis has no spread.
    /// </summary>
    private List<float> standardDeviationX;
    private List<float> standardDeviationY;
    /// <summary>
    /// Population covariance of x and y per target, divided by the deviations in CalcPl to give a
    /// correlation.
    /// </summary>
    private List<float> afterCovariance;
    /// <summary>
    /// Mean squared distance of the gaze samples from the centroid point. CalcPs takes its square
    /// root.
    /// </summary>
    private List<float> gazeCovariance;
    /// <summary>
    /// Slope and intercept of each target's regression line, filled by CalcRegressionLine.
    /// </summary>
    private List<float> gradient;
    private List<float> intercept;
    /// <summary>
    /// Per-target linearity, stability and accuracy, each averaged into one score and also passed
    /// to graphs, the PDF and the CSV.
    /// </summary>
    private List<float> lList;
    private List<float> sList;
    private List<float> aList;
    /// <summary>
    /// Replaced with the lists built in CalcLineariy and CalcAccuracy.
    /// </summary>
    private List<float> lList_GazeFollow;
    private List<float> aList_GazeFollow;

    /// <summary>
    /// Following data, one list per target from GetData. Entry j of the position lists pairs with
    /// entry j of the gaze lists.
    /// </summary>
    private List<List<float>> objectPosX_list;
    private List<List<float>> objectPosY_list;
    private List<List<float>> objectGazeX_list;
    private List<List<float>> objectGazeY_list;

    /// <summary>
    /// Scratch accumulators shared across the calculation coroutines. Each loop clears the ones it
    /// uses at the start of every target.
    /// </summary>
    [HideInInspector] private float sumGazeCentroidX, sumGazeCentroidY, subX, subY, beforeCovariance, Sd, gameTime, totalDistance, objectSize, minDistance;
    /// <summary>
    /// Running totals. Start zeroes them, so each gaze round sums from 0.
    /// </summary>
    [HideInInspector] private float totalGazeX, totalGazeY, totalL, totalS, totalA, totalD, totalT;
    private int objectCount;
    /// <summary>
    /// calculated makes the gaze calculation start only once and stops sampling. pushStartPos makes
    /// the start position get captured only once.
    /// </summary>
    [HideInInspector] private bool calculated, pushStartPos;
    /// <summary>
    /// Mouse position when the game starts, in screen pixels with z set to 45. It anchors the first
    /// trace segment and the shortest-path distance.
    /// </summary>
    private UnityEngine.Vector3 startMousePos;

    /// <summary>
    /// The direction line ends at the target plus DIRECTIONRATIO + 1 times the centroid offset.
    /// With 3 it is four times the offset long.
    /// </summary>
    private const float DIRECTIONRATIO = 3f;

    /// <summary>
    /// Each of CalcPl, CalcPs, CalcPa, CalcPt and CalcPd adds 1, so one full gaze round leaves 5.
    /// Start resets it.
    /// </summary>
    int doneCount;

    /// <summary>
    /// Following-mode linearity and accuracy, each a mean over targets, set by CalcLineariy and
    /// CalcAccuracy.
    /// </summary>
    float pl_GazeFollow_flo, pa_GazeFollow_flo;
    [HideInInspector] private bool calculatedFollowing_bool;

    /// <summary>
    /// False during the first gaze round in "Both" mode and true after it, so the second round's
    /// end loads another scene. Only Awake clears it, so the Start call between rounds keeps it.
    /// </summary>
    bool finish6Panels_bool = false;

    private void Awake()
    {
        finish6Panels_bool = false;
    }

    /// <summary>
    /// All five factors are 1, so the products leave values unchanged. Several steps apply the same
    /// factor more than once, so any other value would compound.
    /// </summary>
    const float CORRECTIONVALUE_PL = 1f;
    const float CORRECTIONVALUE_PS = 1f;
    const float CORRECTIONVALUE_PA = 1f;
    const float CORRECTIONVALUE_PT = 1f;
    const float CORRECTIONVALUE_PD = 1f;

    private System.Threading.Thread StandardDeviationThread, GazeCentroidThread, TotalDistanceThread, GazeStandardDeviationThread, MinDistanceThread, CalcParamThread, CalcLinearityThread, CalcStabilityThread, CalcAccuratyThread, CalcTimeThread, CalcDistanceThread, LogThread;

    // Start is called before the first frame update
    private void Start()
    {
        // Resets every counter, total and flag and builds new lists. This also serves as the reset
        // between the two gaze rounds in "Both" mode.
        objectCount = 0;
        gameTime = 0;
        totalDistance = 0;
        minDistance = 0;

        totalGazeX = 0;
        totalGazeY = 0;
        totalL = 0;
        totalS = 0;
        totalA = 0;
        totalD = 0;
        totalT = 0;

        pl_GazeFollow_flo = 0f;
        pa_GazeFollow_flo = 0f;

        createRot_arr = new List<int>();

        gazeX = new List<float>();
        gazeY = new List<float>();
        objectGazeX = new List<List<float>>();
        objectGazeY = new List<List<float>>();

        gazeCentroidX = new List<float>();
        gazeCentroidY = new List<float>();
        allGazeX = new List<List<float>>();
        allGazeY = new List<List<float>>();

        standardDeviationX = new List<float>();
        standardDeviationY = new List<float>();
        afterCovariance = new List<float>();
        gazeCovariance = new List<float>();
        aveX = new List<float>();
        aveY = new List<float>();
        gradient = new List<float>();
        intercept = new List<float>();
        lList = new List<float>();
        sList = new List<float>();
        aList = new List<float>();
        lList_GazeFollow = new List<float>();
        aList_GazeFollow = new List<float>();

        objectPosX_list = new List<List<float>>();
        objectPosY_list = new List<List<float>>();
        objectGazeX_list = new List<List<float>>();
        objectGazeY_list = new List<List<float>>();

        calculated = false;
        calculatedFollowing_bool = false;
        pushStartPos = false;
        doneCount = 0;
        // CSV header names for Log, in the same order as the values written below them: Pl, Ps,
        // Pa, Pt, Pd.
        weightsName = new string[] { "Weight_L", "Weight_S", "Weight_A", "Weight_T", "Weight_D" };
        skillsName = new string[] { "Linearity", "Stability", "Accuracy", "Time", "Distance" };
        // Looked up on the same GameObject and used by every result path to draw the charts.
        createGraph = GetComponent<CreateGraph>();
    }

    // Update is called once per frame
    private void Update()
    {
        // Gaze-only mode. Sampling, timing and the start of the calculation are all driven from
        // here.
        if(StaticVariableField_For_GazeTest.PlayMode == "Gaze")
        {
            // Captured on the first frame GameStart is true. The screen-to-world-to-screen round
            // trip at depth 45 keeps the screen x and y and sets z to 45.
            if (!pushStartPos && StaticVariableField_For_GazeTest.GameStart)
            {
                startMousePos = UnityEngine.Input.mousePosition;
                Debug.Log("BeforeStartPos : " + startMousePos.ToString());
                startMousePos.z = 45f;
                startMousePos = MainCamera.ScreenToWorldPoint(startMousePos);
                startMousePos = MainCamera.WorldToScreenPoint(startMousePos);
                Debug.Log("AfterStartPos : " + startMousePos.ToString());
                pushStartPos = true;
            }
            // Game time grows only while the game runs and before the calculation starts. CalcPt
            // divides by it.
            if (!calculated && StaticVariableField_For_GazeTest.GameStart)
            {
                StaticVariableField_For_GazeTest.GameTime += Time.deltaTime;
            }
            // When another component advances ObjectCount, the samples gathered so far become the
            // finished target's list. Example: going from 0 to 1 stores everything since the start
            // as allGazeX[0]. A jump of two in one frame still adds only one list.
            if (objectCount != StaticVariableField_For_GazeTest.ObjectCount && !calculated)
            {
                allGazeX.Add(gazeX);
                allGazeY.Add(gazeY);
                gazeX = new List<float>();
                gazeY = new List<float>();
                objectCount = StaticVariableField_For_GazeTest.ObjectCount;
            }

            // Samples every frame until the local count reaches TOTALOBJECTNUM. The else branch
            // then starts the calculation, which calculated limits to once.
            if (objectCount != StaticVariableField_For_GazeTest.TOTALOBJECTNUM && StaticVariableField_For_GazeTest.GameStart)
            {
                Debug.Log("NotFinish.");
                AddMousePos();
            }
            else if (objectCount == StaticVariableField_For_GazeTest.TOTALOBJECTNUM && !calculated)
            {
                // Started by name, so renaming CalcStart breaks this call without a compile error.
                StartCoroutine("CalcStart");
                calculated = true;
            }

            Debug.Log("ObjectCount : " + objectCount.ToString());
            Debug.Log("StaticVariableField_For_GazeTest.GameStart : " + StaticVariableField_For_GazeTest.GameStart.ToString());
        }


        // Following data is pushed in by GetData, so this only waits for the number of reported
        // targets to equal the total.
        if(StaticVariableField_For_GazeTest.PlayMode == "Following")
        {
            if(!calculatedFollowing_bool && objectGazeX_list.Count == StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING)
            {
                StartCoroutine("CalcStart_Following");
                calculatedFollowing_bool = true;
            }
        }


        // Same sampling as gaze mode, but every gaze step is also gated on calculated, and eye
        // detection is counted per target.
        if(StaticVariableField_For_GazeTest.PlayMode == "Both")
        {
            if (!calculated && !pushStartPos && StaticVariableField_For_GazeTest.GameStart)
            {
                startMousePos = UnityEngine.Input.mousePosition;
                Debug.Log("BeforeStartPos : " + startMousePos.ToString());
                startMousePos.z = 45f;
                startMousePos = MainCamera.ScreenToWorldPoint(startMousePos);
                startMousePos = MainCamera.WorldToScreenPoint(startMousePos);
                Debug.Log("AfterStartPos : " + startMousePos.ToString());
                pushStartPos = true;
            }
            if (!calculated && StaticVariableField_For_GazeTest.GameStart)
            {
                StaticVariableField_For_GazeTest.GameTime += Time.deltaTime;
            }
            if (!calculated && objectCount != StaticVariableField_For_GazeTest.ObjectCount)
            {
                allGazeX.Add(gazeX);
                allGazeY.Add(gazeY);
                gazeX = new List<float>();
                gazeY = new List<float>();

                // Checked once per finished target. Example: with CHEAT_int at 3, the third target
                // finished without detected eyes sets Cheating_bool.
                if (!Exe_Awake.DetectingEyes_bool)
                {
                    StaticVariableField_For_GazeTest.NotDetectingEyes_int++;
                    if(StaticVariableField_For_GazeTest.NotDetectingEyes_int >= StaticVariableField_For_GazeTest.CHEAT_int)
                    {
                        StaticVariableField_For_GazeTest.Cheating_bool = true;
                    }
                }

                objectCount = StaticVariableField_For_GazeTest.ObjectCount;
            }

            if (!calculated && objectCount != StaticVariableField_For_GazeTest.TOTALOBJECTNUM && StaticVariableField_For_GazeTest.GameStart)
            {
                AddMousePos();
            }
            else if(!calculated && objectCount == StaticVariableField_For_GazeTest.TOTALOBJECTNUM)
            {
                // The "Both" variant shows no results itself. It either restarts for a second
                // round or changes scene.
                StartCoroutine("CalcStart_Both_forGaze");
                calculated = true;
            }

            // Independent of the gaze branch above, so both calculations may start in the same
            // frame.
            if(!calculatedFollowing_bool && objectGazeX_list.Count == StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING)
            {
                StartCoroutine("CalcStart_Both_forFollowing");
                calculatedFollowing_bool = true;
            }
        }
    }

    /// <summary>
    /// 視線データの取得
    /// </summary>
    private void AddMousePos()
    {
        // Raw Input.mousePosition, in screen pixels from the bottom-left corner. One sample is
        // taken per frame, so the sample count follows the frame rate.
        gazeX.Add(UnityEngine.Input.mousePosition.x);
        gazeY.Add(UnityEngine.Input.mousePosition.y);
    }
    /// <summary>
    /// 視線重心の算出
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcGazeCentroid()
    {
        // Needs at least objectCount lists in objectGazeX and the same number of ObjectPos
        // entries. Example: samples at x 110 and 130 with the target at x 100 give offsets 10 and
        // 30, so a centroid x of 20. An empty list gives 0/0, which is NaN in float arithmetic.
        for (int i = 0; i < objectCount; i++)
        {
            sumGazeCentroidX = 0;
            sumGazeCentroidY = 0;
            for (int j = 0; j < objectGazeX[i].Count; j++)
            {
                sumGazeCentroidX += objectGazeX[i][j] - StaticVariableField_For_GazeTest.ObjectPos[i].x;
                sumGazeCentroidY += objectGazeY[i][j] - StaticVariableField_For_GazeTest.ObjectPos[i].y;
            }
            gazeCentroidX.Add(sumGazeCentroidX / objectGazeX[i].Count * CORRECTIONVALUE_PS);
            gazeCentroidY.Add(sumGazeCentroidY / objectGazeY[i].Count * CORRECTIONVALUE_PS);
        }
        // All the work happens before this yield. It only makes the caller's yield return wait one
        // frame.
        yield return null;
    }

    /// <summary>
    /// 視点と注視点の標準偏差の算出
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcGazeStandardDeviation()
    {
        // Uses gazeCentroidX/Y, so CalcGazeCentroid must run first. Each sample adds its squared
        // distance to target plus offset. Example: samples 3 and 5 px away give (9 + 25) / 2 = 17.
        for (int i = 0; i < objectCount; i++)
        {
            float sum = 0;
            for (int j = 0; j < objectGazeX[i].Count; j++)
            {
                sum += Mathf.Pow(objectGazeX[i][j] - (StaticVariableField_For_GazeTest.ObjectPos[i].x + gazeCentroidX[i]), 2) + Mathf.Pow(objectGazeY[i][j] - (StaticVariableField_For_GazeTest.ObjectPos[i].y + gazeCentroidY[i]), 2);
            }
            gazeCovariance.Add((1f / objectGazeX[i].Count) * sum);
        }
        yield return null;
    }

    /// <summary>
    /// 共分散の算出
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcStandardDeviation()
    {
        // Computes per-axis means, population deviations (divided by N) and population covariance.
        // Example: x 0, 2 and y 0, 4 give means 1 and 2, deviations 1 and 2 and covariance 2, so
        // CalcPl gets 2 / (1 × 2) = 1. aveX[i] reads the entry just added, which works only
        // because Start leaves these lists empty.
        for (int i = 0; i < objectCount; i++)
        {
            totalGazeX = 0;
            totalGazeY = 0;
            subX = 0;
            subY = 0;
            beforeCovariance = 0;
            for (int j = 0; j < allGazeX[i].Count; j++)
            {
                totalGazeX += allGazeX[i][j];
                totalGazeY += allGazeY[i][j];
            }
            aveX.Add(totalGazeX / allGazeX[i].Count * CORRECTIONVALUE_PL);
            aveY.Add(totalGazeY / allGazeY[i].Count * CORRECTIONVALUE_PL);
            for (int j = 0; j < allGazeX[i].Count; j++)
            {
                subX += Mathf.Pow(allGazeX[i][j] - aveX[i], 2);
                subY += Mathf.Pow(allGazeY[i][j] - aveY[i], 2);
                beforeCovariance += (allGazeX[i][j] - aveX[i]) * (allGazeY[i][j] - aveY[i]) * CORRECTIONVALUE_PL;
            }
            // A zero deviation means every sample shares one x or one y, such as a perfectly
            // horizontal sweep. Setting both deviations to 1 and the covariance to 1×1 makes the
            // ratio in CalcPl equal 1, so that sample counts as fully linear instead of dividing by
            // a zero deviation. Both axes varying with a zero covariance give 0.
            if (subX != 0 && subY != 0)
            {
                standardDeviationX.Add(Mathf.Sqrt((1f / allGazeX[i].Count) * subX));
                standardDeviationY.Add(Mathf.Sqrt((1f / allGazeY[i].Count) * subY));
                afterCovariance.Add((1f / allGazeX[i].Count) * beforeCovariance);
            }
            else
            {
                standardDeviationX.Add(1);
                standardDeviationY.Add(1);
                afterCovariance.Add(standardDeviationX[i] * standardDeviationY[i] * CORRECTIONVALUE_PL);
            }
        }
        yield return null;
    }

    /// <summary>
    /// 合計距離の算出
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcTotalDistance()
    {
        // Adds up the mouse path length inside each target's list. Example: (0,0), (3,4), (3,10)
        // add 5 + 6 = 11. The jump from one list's last sample to the next list's first is not
        // counted.
        for (int i = 0; i < StaticVariableField_For_GazeTest.TOTALOBJECTNUM; i++)
        {
            float sum = 0f;
            for (int j = 1; j < allGazeX[i].Count; j++)
            {
                sum += Mathf.Sqrt(Mathf.Pow(allGazeX[i][j] - allGazeX[i][j - 1], 2) + Mathf.Pow(allGazeY[i][j] - allGazeY[i][j - 1], 2));
            }
            totalDistance += sum;
            Debug.Log("TotalDistance : " + totalDistance.ToString());
        }
        yield return null;
    }

    /// <summary>
    /// 最短距離の算出
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcMinDistance()
    {
        // Distance from the start position to the first target, plus each gap between consecutive
        // targets. The sum stays local and only reaches the debug log.
        float sum = Mathf.Sqrt(Mathf.Pow(StaticVariableField_For_GazeTest.ObjectPos[0].x - startMousePos.x, 2) + Mathf.Pow(StaticVariableField_For_GazeTest.ObjectPos[0].y - startMousePos.y, 2));
        Debug.Log("マウス位置 : " + startMousePos.ToString());

        for (int i = 1; i < StaticVariableField_For_GazeTest.ObjectPos.Count; i++)
        {
            Debug.Log("オブジェクト[" + i.ToString() + "] : " + StaticVariableField_For_GazeTest.ObjectPos[i].ToString());
        }

        for (int i = 1; i < StaticVariableField_For_GazeTest.TOTALOBJECTNUM; i++)
        {
            sum += Mathf.Sqrt(Mathf.Pow(StaticVariableField_For_GazeTest.ObjectPos[i].x - StaticVariableField_For_GazeTest.ObjectPos[i - 1].x, 2) + Mathf.Pow(StaticVariableField_For_GazeTest.ObjectPos[i].y - StaticVariableField_For_GazeTest.ObjectPos[i - 1].y, 2));
            Debug.Log("MinDistance : " + sum.ToString());
        }
        yield return null;
    }

    /// <summary>
    /// 直線性Plの算出
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcPl()
    {
        // The ratio is Pearson's r for each target's gaze. Its absolute value is capped at 1 and
        // averaged, so direction does not matter. Example: r of 0.9 and −0.5 give (0.9 + 0.5) / 2
        // = 0.7.
        for (int i = 0; i < objectCount; i++)
        {
            lList.Add((afterCovariance[i] / (standardDeviationX[i] * standardDeviationY[i])) * CORRECTIONVALUE_PL);
        }
        for (int i = 0; i < lList.Count; i++)
        {
            float sum = Mathf.Abs(lList[i]) * CORRECTIONVALUE_PL;
            if (sum >= 1) { sum = 1; }
            totalL += sum;
        }
        float sumSeikaList = totalL / lList.Count * CORRECTIONVALUE_PL;
        if(sumSeikaList >= 1) { sumSeikaList = 1; }
        StaticVariableField_For_GazeTest.Pl = sumSeikaList;
        doneCount++;
        yield return null;
    }

    /// <summary>
    /// 安定性Psの算出
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcPs()
    {
        // Half the object size, used as the target radius by CalcPs and CalcPa.
        objectSize = StaticVariableField_For_GazeTest.ObjectSize / 2;

        for (int i = 0; i < objectCount; i++)
        {
            // Square root of the mean squared distance to the centroid, that is an RMS spread in
            // pixels.
            Sd = Mathf.Sqrt(Math.Abs(gazeCovariance[i])) * CORRECTIONVALUE_PS;
            Debug.Log("Sd" + i.ToString() + " : " + Sd.ToString());
            // s = (radius − spread) / radius. Example: radius 50 and spread 10 give 0.8. Nothing
            // clamps it from below, so a spread wider than the radius gives a negative s.
            // CreateGazeCentroidObject also reads sList for marker size.
            sList.Add(((objectSize - Sd) / objectSize) * CORRECTIONVALUE_PS);
        }
        for (int i = 0; i < sList.Count; i++)
        {
            float sum = sList[i] * CORRECTIONVALUE_PS;
            if (sum >= 1) { sum = 1; }
            totalS += sum;
            Debug.Log(i.ToString() + "番目 s : " + sList[i].ToString());
        }
        float sumSeikaList = totalS / sList.Count * CORRECTIONVALUE_PS;
        if (sumSeikaList >= 1) { sumSeikaList = 1; }
        StaticVariableField_For_GazeTest.Ps = sumSeikaList;
        Debug.Log("Ps : " + StaticVariableField_For_GazeTest.Ps.ToString());
        doneCount++;
        yield return null;
    }

    /// <summary>
    /// 正確性Paの算出
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcPa()
    {
        objectSize = StaticVariableField_For_GazeTest.ObjectSize / 2;

        for (int i = 0; i < objectCount; i++)
        {
            // Accuracy is how far inside the radius the centroid lies. Example: radius 50 and
            // centroid (30, 40) is exactly 50 away, giving 0, which is kept. Any farther gives a
            // negative value, which is stored as 0.01.
            float sum = (objectSize - Mathf.Sqrt(Mathf.Pow(gazeCentroidX[i], 2) + Mathf.Pow(gazeCentroidY[i], 2))) / objectSize;
            if (sum < 0) { sum = 0.01f; }
            aList.Add(sum);
        }
        for (int i = 0; i < aList.Count; i++)
        {
            float sum = aList[i] * CORRECTIONVALUE_PA;
            if (sum >= 1) { sum = 1; }
            totalA += sum;
            Debug.Log(i.ToString() + "番目 a: " + aList[i].ToString());
        }
        float sumSeikaList = totalA / aList.Count * CORRECTIONVALUE_PA;
        if (sumSeikaList >= 1) { sumSeikaList = 1; }
        StaticVariableField_For_GazeTest.Pa = sumSeikaList;
        Debug.Log("Pa : " + StaticVariableField_For_GazeTest.Pa.ToString());
        doneCount++;
        yield return null;
    }

    /// <summary>
    /// 能率性Ptの算出
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcPt()
    {
        // Pt = 1.2 × target count ÷ seconds, capped at 1. Example: with 15 targets, 18 s or less
        // scores 1 and 36 s scores 0.5.
        float sumSeikaList = ((1.2f * StaticVariableField_For_GazeTest.TOTALOBJECTNUM) / StaticVariableField_For_GazeTest.GameTime) * CORRECTIONVALUE_PT;
        if (sumSeikaList >= 1) { sumSeikaList = 1; }
        StaticVariableField_For_GazeTest.Pt = sumSeikaList;
        Debug.Log("Pt : " + StaticVariableField_For_GazeTest.Pt.ToString());
        doneCount++;
        yield return null;
    }

    /// <summary>
    /// 行動距離の適切性Pdの算出
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcPd()
    {
        // The shortest path is taken as start-to-first-target plus ObjectDistance for each
        // following gap, and Pd is that over the mouse path length. Example: 15 targets, gap 200
        // and first leg 100 give 2900, and a path of 5800 gives 0.5. minDistance is added to with
        // +=, so it relies on Start having zeroed it.
        float firstToMousePos = Mathf.Sqrt(Mathf.Pow(StaticVariableField_For_GazeTest.ObjectPos[0].x - startMousePos.x, 2) + Mathf.Pow(StaticVariableField_For_GazeTest.ObjectPos[0].y - startMousePos.y, 2));

        for (int i = 0; i < StaticVariableField_For_GazeTest.TOTALOBJECTNUM - 1; i++)
        {
            minDistance += StaticVariableField_For_GazeTest.ObjectDistance;
        }
        minDistance += firstToMousePos;
        float sumSeikaList = (minDistance / totalDistance) * CORRECTIONVALUE_PD;
        if (sumSeikaList >= 1) { sumSeikaList = 1; }
        StaticVariableField_For_GazeTest.Pd = sumSeikaList;
        Debug.Log("MinDis : " + minDistance.ToString() + ", TotalDis : " + totalDistance.ToString());
        Debug.Log("Pd : " + StaticVariableField_For_GazeTest.Pd.ToString());
        doneCount++;
        yield return null;
    }

    /// <summary>
    /// 検査の計算
    /// </summary>
    private void CalcParam()
    {
        // Only writes the five scores to the debug log.
        Debug.Log("Pl : " + StaticVariableField_For_GazeTest.Pl.ToString() + ", Ps : " + StaticVariableField_For_GazeTest.Ps.ToString() + ", Pa : " + StaticVariableField_For_GazeTest.Pa.ToString() + ", Pd : " + StaticVariableField_For_GazeTest.Pd.ToString() + ", Pt : " + StaticVariableField_For_GazeTest.Pt.ToString());
    }

    /// <summary>
    /// 回帰直線の算出
    /// </summary>
    private void CalcRegressionLine()
    {
        // One line per entry in lList. It reads allGazeX, aveX/aveY and the deviations at the same
        // index, so the gaze statistics must already be computed. It then draws the trace and
        // centroid markers through the two calls below.
        for (int i = 0; i < lList.Count; i++)
        {
            // This is the least-squares line built from r. The slope is b = r·sdY/sdX and the
            // intercept is meanY − b·meanX. Example: r = 0.5, sdY = 20 and sdX = 40 give b = 0.25.
            // The line is drawn only between the smallest and largest x that was looked at.
            // A gaze that holds one x or one y has the placeholder deviations: its line is flat.
            gradient.Add(allGazeX[i].Min() == allGazeX[i].Max() || allGazeY[i].Min() == allGazeY[i].Max() ? 0 : lList[i] * (standardDeviationY[i] / standardDeviationX[i]));
            // Makes the line pass through the mean gaze point (aveX, aveY).
            intercept.Add(aveY[i] - (gradient[i] * aveX[i]));
            float minGazeX = allGazeX[i].Min();
            float maxGazeX = allGazeX[i].Max();
            float minGazeY;
            float maxGazeY;
            // The y values of the line at the leftmost and rightmost sample, which become its two
            // end points.
            minGazeY = intercept[i] + (gradient[i] * minGazeX);
            maxGazeY = intercept[i] + (gradient[i] * maxGazeX);
            UnityEngine.Vector3[] pos = new UnityEngine.Vector3[2];
            UnityEngine.Vector3 localPos;
            localPos = new UnityEngine.Vector3(0f, 0f, 0f);
            // Projects each screen point onto the canvas plane through MainCamera to get world
            // positions.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(MainCanvas, new Vector2(minGazeX, minGazeY), MainCamera, out localPos);
            pos[0] = new UnityEngine.Vector3(localPos.x, localPos.y, 0f);
            RectTransformUtility.ScreenPointToWorldPointInRectangle(MainCanvas, new Vector2(maxGazeX, maxGazeY), MainCamera, out localPos);
            pos[1] = new UnityEngine.Vector3(localPos.x, localPos.y, 0f);
            GameObject regressionLineObjectClone = Instantiate(RegressionLineObject, pos[0], Quaternion.identity);
            // Setting transform.parent keeps the world position, so the local position is set
            // again right after.
            regressionLineObjectClone.transform.parent = MainCanvas.transform;
            regressionLineObjectClone.transform.localPosition = pos[0];
            LineRenderer regressionLineLineRenderer = regressionLineObjectClone.GetComponent<LineRenderer>();
            regressionLineLineRenderer.positionCount = pos.Length;
            regressionLineLineRenderer.SetPositions(pos);
            regressionLineLineRenderer.startWidth = 0.01f;
            regressionLineLineRenderer.endWidth = 0.01f;
        }
        CreateGazeLine();
        CreateGazeCentroidObject();
    }

    /// <summary>
    /// 視線重心が視線のどの位置にあるのか表示する
    /// </summary>
    private void CreateGazeCentroidObject()
    {
        // Places a centroid marker, a stability marker and a direction line for each of
        // TOTALOBJECTNUM targets, so gazeCentroidX, sList and ObjectPos must each hold that many
        // entries.
        UnityEngine.Vector3 position;
        // Screen positions start at the bottom-left corner. Subtracting half the canvas size
        // measures them from the canvas centre. Example: a 1920 × 1080 canvas, target (960, 540)
        // and centroid (10, −20) give local (10, −20).
        Vector2 GazeCanvasMiddlePos = GazeTraceCanvas.GetComponent<RectTransform>().sizeDelta / 2;

        float scharWidth = Screen.width;
        float scharHeight = Screen.height;
        float size;

        // Marker scale follows screen width. Example: a width of 1920 gives 1920 / 920 × 0.8 ≈
        // 1.67.
        float defaultSize = scharWidth / 920 * 0.8f;

        Debug.Log("DefaultSize : " + defaultSize.ToString());

        for (int i = 0; i < StaticVariableField_For_GazeTest.TOTALOBJECTNUM; i++)
        {
            position = new Vector3(gazeCentroidX[i] + StaticVariableField_For_GazeTest.ObjectPos[i].x - GazeCanvasMiddlePos.x, gazeCentroidY[i] + StaticVariableField_For_GazeTest.ObjectPos[i].y - GazeCanvasMiddlePos.y, 0f);
            Debug.Log("CentroidPos : " + position.ToString());
            GameObject GazeCentroidObjectClone = Instantiate(GazeCentroidObject, position, Quaternion.identity);


            GameObject StabilityObjectClone = Instantiate(StabilityObject, position, Quaternion.identity);
            // The stability ring shrinks as s rises. s = 1 gives size 0, s = 0.8 gives 0.3 ×
            // defaultSize, and a negative s makes it larger than 1.5 × defaultSize.
            size = (1.5f - sList[i] * 1.5f) * defaultSize;
            // Parented before localPosition is set, so position is taken relative to
            // GazeTraceCanvas.
            StabilityObjectClone.transform.parent = GazeTraceCanvas.transform;
            StabilityObjectClone.transform.localScale = new UnityEngine.Vector3(size, size, size);
            StabilityObjectClone.transform.localPosition = position;

            GazeCentroidObjectClone.transform.parent = GazeTraceCanvas.transform;
            GazeCentroidObjectClone.transform.localPosition = position;
            GazeCentroidObjectClone.transform.localScale = new UnityEngine.Vector3(defaultSize, defaultSize, defaultSize);


            //向きの線
            GameObject GazeCentroidDirectionObjectClone = Instantiate(GazeCentroidDirectionObject, StaticVariableField_For_GazeTest.ObjectPos[i], Quaternion.identity);
            UnityEngine.Vector3[] pos = new Vector3[2];
            // Both points sit 44.9 units from the camera when converted, just nearer than the 45
            // used for the start position.
            pos[0] = new Vector3(StaticVariableField_For_GazeTest.ObjectPos[i].x, StaticVariableField_For_GazeTest.ObjectPos[i].y, 44.9f);
            pos[1] = new Vector3(gazeCentroidX[i] + StaticVariableField_For_GazeTest.ObjectPos[i].x, gazeCentroidY[i] + StaticVariableField_For_GazeTest.ObjectPos[i].y, 44.9f);
            Debug.Log("pos[0] : " + pos[0].ToString());
            Debug.Log("pos[1] : " + pos[1].ToString());
            pos[0] = MainCamera.ScreenToWorldPoint(pos[0]);
            pos[1] = MainCamera.ScreenToWorldPoint(pos[1]);
            Debug.Log("Apos[0] : " + pos[0].ToString());
            Debug.Log("Apos[1] : " + pos[1].ToString());
            // a and c are the slope and intercept of the line through the two world points. x is
            // pushed DIRECTIONRATIO times further along and y is recomputed on that line. Example:
            // x 0 → 1 becomes 0 → 4.
            float a = (pos[1].y - pos[0].y) / (pos[1].x - pos[0].x);
            float c = (pos[1].x * pos[0].y - pos[0].x * pos[1].y) / (pos[1].x - pos[0].x);
            pos[1].x = pos[1].x + (pos[1].x - pos[0].x) * DIRECTIONRATIO;
            pos[1].y = a * pos[1].x + c;
            Debug.Log("倍率をかけたpos[1] : " + pos[1].ToString());
            LineRenderer regressionLineLineRenderer = GazeCentroidDirectionObjectClone.GetComponent<LineRenderer>();
            regressionLineLineRenderer.positionCount = pos.Length;
            regressionLineLineRenderer.SetPositions(pos);

            // A copy of the direction line, shifted along x by the heat-map camera's x position
            // and moved to its own layer.
            GameObject GazeCentroidDirectionObjectClone_HeatMap = Instantiate(GazeCentroidDirectionObjectClone, 
                new Vector3(GazeCentroidDirectionObjectClone.transform.position.x + pdfforHeatMapCamera.transform.position.x, 
                GazeCentroidDirectionObjectClone.transform.position.y, GazeCentroidDirectionObjectClone.transform.position.z), GazeCentroidDirectionObjectClone.transform.rotation);
            GazeCentroidDirectionObjectClone_HeatMap.layer = 11;
            LineRenderer regressionLineLineRenderer_HeatMap = GazeCentroidDirectionObjectClone_HeatMap.GetComponent<LineRenderer>();
            regressionLineLineRenderer_HeatMap.positionCount = pos.Length;
            
            // The points are shifted by the same x as the copy, so the line keeps its place
            // relative to the shifted view.
            pos[0].x += pdfforHeatMapCamera.transform.position.x;
            pos[1].x += pdfforHeatMapCamera.transform.position.x;
            regressionLineLineRenderer_HeatMap.SetPositions(pos);
        }

        // Hides every marker just built by disabling their canvas.
        GazeTraceCanvas.enabled = false;
    }

    /// <summary>
    /// 視線の動きをトレースする
    /// </summary>
    private void CreateGazeLine()
    {
        // Draws one segment per target. The first runs from the start position to the last sample
        // of target 0, and each later one links the last samples of consecutive targets. Every
        // allGazeX list must therefore be non-empty.
        UnityEngine.Vector3[] pos = new UnityEngine.Vector3[2];
        UnityEngine.Vector3 localPos;
        localPos = new UnityEngine.Vector3(0f, 0f, 0f);
        //1番目の視線
        float firstGazeX = startMousePos.x;
        float firstGazeY = startMousePos.y;
        float minGazeX = allGazeX[0][allGazeX[0].Count - 1];
        float minGazeY = allGazeY[0][allGazeY[0].Count - 1];

        RectTransformUtility.ScreenPointToWorldPointInRectangle(MainCanvas, new Vector2(firstGazeX, firstGazeY), MainCamera, out localPos);
        pos[0] = new UnityEngine.Vector3(localPos.x, localPos.y, 0f);
        RectTransformUtility.ScreenPointToWorldPointInRectangle(MainCanvas, new Vector2(minGazeX, minGazeY), MainCamera, out localPos);
        pos[1] = new UnityEngine.Vector3(localPos.x, localPos.y, 0f);
        GameObject GazeObjectClone = Instantiate(EmptyObject, pos[0], Quaternion.identity);
        GazeObjectClone.transform.parent = MainCanvas.transform;
        GazeObjectClone.transform.localPosition = pos[0];
        LineRenderer GazeLineLineRenderer = GazeObjectClone.GetComponent<LineRenderer>();
        GazeLineLineRenderer.positionCount = pos.Length;
        GazeLineLineRenderer.SetPositions(pos);
        GazeLineLineRenderer.startWidth = 0.1f;
        GazeLineLineRenderer.endWidth = 0.1f;
        // Start marker at the first segment's start, turned 90° about x.
        GameObject startLineObject = Instantiate(startPosObject, pos[0], Quaternion.identity);
        startLineObject.transform.eulerAngles = new UnityEngine.Vector3(90, 0, 0);

        //2番目以降の視線
        for (int i = 1; i < lList.Count; i++)
        {
            firstGazeX = allGazeX[i - 1][allGazeX[i - 1].Count - 1];
            firstGazeY = allGazeY[i - 1][allGazeY[i - 1].Count - 1];
            minGazeX = allGazeX[i][allGazeX[i].Count - 1];
            minGazeY = allGazeY[i][allGazeY[i].Count - 1];

            RectTransformUtility.ScreenPointToWorldPointInRectangle(MainCanvas, new Vector2(firstGazeX, firstGazeY), MainCamera, out localPos);
            pos[0] = new UnityEngine.Vector3(localPos.x, localPos.y, 0f);
            RectTransformUtility.ScreenPointToWorldPointInRectangle(MainCanvas, new Vector2(minGazeX, minGazeY), MainCamera, out localPos);
            pos[1] = new UnityEngine.Vector3(localPos.x, localPos.y, 0f);
            GameObject sGazeObjectClone = Instantiate(EmptyObject, pos[0], Quaternion.identity);
            sGazeObjectClone.transform.parent = MainCanvas.transform;
            sGazeObjectClone.transform.localPosition = pos[0];
            LineRenderer sGazeLineRenderer = sGazeObjectClone.GetComponent<LineRenderer>();
            sGazeLineRenderer.positionCount = pos.Length;
            sGazeLineRenderer.SetPositions(pos);
            sGazeLineRenderer.startWidth = 0.1f;
            sGazeLineRenderer.endWidth = 0.1f;
        }

        //最後の視線データの終点
        GameObject goalLineObject = Instantiate(goalPosObject, pos[1], Quaternion.identity);
        goalLineObject.transform.eulerAngles = new UnityEngine.Vector3(90, 0, 0);
    }

    /// <summary>
    /// 計算した各値をLogに記述
    /// </summary>
    private void Log()
    {
        // Skips the upload in "Both" mode, so only the single-mode gaze result is posted.
        if (StaticVariableField_For_GazeTest.PlayMode != "Both")
        {
            StartCoroutine("SendToServer");
        }

        Debug.Log("LogWrite...");

        System.Text.Encoding enc;

        //フォルダがなかったら生成する
        try
        {
            // The paths are relative to the working directory. The finally block creates the
            // GazeTest subfolder even if creating the parent throws, though that exception still
            // propagates.
            string path1 = ".\\YOUR_RECORD";
            if (!Directory.Exists(path1))
            {
                Directory.CreateDirectory(path1);
            }
        }
        finally
        {
            string path = ".\\YOUR_RECORD\\GazeTest";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        enc = System.Text.Encoding.GetEncoding("UTF-8");
        ///現在日時をcsvファイルのファイル名にする
        nowDate = System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
        // The file name has second resolution, and append mode is on, so two writes in the same
        // second share one file.
        StreamWriter recordLispWriter1 = new StreamWriter(".\\YOUR_RECORD\\GazeTest\\Gaze_" + nowDate + ".csv", true, enc);

        try
        {
            //Weights
            recordLispWriter1.WriteLine("Weights");
            for (int i = 0; i < weightsName.Length; i++)
            {
                if (i != weightsName.Length - 1)
                {
                    recordLispWriter1.Write(weightsName[i]);
                    recordLispWriter1.Write(",");
                }
                else
                {
                    recordLispWriter1.WriteLine(weightsName[i]);
                }
            }
            // Fixed weights in L, S, A, T, D order. They sum to 100, so all-perfect scores give a
            // total of 100.
            recordLispWriter1.Write((5f).ToString("N1"));
            recordLispWriter1.Write(",");
            recordLispWriter1.Write((25f).ToString("N1"));
            recordLispWriter1.Write(",");
            recordLispWriter1.Write((25f).ToString("N1"));
            recordLispWriter1.Write(",");
            recordLispWriter1.Write((10f).ToString("N1"));
            recordLispWriter1.Write(",");
            recordLispWriter1.WriteLine((35f).ToString("N1"));
            
            //Skills
            recordLispWriter1.WriteLine("Skills");
            for (int i = 0; i < skillsName.Length; i++)
            {
                if (i != skillsName.Length - 1)
                {
                    recordLispWriter1.Write(skillsName[i]);
                    recordLispWriter1.Write(",");
                }
                else
                {
                    recordLispWriter1.WriteLine(skillsName[i]);
                }
            }
            // Raw 0–1 scores, in the same order as the weights.
            recordLispWriter1.Write(StaticVariableField_For_GazeTest.Pl.ToString());
            recordLispWriter1.Write(",");
            recordLispWriter1.Write(StaticVariableField_For_GazeTest.Ps.ToString());
            recordLispWriter1.Write(",");
            recordLispWriter1.Write(StaticVariableField_For_GazeTest.Pa.ToString());
            recordLispWriter1.Write(",");
            recordLispWriter1.Write(StaticVariableField_For_GazeTest.Pt.ToString());
            recordLispWriter1.Write(",");
            recordLispWriter1.WriteLine(StaticVariableField_For_GazeTest.Pd.ToString());
            
            //Calculation
            recordLispWriter1.WriteLine("Calculation");
            recordLispWriter1.Write("Linearity");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("Stability");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("Accuracy");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("Time");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("Distance");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("TotalScore");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("minDistance[px]");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("minClearTime");
            recordLispWriter1.Write(",");
            recordLispWriter1.WriteLine("ObjectSize[px]");
            // Weighted scores. Example: Pl 1, Ps 0.8, Pa 0.6, Pt 1 and Pd 0.5 give 5 + 20 + 15 +
            // 10 + 17.5 = 67.5 for TotalScore.
            recordLispWriter1.Write((StaticVariableField_For_GazeTest.Pl * 5f).ToString("N2"));
            recordLispWriter1.Write(",");
            recordLispWriter1.Write((StaticVariableField_For_GazeTest.Ps * 25f).ToString("N2"));
            recordLispWriter1.Write(",");
            recordLispWriter1.Write((StaticVariableField_For_GazeTest.Pa * 25f).ToString("N2"));
            recordLispWriter1.Write(",");
            recordLispWriter1.Write((StaticVariableField_For_GazeTest.Pt * 10f).ToString("N2"));
            recordLispWriter1.Write(",");
            recordLispWriter1.Write((StaticVariableField_For_GazeTest.Pd * 35f).ToString("N2"));
            recordLispWriter1.Write(",");
            recordLispWriter1.Write((StaticVariableField_For_GazeTest.Pl * 5f
                + StaticVariableField_For_GazeTest.Ps * 25f
                + StaticVariableField_For_GazeTest.Pa * 25f
                + StaticVariableField_For_GazeTest.Pt * 10f
                + StaticVariableField_For_GazeTest.Pd * 35f).ToString("N2"));
            recordLispWriter1.Write(",");
            // Pd × path length equals the shortest-path minDistance whenever Pd was below its cap.
            recordLispWriter1.Write((StaticVariableField_For_GazeTest.Pd * totalDistance).ToString());
            recordLispWriter1.Write(",");
            // Pt × time equals 1.2 × TOTALOBJECTNUM whenever Pt was below its cap. For 15 targets
            // that is 18.
            recordLispWriter1.Write((StaticVariableField_For_GazeTest.Pt * StaticVariableField_For_GazeTest.GameTime).ToString());
            recordLispWriter1.Write(",");
            // Target radius, the same half size used by CalcPs and CalcPa.
            recordLispWriter1.WriteLine((StaticVariableField_For_GazeTest.ObjectSize / 2f).ToString());

            //Data
            recordLispWriter1.WriteLine("Data");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("Linearity");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("Stability");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("Accuracy");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("ObjectPosX[px]");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("ObjectPosY[px]");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("GazeCentroidX[px]");
            recordLispWriter1.Write(",");
            recordLispWriter1.WriteLine("GazeCentroidY[px]");
            // One row per target. The centroid columns are absolute screen positions, target plus
            // offset.
            for (int i = 0; i < lList.Count; i++)
            {
                recordLispWriter1.Write("Object_" + (i + 1).ToString());
                recordLispWriter1.Write(",");
                recordLispWriter1.Write(lList[i].ToString());
                recordLispWriter1.Write(",");
                recordLispWriter1.Write(sList[i].ToString());
                recordLispWriter1.Write(",");
                recordLispWriter1.Write(aList[i].ToString());
                recordLispWriter1.Write(",");
                recordLispWriter1.Write(StaticVariableField_For_GazeTest.ObjectPos[i].x.ToString());
                recordLispWriter1.Write(",");
                recordLispWriter1.Write(StaticVariableField_For_GazeTest.ObjectPos[i].y.ToString());
                recordLispWriter1.Write(",");
                recordLispWriter1.Write((StaticVariableField_For_GazeTest.ObjectPos[i].x + gazeCentroidX[i]).ToString());
                recordLispWriter1.Write(",");
                recordLispWriter1.WriteLine((StaticVariableField_For_GazeTest.ObjectPos[i].y + gazeCentroidY[i]).ToString());
            }

            // オブジェクト位置, 注視位置
            recordLispWriter1.WriteLine("GazePosition");
            recordLispWriter1.Write("ObjectNum");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("PosX");
            recordLispWriter1.Write(",");
            recordLispWriter1.WriteLine("PosY");
            // O_ rows list the mouse samples from allGazeX, and G_ rows list the gaze samples from
            // GetObjectGazeData. objectGazeX needs an entry for every index here.
            for (int i = 0; i < allGazeX.Count; i++)
            {
                for(int j = 0; j < allGazeX[i].Count; j++)
                {
                    recordLispWriter1.Write("O_" + (i + 1));
                    recordLispWriter1.Write(",");
                    recordLispWriter1.Write(allGazeX[i][j].ToString());
                    recordLispWriter1.Write(",");
                    recordLispWriter1.WriteLine(allGazeY[i][j].ToString());
                }


                for (int j = 0; j < objectGazeX[i].Count; j++)
                {
                    recordLispWriter1.Write("G_" + (i + 1));
                    recordLispWriter1.Write(",");
                    recordLispWriter1.Write(objectGazeX[i][j].ToString());
                    recordLispWriter1.Write(",");
                    recordLispWriter1.WriteLine(objectGazeY[i][j].ToString());
                }

            }
        }
        catch
        {
            Debug.Log("Log Write Error");
        }
        finally
        {
            recordLispWriter1.Flush();
            recordLispWriter1.Close();
        }
    }

    /// <summary>
    /// Order matters: the centroid feeds the gaze spread and Pa, the deviations feed Pl, and the
    /// path length feeds Pd. Each step yields one frame. CalcRegressionLine also draws the trace
    /// and the centroid markers.
    /// </summary>
    private IEnumerator CalcStart()
    {
        yield return CalcGazeCentroid();
        yield return CalcTotalDistance();
        yield return CalcStandardDeviation();
        yield return CalcGazeStandardDeviation();
        yield return CalcPl();
        yield return CalcPs();
        yield return CalcPa();
        yield return CalcPd();
        yield return CalcPt();

        CalcRegressionLine();
        Log();
        // Set before the fade starts, which lets other components react while the results are
        // being prepared.
        StaticVariableField_For_GazeTest.GameEnd = true;
        yield return StartFadeOut();
        paramImage.SetActive(true);
        chartImage.SetActive(true);
        shortCut_txt.SetActive(true);
        BackgroundImageObject.SetActive(true);
        fadeImage_image.transform.SetAsLastSibling();
        BGMObject.GetComponent<BGMController>().BGMChange();
        ModeNameText.text = "- 注視 -";
        yield return StartFadeIn();

        // The chart takes scores scaled to 0–10 in Ps, Pa, Pd, Pt, Pl order, which differs from
        // the CSV order.
        createGraph.MakeParamGraph(new float[] { StaticVariableField_For_GazeTest.Ps * 10f, StaticVariableField_For_GazeTest.Pa * 10f, StaticVariableField_For_GazeTest.Pd * 10f, StaticVariableField_For_GazeTest.Pt * 10f, StaticVariableField_For_GazeTest.Pl * 10f });
        createGraph.MakeGraphLine(lList, sList, aList);
        CreateObject.GetComponent<CreateTarget>().CreatedResultTargetObject();
        pdfCreate.GeneratePDF(lList, sList, aList);
    }

    private IEnumerator SendToServer()
    {
        // Posts the scores as form fields, together with the screen size, the OS user name and the
        // machine name.
        string server_url = SERVER_URL;
        // フォームの作成
        Dictionary<string, string> postHeader = new Dictionary<string, string>();
        WWWForm form = new WWWForm();

        // The timestamp uses the MM/dd/yyyy format, not the yyyyMMdd file-name format.
        string date = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
        string version = VERSION;
        string scharWidth = Screen.width.ToString();
        string scharHeight = Screen.height.ToString();
        string userName = Environment.UserName;
        string computerName = Environment.MachineName;
        string linearityValue = StaticVariableField_For_GazeTest.Pl.ToString("N3");
        string stabilityValue = StaticVariableField_For_GazeTest.Ps.ToString("N3");
        string accuracyValue = StaticVariableField_For_GazeTest.Pa.ToString("N3");
        string timeValue = StaticVariableField_For_GazeTest.Pt.ToString("N3");
        string distanceValue = StaticVariableField_For_GazeTest.Pd.ToString("N3");
        string totalScoreValue = ((StaticVariableField_For_GazeTest.Pl * 5f
                + StaticVariableField_For_GazeTest.Ps * 25f
                + StaticVariableField_For_GazeTest.Pa * 25f
                + StaticVariableField_For_GazeTest.Pt * 10f
                + StaticVariableField_For_GazeTest.Pd * 35f).ToString("N3"));
        string objectNumValue = StaticVariableField_For_GazeTest.TOTALOBJECTNUM.ToString();

        postHeader.Add("Date", date);
        postHeader.Add("Version", version);
        postHeader.Add("ScreenWidth", scharWidth);
        postHeader.Add("ScreenHeight", scharHeight);
        postHeader.Add("UserName", userName);
        postHeader.Add("ComputerName", computerName);
        postHeader.Add("Linearity", linearityValue);
        postHeader.Add("Stability", stabilityValue);
        postHeader.Add("Accuracy", accuracyValue);
        postHeader.Add("Time", timeValue);
        postHeader.Add("Distance", distanceValue);
        postHeader.Add("TotalScore", totalScoreValue);
        postHeader.Add("ObjectNum", objectNumValue);




        foreach (KeyValuePair<string, string> post_arg in postHeader)
        {
            form.AddField(post_arg.Key, post_arg.Value);
            Debug.Log("key : " + post_arg.Key + "value : " + post_arg.Value);
        }

        UnityWebRequest www = UnityWebRequest.Post(server_url, form);

        // Waits for the request to finish. An error is only logged, and the request is disposed
        // either way.
        yield return www.Send();

        if (www.error != null)
        {
            Debug.Log("error : " + www.error);
        }

        Debug.Log("Sended.");
        www.Dispose();
    }

    /// <summary>
    /// Shows the finish text and sound, waits 1 s, raises the overlay alpha with elapsed time for
    /// about 1 s, then sets FadeEnabled, clears the text and waits 1 s more.
    /// </summary>
    private IEnumerator StartFadeOut()
    {
        float time = 0;
        float alfa = 0;
        finishText_tmtxt.text = "終了！";
        finishSE_aSource.Play();
        yield return new WaitForSeconds(1f);
        while (true)
        {
            alfa = time;
            fadeImage_image.color = new Color(0, 0, 0, alfa);
            time += Time.deltaTime;

            // Waits one frame's duration per step, so the ramp follows real time rather than the
            // frame count.
            yield return new WaitForSeconds(Time.deltaTime);
            if (time >= 1)
            {
                StaticVariableField_For_GazeTest.FadeEnabled = true;
                finishText_tmtxt.text = "";
                yield return new WaitForSeconds(1);
                break;
            }
        }
    }

    /// <summary>
    /// The reverse of StartFadeOut: alpha falls from 1 for about 1 s, then FadeEnabled is cleared
    /// and it waits 1 s.
    /// </summary>
    private IEnumerator StartFadeIn()
    {
        float time = 0;
        float alfa = 1;
        while (true)
        {
            alfa = 1 - time;
            fadeImage_image.color = new Color(0, 0, 0, alfa);
            time += Time.deltaTime;

            yield return new WaitForSeconds(Time.deltaTime);
            if (time >= 1)
            {
                StaticVariableField_For_GazeTest.FadeEnabled = false;
                yield return new WaitForSeconds(1);
                break;
            }
        }
    }

    private string[] weightsName;
    private string[] skillsName;

    private CreateGraph createGraph;

    /// <summary>
    /// Set by Log and used only for the gaze CSV file name.
    /// </summary>
    private string nowDate;

    private const string SERVER_URL = "https://www.gaze-results.example/eyemot/research/GazeTestGame/";
    private const string SERVER_URL_FOR_EXPERIMENT = "https://www.gaze-results.example/eyemot/research/GazeTestGame/ExperimentData/";
    /// <summary>
    /// Sent with each upload as the Version field.
    /// </summary>
    private const string VERSION = "ver. 0.02";

    /// <summary>
    /// 注視操作用
    /// </summary>
    /// <param name="eyeX"></param>
    /// <param name="eyeY"></param>
    public void GetObjectGazeData(List<float> eyeX, List<float> eyeY)
    {
        // Stores the caller's lists as given. Calls must arrive in target order, since index i is
        // paired with ObjectPos[i] and allGazeX[i].
        objectGazeX.Add(eyeX);
        objectGazeY.Add(eyeY);
    }




    /// <summary>
    /// 試行錯誤用
    /// </summary>
    /// <param name="posX"></param>
    /// <param name="posY"></param>
    /// <param name="gazeX"></param>
    /// <param name="gazeY"></param>
    public void GetData(List<float> posX, List<float> posY, List<float> gazeX, List<float> gazeY, int rot)
    {
        // One call per following target. Update starts the following calculation once this count
        // reaches TOTALOBJECTNUM_FOLLOWING. Gaze lists must be at least as long as the position
        // lists, since CalcAccuracy walks the positions.
        objectPosX_list.Add(posX);
        objectPosY_list.Add(posY);
        objectGazeX_list.Add(gazeX);
        objectGazeY_list.Add(gazeY);

        Debug.Log(rot);
        createRot_arr.Add(rot);
    }

    /// <summary>
    /// 注視/試行錯誤の処理を分けるため
    /// </summary>
    private void Log_Following()
    {
        // Writes the following-mode CSV. It uses the same folder-creation pattern as Log, but
        // writes to its own subfolder and never uploads.
        System.Text.Encoding enc;

        //フォルダがなかったら生成する
        try
        {
            string path1 = ".\\YOUR_RECORD";
            if (!Directory.Exists(path1))
            {
                Directory.CreateDirectory(path1);
            }
        }
        finally
        {
            string path = ".\\YOUR_RECORD\\GazeFollowing";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        enc = System.Text.Encoding.GetEncoding("UTF-8");
        ///現在日時をcsvファイルのファイル名にする
        string followDate = System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
        StreamWriter recordLispWriter1 = new StreamWriter(".\\YOUR_RECORD\\GazeFollowing\\GazeFollow_" + followDate + ".csv", true, enc);

        try
        {
            //Weights
            recordLispWriter1.WriteLine("Weights");
            recordLispWriter1.Write("Linarity");
            recordLispWriter1.Write(",");
            recordLispWriter1.WriteLine("Accuracy");
            recordLispWriter1.Write((50f).ToString("N1"));
            recordLispWriter1.Write(",");
            recordLispWriter1.WriteLine((50f).ToString("N1"));
            recordLispWriter1.WriteLine("");

            //最終スコア等
            recordLispWriter1.WriteLine("Skills");
            recordLispWriter1.Write("Linarity");
            recordLispWriter1.Write(",");
            recordLispWriter1.WriteLine("Accuracy");
            // N1 rounds the 0–1 scores to one decimal, so 0.87 is written as 0.9.
            recordLispWriter1.Write((pl_GazeFollow_flo).ToString("N1"));
            recordLispWriter1.Write(",");
            recordLispWriter1.WriteLine((pa_GazeFollow_flo).ToString("N1"));
            recordLispWriter1.WriteLine("");

            recordLispWriter1.WriteLine("Calclation");
            recordLispWriter1.Write("Linarity");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("Accuracy");
            recordLispWriter1.Write(",");
            recordLispWriter1.WriteLine("TotalScore");

            // Equal weights of 50. Example: linearity 0.8 and accuracy 0.6 give 40 + 30 = 70.
            recordLispWriter1.Write((pl_GazeFollow_flo * 50f).ToString("N1"));
            recordLispWriter1.Write(",");
            recordLispWriter1.Write((pa_GazeFollow_flo * 50f).ToString("N1"));
            recordLispWriter1.Write(",");
            recordLispWriter1.WriteLine((pl_GazeFollow_flo * 50f + pa_GazeFollow_flo * 50f).ToString("N1"));
            recordLispWriter1.WriteLine("");

            //個別の値
            recordLispWriter1.WriteLine("Data");
            recordLispWriter1.Write("ObjectNumber");
            recordLispWriter1.Write(",");
            recordLispWriter1.Write("Linarity");
            recordLispWriter1.Write(",");
            recordLispWriter1.WriteLine("Accuracy");
            for(int i = 0; i < objectGazeX_list.Count; i++)
            {
                recordLispWriter1.Write((i + 1).ToString());
                recordLispWriter1.Write(",");
                recordLispWriter1.Write(lList_GazeFollow[i].ToString("N1"));
                recordLispWriter1.Write(",");
                recordLispWriter1.WriteLine(aList_GazeFollow[i].ToString("N1"));
            }
            recordLispWriter1.WriteLine("");


            //位置
            for(int i = 0; i < objectGazeX_list.Count; i++)
            {
                recordLispWriter1.Write("O_" + (i + 1).ToString());
                recordLispWriter1.Write(",");
                recordLispWriter1.Write("GazePoint_X");
                recordLispWriter1.Write(",");
                recordLispWriter1.Write("GazePoint_Y");
                recordLispWriter1.Write(",");
                recordLispWriter1.Write("ObjectPoint_X");
                recordLispWriter1.Write(",");
                recordLispWriter1.WriteLine("ObjectPoint_Y");
                for(int j = 0; j < objectGazeX_list[i].Count; j++)
                {
                    recordLispWriter1.Write("");
                    recordLispWriter1.Write(",");
                    recordLispWriter1.Write((objectGazeX_list[i][j]).ToString("N0"));
                    recordLispWriter1.Write(",");
                    recordLispWriter1.Write((objectGazeY_list[i][j]).ToString("N0"));
                    recordLispWriter1.Write(",");
                    recordLispWriter1.Write((objectPosX_list[i][j]).ToString("N0"));
                    recordLispWriter1.Write(",");
                    recordLispWriter1.WriteLine((objectPosY_list[i][j]).ToString("N0"));
                }
                recordLispWriter1.WriteLine("");
            }
        }
        catch
        {
            Debug.Log("Log Write Error");
        }
        finally
        {
            recordLispWriter1.Flush();
            recordLispWriter1.Close();
        }
    }


    /// <summary>
    /// 注視/試行錯誤の処理を分けるため　試行錯誤
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcStart_Following()
    {
        // Linearity and accuracy must both finish before the locus and graphs, which read
        // lList_GazeFollow and aList_GazeFollow.
        yield return CalcLineariy();
        yield return CalcAccuracy();
        yield return CreateGazeFollowObjectLocus();
        fadeImage_image.transform.SetAsLastSibling();
        yield return StartFadeOut();
        radarChartCanvas_Following.enabled = true;
        createGraph.MakeGraphLine_GazeFollow(lList_GazeFollow, aList_GazeFollow);
        createTarget.CreatedResultTargetObject_GazeFollowing();
        StaticVariableField_For_GazeTest.GameEnd = true;
        BGMObject.GetComponent<BGMController>().BGMChange();
        mainCanvas.enabled = false;
        Log_Following();
        yield return StartFadeIn();
        // Passed after the fade-in, so the parameter display and the PDF use the just-computed
        // means.
        assignParamState_GazeFollow.AssignParam(pl_GazeFollow_flo, pa_GazeFollow_flo);
        createGraph.MakeParamGraph_Following(new float[] { pl_GazeFollow_flo, pa_GazeFollow_flo });
        pdfCreate.GeneratePDF_forFollowing(lList_GazeFollow, aList_GazeFollow);
    }



    /// <summary>
    /// 回転運動の直線性Plの算出
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcLineariy()
    {
        // Pearson's r per following target, with the same zero-deviation rule as the gaze path.
        // Unlike CalcPl, there is no cap at 1. Example: r of 0.6 and −0.8 give (0.6 + 0.8) / 2 =
        // 0.7.
        float sumGazeX = 0f;
        float sumGazeY = 0f;
        float subX = 0f;
        float subY = 0f;
        List<float> meanGazeX_list = new List<float>();
        List<float> meanGazeY_list = new List<float>();
        List<float> devianceX_list = new List<float>();
        List<float> devianceY_list = new List<float>();
        List<float> covariance_list = new List<float>();
        List<float> lFinalList = new List<float>();
        float sumSeisaku = 0f;

        for (int i = 0; i < objectGazeX_list.Count; i++)
        {
            sumGazeX = 0f;
            sumGazeY = 0f;
            subX = 0f;
            subY = 0f;
            sumSeisaku = 0f;

            for (int j = 0; j < objectGazeX_list[i].Count; j++)
            {
                sumGazeX += objectGazeX_list[i][j];
                sumGazeY += objectGazeY_list[i][j];
            }
            meanGazeX_list.Add(sumGazeX / objectGazeX_list[i].Count * CORRECTIONVALUE_PL);
            meanGazeY_list.Add(sumGazeY / objectGazeY_list[i].Count * CORRECTIONVALUE_PL);

            for (int j = 0; j < objectGazeX_list[i].Count; j++)
            {
                subX += Mathf.Pow(objectGazeX_list[i][j] - meanGazeX_list[i], 2);
                subY += Mathf.Pow(objectGazeY_list[i][j] - meanGazeY_list[i], 2);
                sumSeisaku += (objectGazeX_list[i][j] - meanGazeX_list[i]) * (objectGazeY_list[i][j] - meanGazeY_list[i]) * CORRECTIONVALUE_PL;
            }
            // Same zero-deviation rule as CalcStandardDeviation. Deviations of 1 and a covariance
            // of 1 give a linearity of exactly 1 for this object.
            if (subX != 0 && subY != 0)
            {
                devianceX_list.Add(Mathf.Sqrt((1f / objectGazeX_list[i].Count) * subX));
                devianceY_list.Add(Mathf.Sqrt((1f / objectGazeY_list[i].Count) * subY));
                covariance_list.Add((1f / objectGazeX_list[i].Count) * sumSeisaku);
            }
            else
            {
                devianceX_list.Add(1);
                devianceY_list.Add(1);
                covariance_list.Add(devianceX_list[i] * devianceY_list[i] * CORRECTIONVALUE_PL);
            }
        }

        float sum = 0f;
        for (int i = 0; i < objectGazeX_list.Count; i++)
        {
            // The index into devianceX_list works because these lists are local and start empty on
            // each call.
            lFinalList.Add((covariance_list[i] / (devianceX_list[i] * devianceY_list[i])) * CORRECTIONVALUE_PL);
            Debug.Log("Linearity : " + lFinalList[i].ToString());
            sum += Mathf.Abs(lFinalList[i]);
        }

        pl_GazeFollow_flo = sum / lFinalList.Count;
        StaticVariableField_For_GazeTest.GF_Pl = pl_GazeFollow_flo;

        // Replaces the field with the new local list rather than adding to the old one.
        lList_GazeFollow = lFinalList;
        yield return null;
    }



    /// <summary>
    /// 正確性Paの算出
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcAccuracy()
    {
        // Accuracy for each target is 1 minus the summed gaze-to-object distance over its worst
        // case, which is samples × MaxDistanceFollowing_flo, floored at 0. Example: 100 samples
        // with a 200 px limit give 20000, so a summed distance of 5000 gives 0.75.
        List<float> aFinalList = new List<float>();
        List<float> sumDistanceResult = new List<float>();
        List<float> maxDistanceResult = new List<float>();
        float sumSeisaku = 0f;

        for(int i = 0; i < objectPosX_list.Count; i++)
        {
            float sumDistance = 0f;
            float distance = 0f;

            for(int j = 0; j < objectPosX_list[i].Count; j++)
            {
                distance = Mathf.Sqrt(Mathf.Pow(objectGazeX_list[i][j] - objectPosX_list[i][j], 2) + Mathf.Pow(objectGazeY_list[i][j] - objectPosY_list[i][j], 2));
                if(distance <= 0)
                {
                    distance = 0;
                }
                sumDistance += distance;
            }

            sumDistanceResult.Add(sumDistance);
            maxDistanceResult.Add(objectPosX_list[i].Count * StaticVariableField_For_GazeTest.MaxDistanceFollowing_flo);

            Debug.Log("Distance : " + sumDistanceResult[i].ToString());
            Debug.Log("maxDistance : " + maxDistanceResult[i].ToString());
            Debug.Log("maxDistance_flo : " + StaticVariableField_For_GazeTest.MaxDistanceFollowing_flo.ToString());
        }

        for(int i = 0; i < objectGazeX_list.Count; i++)
        {
            float aResult = 1 - (sumDistanceResult[i] / maxDistanceResult[i]);
            if (aResult <= 0)
            {
                aResult = 0f;
            }
            aFinalList.Add(aResult);
            Debug.Log("Accuracy : " + aFinalList[i].ToString());
            sumSeisaku += Mathf.Abs(aFinalList[i]);
        }
        pa_GazeFollow_flo = sumSeisaku / aFinalList.Count;
        StaticVariableField_For_GazeTest.GF_Pa = pa_GazeFollow_flo;

        aList_GazeFollow = aFinalList;
        yield return null;
    }
    
    /// <summary>
    /// 試行錯誤のオブジェクト位置を作る
    /// </summary>
    /// <returns></returns>
    private IEnumerator CreateGazeFollowObjectLocus()
    {
        UnityEngine.Vector3[] pos = new UnityEngine.Vector3[2];
        float sin = 0.017453292f;
        float posX = 0f;
        float posY = 0f;
        // The circle is divided into equal steps. The int cast truncates, so 7 targets give 0, 51,
        // 102 and so on, not exact multiples of 51.43.
        float circle = 360f / StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING;

        for (int i = 0; i < objectPosX_list.Count; i++)
        {
            GameObject lineObject = Instantiate(gazeFollowLocusImage_obj, UnityEngine.Vector3.zero, Quaternion.identity);
            // Parented before scale and position are set, so both are relative to the shared
            // parent.
            lineObject.transform.parent = numOfGazeFollowLocusImage_parentObj.transform;
            lineObject.transform.localScale = UnityEngine.Vector3.one;
            lineObject.transform.localPosition = UnityEngine.Vector3.zero;
            GameObject numObject = Instantiate(numOfGazeFollowLocusImage_obj, UnityEngine.Vector3.zero, Quaternion.identity);
            numObject.transform.parent = numOfGazeFollowLocusImage_parentObj.transform;
            int rot = (int)(i * circle);
            Debug.Log("rot : " + rot.ToString());
            float angle = 90 + rot;
            posX = Mathf.Cos(angle * sin);
            posY = Mathf.Sin(angle * sin);
            lineObject.transform.localEulerAngles = new Vector3(0, 0, rot);
            // The label sits 85.8 units from the parent's centre, in the direction given by angle.
            numObject.transform.localPosition = new Vector3(85.8f * posX, 85.8f * posY, 0);
            numObject.transform.localScale = Vector3.one;
            // The label shows the order in which that angle was reported through GetData. If no
            // angle matches, the text stays as it was, and if several match, the last one wins.
            for (int j = 0; j < createRot_arr.Count; j++)
            {
                Debug.Log("createRot : " + createRot_arr[j].ToString());
                if (rot == createRot_arr[j])
                {
                    numObject.GetComponent<TMP_Text>().text = (j + 1).ToString();
                    Debug.Log("j : " + j.ToString());
                }
            }
        }
        yield return null;
    }



    /// <summary>
    /// 注視計算と試行錯誤計算の両方をやるよ
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcStart_Both_forGaze()
    {
        // Runs the same score chain as CalcStart, but draws no lines and shows no results. Log
        // skips the upload in this mode.
        yield return CalcGazeCentroid();
        yield return CalcTotalDistance();
        yield return CalcStandardDeviation();
        yield return CalcGazeStandardDeviation();
        yield return CalcPl();
        yield return CalcPs();
        yield return CalcPa();
        yield return CalcPd();
        yield return CalcPt();
        Log();
        yield return StartFadeOut();
        fadeImage_image.transform.SetAsLastSibling();

        cautionCanvas.SetActive(true);

        // Stops sampling, so Update starts no new gaze calculation until the game starts again.
        StaticVariableField_For_GazeTest.GameStart = false;
        StaticVariableField_For_GazeTest.GameEnd = true;

        string plStr = StaticVariableField_For_GazeTest.Pl.ToString("N3");
        string psStr = StaticVariableField_For_GazeTest.Ps.ToString("N3");
        string paStr = StaticVariableField_For_GazeTest.Pa.ToString("N3");
        string ptStr = StaticVariableField_For_GazeTest.Pt.ToString("N3");
        string pdStr = StaticVariableField_For_GazeTest.Pd.ToString("N3");

        Debug.Log("Pl : " + plStr);
        Debug.Log("Ps : " + psStr);
        Debug.Log("Pa : " + paStr);
        Debug.Log("Pt : " + ptStr);
        Debug.Log("Pd : " + pdStr);
        // On the second round the flag is already true, so the scene changes.
        if (finish6Panels_bool)
        {
            SceneManager.LoadScene("WordPadScene");
        }
        else
        {
            // Keeps the first round's scores, since the next round overwrites Pl through Pd.
            StaticVariableField_For_GazeTest.Pl_6Panels = StaticVariableField_For_GazeTest.Pl;
            StaticVariableField_For_GazeTest.Ps_6Panels = StaticVariableField_For_GazeTest.Ps;
            StaticVariableField_For_GazeTest.Pa_6Panels = StaticVariableField_For_GazeTest.Pa;
            StaticVariableField_For_GazeTest.Pt_6Panels = StaticVariableField_For_GazeTest.Pt;
            StaticVariableField_For_GazeTest.Pd_6Panels = StaticVariableField_For_GazeTest.Pd;
            //前のスコア記録して

            //全部リセットして
            Start();
            StaticVariableField_For_GazeTest.PanelPos_str = "";
            // The second round always uses 15 targets, whatever the first one used.
            StaticVariableField_For_GazeTest.TOTALOBJECTNUM = 15;
            staticVariableField_For_GazeTest.ResetData();
            //注視用オブジェクト生成して
            createTarget.CreatedStartTargetObject();
            gameStartScript.ResetValue();
            // Looks up the object by its exact name in the scene, which must be active at this
            // moment.
            GameObject.Find("GazeMouse(Clone)").GetComponent<Exe_Awake>().CheckGazeRunning();
            yield return StartFadeIn();

            // Set only after the fade-in, so finish6Panels_bool stays false for the whole reset.
            finish6Panels_bool = true;
        }
    }

    /// <summary>
    /// 注視計算と試行錯誤計算の両方をやるよ
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcStart_Both_forFollowing()
    {
        // Builds the following results first, then also shows the gaze results. It uses whatever
        // gaze lists and Pl through Pd hold when this runs, so the gaze rounds must be finished by
        // then.
        yield return CalcLineariy();
        yield return CalcAccuracy();
        yield return CreateGazeFollowObjectLocus();
        fadeImage_image.transform.SetAsLastSibling();
        yield return StartFadeOut();
        paramImage.SetActive(true);
        chartImage.SetActive(true);
        shortCut_txt.SetActive(true);
        BackgroundImageObject.SetActive(true);

        //視線のトレース
        CalcRegressionLine();

        assignParamState_GazeFollow.AssignParam(pl_GazeFollow_flo, pa_GazeFollow_flo);
        createGraph.MakeGraphLine_GazeFollow(lList_GazeFollow, aList_GazeFollow);
        createTarget.CreatedResultTargetObject_GazeFollowing();

        StaticVariableField_For_GazeTest.GameEnd = true;
        // Both flags are set here, marking the end of the combined run.
        StaticVariableField_For_GazeTest.GameEnd_Both = true;
        BGMObject.GetComponent<BGMController>().BGMChange();
        ModeNameText.text = "- 注視 -";
        Log_Following();
        throughTestCanvas.enabled = true;
        yield return StartFadeIn();

        // The same 0–10 gaze chart input as CalcStart, in Ps, Pa, Pd, Pt, Pl order.
        createGraph.MakeParamGraph(new float[] { StaticVariableField_For_GazeTest.Ps * 10f, StaticVariableField_For_GazeTest.Pa * 10f, StaticVariableField_For_GazeTest.Pd * 10f, StaticVariableField_For_GazeTest.Pt * 10f, StaticVariableField_For_GazeTest.Pl * 10f });
        createGraph.MakeGraphLine(lList, sList, aList);
        createGraph.MakeParamGraph_Following(new float[] { pl_GazeFollow_flo, pa_GazeFollow_flo });
        CreateObject.GetComponent<CreateTarget>().CreatedResultTargetObject();
    }
}
