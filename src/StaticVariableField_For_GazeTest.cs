/*
 * Holds the run state that the gaze test scripts share as static fields: measured parameters,
 * scores, progress flags, dot and line lists, and task settings chosen elsewhere. Static values
 * outlive scene loads, so Awake reinitialises the per-run values whenever an object with this
 * component wakes. In "Both" mode, Awake first stores the user's task settings and swaps in fixed
 * short-test values. ResetData clears most of the same values on demand. Other scripts poll flags
 * such as CreatedParam, GameEnd and PlayMode to decide what to show.
 */
using System.Collections.Generic;
using UnityEngine;

public class StaticVariableField_For_GazeTest : MonoBehaviour
{
    /// <summary>
    /// Awake and ResetData replace these lists with new empty instances, so a reference kept across
    /// a reset still points to the old list.
    /// </summary>
    public static List<Vector3> ObjectPos;
    public static List<string> OrderOfGazeList;
    public static List<LineRenderer> LineRendererList;
    public static List<List<GameObject>> DotObjectList;
    public static List<Vector3> DotRPosList; //R色は絵の具の赤
    public static List<Vector3> DotR_FrontPosList;
    public static List<Vector3> DotYPosList; //Y色は絵の具の黄
    public static List<Vector3> DotY_FrontPosList;
    public static List<Vector3> DotBPosList; //B色は絵の具の青
    public static List<Vector3> DotB_FrontPosList;

    //追視検査のリスト
    public static List<Vector3> DotRPosList_GazeFollow;
    public static List<Vector3> DotR_FrontPosList_GazeFollow;
    public static List<Vector3> DotYPosList_GazeFollow;
    public static List<Vector3> DotY_FrontPosList_GazeFollow;

    //if文で使用する値
    public static int ObjectCount;
    public static int GraphLineCount;
    public static bool GameStart;
    public static bool GameEnd;
    public static bool GameEnd_Both;
    public static bool CreatedParam;
    public static bool CreatedParam_Following;
    public static bool CreatedPDFCanvas;
    public static bool CreatedPDF_HeatMapCanvas;
    public static bool FirstObjectDestroyed;

    //float値
    public static float ObjectSize;
    public static float ObjectDistance;
    public static float GameTime;
    /// <summary>
    /// The five gaze parameters are combined into TotalScore by the W_ weights. TotalScore and
    /// TotalTime treat a zero as not yet measured.
    /// </summary>
    public static float Pl;
    public static float Ps;
    public static float Pa;
    public static float Pd;
    public static float Pt;
    public static float Pl_6Panels;
    public static float Ps_6Panels;
    public static float Pa_6Panels;
    public static float Pd_6Panels;
    public static float Pt_6Panels;
    public static float GF_Pl;
    public static float GF_Pa;
    public static float TotalScore;
    public static float TotalScore_Following;

    //string値
    public static string PlayerName;
    public static string PlayerAge;

    //定数
    public const float STARTTIME = 0.2f;
    /// <summary>
    /// Also the length in seconds of the score count-up in TotalScore.
    /// </summary>
    public const float GAZETIME = 1.0f;
    public const float COUNTDOWNTIME = 5.5f;
    public const float MAXTIME = 1.2f;

    //重み付け
    public const float W_Pl = 5.0f;
    public const float W_Ps = 25.0f;
    public const float W_Pa = 25.0f;
    public const float W_Pd = 35.0f;
    public const float W_Pt = 10.0f;
    public const float WGF_Pl = 50.0f;
    public const float WGF_Pa = 50.0f;

    //課題レベルの情報
    public static int TOTALOBJECTNUM = 15;  //課題レベルの最大値(15 or 30)
    public static string PanelPos_str = "";  //どこを空白にするーか whereToSpace
    public static string PanelTextureName = "Default"; //パネルのデザイン名
    public static bool DisabilitiesEnabled = false; //障害のイラストの表示(true or false)
    public static bool DestroyAnimationFlag = false; //消えるときのアニメーション(true or false)
    public static bool FadeEnabled = false; //パネルの入れ替えが終了したか(true or false)
    public static int TOTALOBJECTNUM_FOLLOWING = 3; //追視課題の課題数
    public static string PlayMode = "Gaze"; //ゲームのモード("Gaze" or "Following" or "Both")
    public static int CHEAT_int = 3; //不正がされているかの判定(ImitatedEyes > MAX)(3回で判定)
    public static bool Agree_bool = false; //研究に協力するかどうか
    public static int testPlayNum = 0; //課題レベルのデータを何回測定したか
    public static int WORD_LOOPCOUNT = 5; //何回ずつ子音の単語を映すか
    public static int MAXWORDNUM = 10; //一度に映す子音単語の最大値
    public static bool IsBGMPlayed = true;

    public static int Save_TotalObjectNum; //課題レベルの最大値を保存
    public static int Save_TotalObjectNum_Following; //追視課題の課題数を保存
    public static int Save_WordLoopCount; //のべ回数を保存する
    public static int NotDetectingEyes_int; //視線の測定を行っていない回数

    public static string Save_PanelPos_str; //どこを空白にするーか
    public static bool Save_Animation; //消えるときのアニメーション(true or false)
    public static string Save_Design; //パネルのデザイン名
    public static bool Saved_bool; //"Both"モードの前の設定を保存したか(タイトルで戻すまで)

    //"Both"モードで使用する設定値
    private const int TOTAL = 6;
    private const int TOTAL_F = 5;
    private const int WORD = 1;
    private const string PANELPOS_STR = "6";
    private const bool ANIMATION = false;
    private const string DESIGNNAME = "Default";

    void Awake()
    {
        // In "Both" mode the user's settings are saved to the Save_ fields and then replaced with
        // the fixed short-test values. They must be saved first, or they are lost; a reload of the
        // scene keeps the saved ones until the title restores them.
        if(PlayMode == "Both")
        {
            if(!Saved_bool)
            {
                Save_TotalObjectNum = TOTALOBJECTNUM;
                Save_TotalObjectNum_Following = TOTALOBJECTNUM_FOLLOWING;
                Save_WordLoopCount = WORD_LOOPCOUNT;
                Save_Animation = DestroyAnimationFlag;
                Save_PanelPos_str = PanelPos_str;
                Save_Design = PanelTextureName;
                Saved_bool = true;
            }

            // Applied on every Awake in "Both" mode, reloads included, while the save above
            // happens only once.
            TOTALOBJECTNUM = 6;
            TOTALOBJECTNUM_FOLLOWING = 5;
            WORD_LOOPCOUNT = 1;
            PanelPos_str = "6";
            DestroyAnimationFlag = false;
            PanelTextureName = DESIGNNAME;
        }

        //初期化
        ObjectCount = 0;
        GraphLineCount = 0;
        NotDetectingEyes_int = 0;
        GameStart = false; //ゲームの開始
        GameEnd = false; //ゲームの終了
        GameEnd_Both = false;
        CreatedPDFCanvas = false; //PDFの作成
        CreatedPDF_HeatMapCanvas = false; //PDFの作成
        ObjectPos = new List<Vector3>(); //何れかのオブジェクトの座標
        OrderOfGazeList = new List<string>(); //視線の順番
        LineRendererList = new List<LineRenderer>();
        DotObjectList = new List<List<GameObject>>();
        DotRPosList = new List<Vector3>();
        DotR_FrontPosList = new List<Vector3>();
        DotYPosList = new List<Vector3>();
        DotY_FrontPosList = new List<Vector3>();
        DotBPosList = new List<Vector3>();
        DotB_FrontPosList = new List<Vector3>();
        DotRPosList_GazeFollow = new List<Vector3>();
        DotR_FrontPosList_GazeFollow = new List<Vector3>();
        DotYPosList_GazeFollow = new List<Vector3>();
        DotY_FrontPosList_GazeFollow = new List<Vector3>();
        GameTime = 0; //クリア時間
        Pl = 0; //正答率
        Ps = 0; //凝視安定度
        Pa = 0; //凝視回数
        Pd = 0; //凝視平均時間
        Pt = 0; //視線追跡率(追視課題と機能を共通)
        Pl_6Panels = 0; //6パネル中の正答率
        Ps_6Panels = 0; //6パネル中の凝視安定度
        Pa_6Panels = 0; //6パネル中の凝視回数
        Pd_6Panels = 0; //6パネル中の凝視平均時間
        Pt_6Panels = 0; //6パネル中の視線追跡率
        GF_Pl = 0; //追視課題の正答率
        GF_Pa = 0; //追視課題の視線追跡率
        TotalScore = 0; //トータルスコア
        TotalScore_Following = 0; //追視課題のスコア
        CreatedParam = false; //パラメーターを作成したかどうか
        CreatedParam_Following = false;
        FirstObjectDestroyed = false;

        Cheating_bool = false;

        //OrderOfGazeListの初期化
        for (int i = 0; i < TOTALOBJECTNUM; i++)
        {
            // Holds the strings "0" through TOTALOBJECTNUM - 1. With the "Both" value of 6 already
            // set above, that is "0" to "5".
            OrderOfGazeList.Add(i.ToString());
        }

        //DotObjectListの初期化
        for (int i = 0; i < 3; i++)
        {
            // Three empty inner lists, so indices 0 to 2 exist before anything is added.
            DotObjectList.Add(new List<GameObject>());
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unlike Awake, this leaves NotDetectingEyes_int, CreatedParam_Following, the _6Panels values
    /// and Cheating_bool as they are, and it does not apply the "Both" settings.
    /// </summary>
    public void ResetData()
    {
        //初期化
        ObjectCount = 0;
        GraphLineCount = 0;
        GameStart = false; //ゲームの開始
        GameEnd = false; //ゲームの終了
        GameEnd_Both = false;
        CreatedPDFCanvas = false; //PDFの作成
        CreatedPDF_HeatMapCanvas = false; //PDFの作成
        ObjectPos = new List<Vector3>(); //何れかのオブジェクトの座標
        OrderOfGazeList = new List<string>(); //視線の順番
        LineRendererList = new List<LineRenderer>();
        DotObjectList = new List<List<GameObject>>();
        DotRPosList = new List<Vector3>();
        DotR_FrontPosList = new List<Vector3>();
        DotYPosList = new List<Vector3>();
        DotY_FrontPosList = new List<Vector3>();
        DotBPosList = new List<Vector3>();
        DotB_FrontPosList = new List<Vector3>();
        DotRPosList_GazeFollow = new List<Vector3>();
        DotR_FrontPosList_GazeFollow = new List<Vector3>();
        DotYPosList_GazeFollow = new List<Vector3>();
        DotY_FrontPosList_GazeFollow = new List<Vector3>();
        GameTime = 0; //クリア時間
        Pl = 0; //正答率
        Ps = 0; //凝視安定度
        Pa = 0; //凝視回数
        Pd = 0; //凝視平均時間
        Pt = 0; //視線追跡率(追視課題と機能を共通)
        GF_Pl = 0; //追視課題の正答率
        GF_Pa = 0;
        TotalScore = 0; //トータルスコア
        TotalScore_Following = 0; //追視課題のスコア
        CreatedParam = false; //パラメーターを作成したかどうか
        FirstObjectDestroyed = false;

        //OrderOfGazeListの初期化
        for (int i = 0; i < TOTALOBJECTNUM; i++)
        {
            // Uses the current TOTALOBJECTNUM, which may still hold the "Both" value.
            OrderOfGazeList.Add(i.ToString());
        }

        //DotObjectListの初期化
        for (int i = 0; i < 3; i++)
        {
            DotObjectList.Add(new List<GameObject>());
        }
    }

    /// <summary>
    /// Cleared in Awake along with the other per-run values.
    /// </summary>
    public static bool Cheating_bool;

    /// <summary>
    /// Neither Awake nor ResetData sets this, so it keeps its value across scene loads.
    /// </summary>
    public static float MaxDistanceFollowing_flo;
}
