/*
 * Records the mouse position every frame while the gaze game runs. When the game ends it writes
 * the samples to a CSV log, hands integer copies of them to a background thread for heat-map
 * calculation, and then shows the result canvases and clones one for PDF output. Update drives the
 * whole cycle: it samples while StaticVariableField_For_GazeTest.GameStart is set, freezes the
 * count and calls CreateHeatMap on the first frame with GameEnd, and on later frames polls
 * heatmap_flag, which the worker thread sets, before calling EnabledHeatMap. Start doubles as the
 * reset routine and is reused by the retry flag, by ResetGazeData and by the second round of
 * "Both" mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text;
using System;
using System.IO;

public class GazeView: MonoBehaviour //ゲームの記録
{
    //Menuから参照　終了前のリセット用
    public static bool Reset_Data = false;

    //視線データの記録

    public static List<float> Eyepos_x = new List<float>();
    public static List<float> Eyepos_y = new List<float>();
    /// <summary>
    /// Cumulative seconds since sampling began, e.g. frames of 0.016 s give GameTime entries 0.016,
    /// 0.032, 0.048.
    /// </summary>
    float timer = 0f;//時間を取る
    List<float> GameTime = new List<float>();

    string filename;  //CSVファイル名
    string fileDate;
    int time;
    bool read_flag = false;
    System.Threading.Thread thread; //ヒートマップを処理するスレッド

    public GameObject HeatMapCanvas_Gaze;//キャンバス
    public GameObject HeatMapCanvas_GazeFollow;//キャンバス
    GameObject heatMapCanvas_obj;//キャンバス
    /// <summary>
    /// count is the number of samples added since the last Start; countend freezes it at game end;
    /// countstop goes from 0 to 1 at that moment, which stops sampling and prevents a second
    /// CreateHeatMap.
    /// </summary>
    int count = 0;//enabledが何回callされたか
    int countend = 0;
    int countstop = 0;//停止する用
    public Texture2D pointTexture;


    public GameObject line_canvas;//キャンバス
    public GameObject lineCanvasGazeFollow;//キャンバス
    GameObject lineCanvas_obj;//キャンバス
    /// <summary>
    /// Raised by every Start; only "Both" mode reads it, to pick round 1 or round 2. The retry path
    /// in Update undoes the increment.
    /// </summary>
    int startCount_int = 0;
    
    
    private bool createdHeatMap_bool = false;
    private bool reStart_bool = false;
    private string playDate;
    private string playTime;
    private bool debugBool = false;
    private bool createHeatMap = false;
    /// <summary>
    /// Inputs for the worker thread, filled on the main thread before it starts. heatmap_flag is
    /// the worker's done signal: 0 while pending, 1 once all three Calc passes have returned.
    /// </summary>
    int[,] pos_calc;
    int[] resolution;
    int datacount;
    int heatmap_flag;
    [SerializeField] private CreateTarget createTarget;
    [SerializeField] private Camera pdfforHeatMapCamera;
    [SerializeField] private PDFCreate pDFCreate;
    public bool createPrimitive = false;
    string panelNum;
   

    public Camera camera;
    int i;
    Vector3[] positionArray;//表示するポジションを格納する配列

    /// <summary>
    /// Runs once per round on the main thread: captures screen size and sample count, writes the
    /// CSV via EyeLog, copies the samples into pos_calc truncated toward zero (812.7 becomes 812)
    /// and starts ThreadWork. If EyeLog throws, the thread is not started and heatmap_flag stays 0.
    /// </summary>
    private void CreateHeatMap()
    {
        datacount = Eyepos_x.Count;
        pos_calc = new int[Eyepos_x.Count, 2];
        resolution = new int[2];
        // Screen is read here on the main thread, so the worker only sees plain integers.
        resolution[0] = Screen.width;
        resolution[1] = Screen.height;
        EyeLog();

        for (i = 0; i < Eyepos_x.Count; i++)
        {
            pos_calc[i, 0] = (int)Eyepos_x[i];
            pos_calc[i, 1] = (int)Eyepos_y[i];
        }
        thread = new System.Threading.Thread(ThreadWork);
        thread.Start();//スレッドを開始        

    }

    /// <summary>
    /// Runs on the background thread: three Calc calls on the same data, each with a different one
    /// of the three flags set to true, then raises heatmap_flag for Update to pick up. If Calc
    /// throws, the flag is never set and EnabledHeatMap is not reached this round.
    /// </summary>
    private void ThreadWork()
    {
        HeatMap_Calc.Calc_Class calc = new HeatMap_Calc.Calc_Class();
        calc.Calc(pos_calc, resolution, datacount, 30, true, false, false,playDate,"");
        calc.Calc(pos_calc, resolution, datacount, 30, false, true, false,playDate,"");
        calc.Calc(pos_calc, resolution, datacount, 30, false, false, true, playDate,"");

        heatmap_flag = 1;
    }


    /// <summary>
    /// Reads a PNG from disk into a new Texture2D. The width and height are read from bytes 16 to
    /// 23 as two big-endian 32-bit values, where the PNG header stores them; LoadImage then decodes
    /// the whole file into the texture.
    /// </summary>
    public static Texture2D ReadPng(string path) //ReadPngはmain thread内で呼ばれるのでUnityRuleに違反していない
    {
        byte[] readBinary = ReadPngFile(path);

        int pos = 16; // 16バイトから開始

        int width = 0;
        for (int i = 0; i < 4; i++)
        {
            // Big-endian accumulation: bytes 00 00 07 80 give ((0*256+0)*256+7)*256+128 = 1920.
            width = width * 256 + readBinary[pos++];
        }

        int height = 0;
        for (int i = 0; i < 4; i++)
        {
            height = height * 256 + readBinary[pos++];
        }

        Texture2D texture = new Texture2D(width , height);
        texture.LoadImage(readBinary);

        return texture;
    }

    /// <summary>
    /// Reads the whole file into memory; closing the BinaryReader also closes the FileStream. A
    /// missing file throws from the FileStream constructor.
    /// </summary>
    private static byte[] ReadPngFile(string path)
    {
        FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
        BinaryReader bin = new BinaryReader(fileStream);
        byte[] values = bin.ReadBytes((int)bin.BaseStream.Length);

        bin.Close();

        return values;
    }

    /// <summary>
    /// Same as ReadPng, except that the texture size comes from the caller instead of the PNG
    /// header.
    /// </summary>
    private static Texture ReadTexture(string path, int width, int height) //ReadTextureはUnityRule
    {
        byte[] readBinary = ReadPngFile(path);
        Texture2D texture = new Texture2D(width ,height);
        texture.LoadImage(readBinary);
        return texture;
    }

    /// <summary>
    /// Clears a retry request left from a previous scene and finds the camera by its object name.
    /// </summary>
    void Awake() {
        Reset_Data = false;
        camera = GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    void Start()
    {
        reStart_bool = false;
        debugBool = false;
        // Taken to the second, playDate names every output file of the round, so two rounds
        // started within the same second share file names.
        playDate = System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
        playTime = System.DateTime.Now.ToString("");
        startCount_int++;
        heatmap_flag = 0;
        count = 0;
        timer = 0f;
        countstop = 0;
        // New list objects rather than Clear, so a reference held elsewhere to the old lists keeps
        // the old samples.
        Eyepos_x = new List<float>();
        Eyepos_y = new List<float>();
        GameTime = new List<float>();
        read_flag = false;
        createHeatMap = false;
        createdHeatMap_bool = false;
    }

    void Update()
    {
        
        // countstop is 0 only until game end, so sampling stops once the end branch has run, even
        // if GameStart stays true.
        if (countstop == 0)//GameStartが呼ばれたら
        {
            if (StaticVariableField_For_GazeTest.GameStart == true)//視線を記録する
            {
                timer += Time.deltaTime;
                GameTime.Add(timer);
                // Input.mousePosition is in pixels with the origin at the bottom left of the
                // screen.
                Eyepos_x.Add(Input.mousePosition.x);
                Eyepos_y.Add(Input.mousePosition.y);
                count++;
            }
        }

        // createHeatMap becomes true only in EnabledHeatMap, so this branch runs every frame from
        // game end until the heat map has been shown.
        if (StaticVariableField_For_GazeTest.GameEnd && createHeatMap == false)
        {
            if (countstop == 0)
            {
                countend = count;
                CreateHeatMap();//CountendまでのEyepos_x,Eyepos_yから座標計算  
                read_flag = true;
                countstop = 1;
            }


            // The worker sets heatmap_flag asynchronously; until then this branch waits frame
            // after frame without redoing CreateHeatMap, because countstop is already 1.
            if (heatmap_flag == 1)//二度目以降Countendを取ると座標がとれなくなってしまう
            {
                EnabledHeatMap(StaticVariableField_For_GazeTest.PlayMode);
            }
        }
            //リトライボタン用
            if (Reset_Data)
        {
            Start();
            // A retry repeats the round, so the round counter stays where it was.
            startCount_int--;
            // Cleared after Start so the request is handled once.
            Reset_Data = false;
        }
    }
   
    public void Restart()//様々なデータをリセット
    {
        SceneManager.LoadScene("EasyScene");
    }

    public void Title()
    {
        SceneManager.LoadScene("TitleScene");
    }

    public void End()
    {
        Application.Quit();
    }

    /// <summary>
    /// Writes one CSV per round to YOUR_RECORD\GazeData, named by playDate: a header with the date
    /// and total path length, a block with screen size, sample count and the same 30 passed to
    /// Calc, then one row per sample.
    /// </summary>
    void EyeLog()
    {

        // The finally block still attempts to create GazeData if creating its parent throws; the
        // exception then leaves EyeLog and CreateHeatMap.
        try
        {
            string directoryName = ".\\YOUR_RECORD";
            // Directoryが存在しない場合は作る
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName); //フォルダを作る
            }
        }
        finally
        {
            string directoryName2 = ".\\YOUR_RECORD\\GazeData";
            // Directoryが存在しない場合は作る
            if (!Directory.Exists(directoryName2))
            {
                Directory.CreateDirectory(directoryName2); //フォルダを作る
            }
        }



        ////WriteLine : 1行毎に出力　　Write : 指定した文字列を出力
        float distance = 0;
        // Total path length: each step's Euclidean distance is truncated to an int before summing,
        // e.g. (0,0) to (3,4) adds 5, and (3,4) to (4,5) adds 1 instead of 1.41. Fewer than two
        // samples give 0.
        for(int i = 0; i < Eyepos_x.Count-1;i++)
        {
            distance += (int)Mathf.Sqrt(Mathf.Pow(Eyepos_x[i + 1] - Eyepos_x[i],2)+ Mathf.Pow(Eyepos_y[i + 1] - Eyepos_y[i], 2));
        }

        Encoding enc = Encoding.GetEncoding("UTF-8");
        // Append mode: if the file already exists, a second header and sample block go below the
        // first.
        StreamWriter sw = new StreamWriter(".\\YOUR_RECORD\\GazeData\\GazeData_" + playDate + ".csv", true, enc);//true:追加書き込み false:上書き書き込み
        try
        {
            //1行目の出力
            sw.WriteLine("#Date,TotalDistance,");
            sw.WriteLine(playTime + "," + distance.ToString() + ",");
            sw.WriteLine("#");

            sw.WriteLine("");
            //2行目の出力
            sw.WriteLine("#Screen_X(px),Screen_Y(px),GazeDataCount");
            sw.WriteLine(resolution[0].ToString() + "," + resolution[1].ToString() + "," + datacount.ToString()+",30");//ヒートマップに入力した値を入力
            sw.WriteLine("#GameTime,Gaze_X,Gaze_Y,");
            // Writes countend rows, one for each recorded sample.
            for (int i = 0; i < countend; i++)
            {
                // f3 gives three decimal places, e.g. 1.23456 is written as 1.235.
                sw.Write(GameTime[i].ToString("f3"));
                sw.Write(",");
                sw.Write(Eyepos_x[i]);
                sw.Write(",");
                sw.Write(Eyepos_y[i]);
                sw.WriteLine("");

            }
        }
        catch
        {
        }
        finally
        {
            // Write errors are swallowed by the empty catch; flush and close still run so the file
            // handle is released.
            sw.Flush();//ファイルに書き込む
            //ファイルを閉じる
            sw.Close();
        }


        return;
    }

    /// <summary>
    /// Same reset as Start, including the startCount_int increment that "Both" mode reads.
    /// </summary>
    public void ResetGazeData()
    {
        Start();
    }

    /// <summary>
    /// Called once per round after the worker finishes: picks the canvas pair for the mode, moves
    /// the three PNGs expected in YOUR_RECORD into GazeData with the mode in their names, shows the
    /// line image and clones the heat-map canvas for PDF output.
    /// </summary>
    private void EnabledHeatMap(string mode)
    {
        //debug用
        Debug.Log("startCount : "+ startCount_int.ToString());



        
        if (mode == "Gaze")
        {
            createTarget.CreatedResultPDFTargetObject();
            
            lineCanvas_obj = line_canvas;
            heatMapCanvas_obj = HeatMapCanvas_Gaze;
        }
        else if (mode == "Following")
        {
            lineCanvas_obj = lineCanvasGazeFollow;
            heatMapCanvas_obj = HeatMapCanvas_GazeFollow;
        }
        else if (mode == "Both")
        {
            // Round 1 is shown as Gaze and sets up a restart for a second round; round 2 is shown
            // as Following. mode is overwritten so the file names carry the single-mode label.
            switch (startCount_int)
            {
                 case 1:
                    lineCanvas_obj = line_canvas;
                    heatMapCanvas_obj = HeatMapCanvas_Gaze;
                    mode = "Gaze";
                    reStart_bool = true;
                    // Start at the end of this method resets createHeatMap, so GameEnd is cleared
                    // here to keep the end branch from firing at once for the new, empty round.
                    StaticVariableField_For_GazeTest.GameEnd = false;
                    break;
                case 2:
                    lineCanvas_obj = lineCanvasGazeFollow;
                    heatMapCanvas_obj = HeatMapCanvas_GazeFollow;
                    mode = "Following";
                    break;
            }
        }

        //Canvasの表示
        try
        {
                // File.Move throws if a target already exists; the error is only logged, and the
                // finally block still reads from the GazeData paths.
                File.Move(".\\YOUR_RECORD\\" + playDate + "_HM.png", ".\\YOUR_RECORD\\GazeData\\" + playDate + "_" + mode + "_HM.png");
                File.Move(".\\YOUR_RECORD\\" + playDate + "_Line.png", ".\\YOUR_RECORD\\GazeData\\" + playDate + "_" + mode + "_Line.png");
                File.Move(".\\YOUR_RECORD\\" + playDate + "_GP.png", ".\\YOUR_RECORD\\GazeData\\" + playDate + "_" + mode + "_GP.png");
        }
        catch
        {
            Debug.Log( "Error");
        }
        finally
        {
                lineCanvas_obj.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);//解像度
                ReadPng(".\\YOUR_RECORD\\GazeData\\" + playDate + "_" + mode + "_HM.png");

            var texture = ReadPng(".\\YOUR_RECORD\\GazeData\\" + playDate + "_" + mode + "_Line.png");
            lineCanvas_obj.SetActive(true);

            // Pivot Vector2.zero anchors the sprite at its bottom-left corner over the full
            // texture.
            var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            lineCanvas_obj.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
            heatmap_flag = 0;
            createHeatMap = true;
            // Turning the canvas off and on makes Unity run OnDisable and OnEnable on its
            // components even if it was already active.
            heatMapCanvas_obj.SetActive(false);
            heatMapCanvas_obj.SetActive(true);
        }

        // The clone, not the shown canvas, renders through pdfforHeatMapCamera at distance 35.
        // Only its root and direct children move to layer 11; deeper descendants keep their layer.
        var HeatMapCanvas=Instantiate(heatMapCanvas_obj, Vector3.zero, Quaternion.identity);

        //Create PDF Canvas
        HeatMapCanvas.GetComponent<Canvas>().enabled = true;
        HeatMapCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        HeatMapCanvas.GetComponent<Canvas>().worldCamera = pdfforHeatMapCamera;
        HeatMapCanvas.GetComponent<Canvas>().planeDistance = 35;



        //Change Layer
        HeatMapCanvas.layer = 11;
        foreach (Transform tm in HeatMapCanvas.transform)
        {
            tm.gameObject.layer = 11;
        }
        CanvasScaler ForHeatMapCanvasScaler;
        ForHeatMapCanvasScaler = HeatMapCanvas.GetComponent<CanvasScaler>();
        // pDFCreate receives the clone's CanvasScaler; the static flag tells other code a PDF
        // canvas now exists.
        pDFCreate.GetTraceCanvasData(ForHeatMapCanvasScaler);
        StaticVariableField_For_GazeTest.CreatedPDF_HeatMapCanvas = true;
        // Set only by round 1 of "Both" mode: Start resets the round state and raises
        // startCount_int to 2, so the next round is handled as Following.
        if(reStart_bool == true)
        {
            Start();
            reStart_bool = false;
        }

    }
}
