/*
 * Runs one scene of a letter-entry test. It lays out 46 kana panels on a canvas, shows a sequence
 * of target letters per round, and checks the newest entry of the static Input_list against the
 * next expected letter each time Input_Words is raised. Awake builds the panels and state, Start
 * (called again when each round ends) builds the next round's targets and frames, and Update
 * drives timing, mouse-position sampling and round progression. When the last round ends, or the
 * 180-second limit passes in "Both" mode, Write_Log writes a per-input CSV and lays out a
 * per-letter timing table on the result canvas. In "Both" mode it then posts the scores and
 * appends a row to a local experiment CSV, and both coroutines read the totals held in this
 * class's fields.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;

/// <summary>
/// The static fields (Input_list, Input_Words, EndCountDown, Out_Time) are the channel to other
/// objects. The private lists and counters carry over from round to round because Start does not
/// clear them.
/// </summary>
public class Manager : MonoBehaviour {
    /// <summary>
    /// Object whose TMP_Text receives each correctly entered letter; Awake caches that component as
    /// input_text.
    /// </summary>
    public GameObject Text;
    /// <summary>
    /// Shows the target letters; it stays disabled until the countdown ends, and answer_text is
    /// read from the same object.
    /// </summary>
    public TMP_Text Answer_Text;
    public GameObject Cover;

    public GameObject[] Panel;
    public GameObject Canvas;
    public Vector3[] panel_pos;
    public Transform[] position;

    //単語入力用プレハブ
    [SerializeField] private GameObject wordPanel;

    //視過点表示オブジェクト
    [SerializeField] private GameObject gazeMouse;

    //発表の際の下画面のテキスト
    [SerializeField] private Text setText;

    //BGM
    [SerializeField] private BGMController BGM;

    //正解時のSE
    [SerializeField] private AudioSource CorrectSE;

    //結果情報Canvas
    [SerializeField] private GameObject resultCanvas;

    //クリア時間文字列
    [SerializeField] private GameObject inputWordsText_InputWords;

    [SerializeField] private GameObject inputWordsText_Time;

    [SerializeField] private TMP_Text clearTime_txt;

    [SerializeField] private GameObject inputWordsAndTimesBackground_obj;

    [SerializeField] private GameObject inputWordsAndTimesBackground_forLoopOver6_obj;

    //リザルト用キャンバス
    [SerializeField] private Canvas testResultCanvas;
    //リザルト用テキスト
    [SerializeField] private TMP_Text testResultText;

    [SerializeField] private TMP_Text testResultTimeText;

    [SerializeField] private Canvas errorCanvas;

    /// <summary>
    /// Both texts start with a &lt;mspace=1em&gt; rich-text tag, and the frame builders count
    /// letters only after its closing '&gt;'.
    /// </summary>
    private TMP_Text input_text;
    private TMP_Text answer_text;

    /// <summary>
    /// Every letter entered in this scene, right or wrong, in order; created in Awake and never
    /// cleared between rounds. This class never adds to it; it only reads Count and the last entry.
    /// </summary>
    public static List<string> Input_list;
    public static List<float> Out_Time;
    /// <summary>
    /// Copy of Input_list.Count, refreshed every frame; it is the denominator of the accuracy rate,
    /// so each wrong letter lowers the rate.
    /// </summary>
    private int count_list;
    private int old_count_list;
    /// <summary>
    /// Targets of all rounds so far, one letter per entry; Start appends the next round without
    /// clearing, so correct_num indexes it across rounds.
    /// </summary>
    private List<string> answer;
    /// <summary>
    /// Value of time at each correct letter, parallel to answer; on a timeout one extra entry holds
    /// the finish time.
    /// </summary>
    private List<float> answer_time;

    private List<string> answer_Words;

    public static bool Input_word;
    /// <summary>
    /// This class only lowers it; Update handles one letter each time it finds it true.
    /// </summary>
    public static bool Input_Words;

    /// <summary>
    /// Letters matched so far over all rounds, which is also the index in answer of the next
    /// expected letter.
    /// </summary>
    private int correct_num;
    /// <summary>
    /// Seconds since the countdown ended, advanced only while time_Flag is set.
    /// </summary>
    private float time;
    private bool time_Flag;
    public static bool Vibe;
    /// <summary>
    /// Cleared in Awake; once it is set, the next Update starts the timer and shows the targets.
    /// </summary>
    public static bool EndCountDown;
    /// <summary>
    /// Keeps a finished round from being handled twice; Start clears it for the next round.
    /// </summary>
    private bool log_Flag;

    private string start_Up_Time;                   //プログラム開始時の 時間をYYYYMMDD_hhmmss型で保持する

    private const string SERVER_URL_FOR_EXPERIMENT = "https://www.gaze-lab.example/research/GazeTestGame/PreExperimentData/";
    /// <summary>
    /// Sent with the form and written to the local experiment CSV.
    /// </summary>
    private const string VERSION = "ver. 0.02";

    private string ExperimentDate;              //実験実施時の時間
    private Vector3 Canvas_pos;

    //1単語の画面占有率
    private const float POSX_BUFF = 55f;

    //4行目以下の時間表示用Y座標バッファ
    private const float POSY_BUFF = 30f;

    //画面への文字描画を減らなくする用
    private const float BGOBJ_POSY_BUFF = 70f;

    //6画面プレイ時の1単語の画面占有率
    private const float POSX_SMALLBUFF = 40f;

    /// <summary>
    /// Seconds after which a "Both" mode session ends even if letters remain.
    /// </summary>
    private const float TIMELIMIT = 180f;

    private const int WORDS_FONTSIZE_SMALL = 25;

    private const int TIMES_FONTSIZE_SMALL = 15;

    private int[] wordNum;
    private AudioSource selectSE;
    private bool gameStart;
    /// <summary>
    /// Rounds completed; it also selects the round's string in TextInputDataArray and the offset
    /// into answer.
    /// </summary>
    private int loopCount;
    private Text resultText;
    //単語パネルの座標
    private Vector3[] wordPadPos;
    /// <summary>
    /// Last count_list value that was logged, so the log line appears only when the count changes.
    /// </summary>
    private float debug_flo;
    /// <summary>
    /// True when PlayMode is "Both"; it enables the time limit and the server upload.
    /// </summary>
    private bool bothMode_bool;
    /// <summary>
    /// Set only when the time limit ends the session; Write_Log then shortens each round to the
    /// letters actually matched.
    /// </summary>
    private bool finish_bool;

    //総移動距離
    private float totalDistance;

    //X座標リスト
    private List<float> gazePosX;

    //Ｙ座標リスト
    private List<float> gazePosY;

    /// <summary>
    /// First IPv4 address found in Awake, or empty; it is written only to the local experiment CSV,
    /// not to the posted form.
    /// </summary>
    private string ipAddress;

    /// <summary>
    /// Clones of wordFrame_Obj for the second and later target letters; the template itself frames
    /// the first letter.
    /// </summary>
    private List<GameObject> wordFrameObj_List;
    private List<GameObject> inputWordFrameObj_List;

    [SerializeField]
    private GameObject wordFrame_Obj;

    [SerializeField]
    private GameObject inputWordFrame_Obj;

    /// <summary>
    /// Runs once per scene load: resets per-scene state, lays out the letter panels and reads the
    /// play mode. Start then builds the first round.
    /// </summary>
    void Awake()
    {   
        Input_list = new List<string>();
        answer = new List<string>();
        answer_time = new List<float>();
        answer_Words = new List<string>();
        gazePosX = new List<float>();
        gazePosY = new List<float>();
        ipAddress = GetLocalIPAddress();
        Debug.Log("IP : " + ipAddress);
        // Gives the per-input CSV its file name, so one scene load maps to one file.
        start_Up_Time = System.DateTime.Now.ToString("yyyyMMdd_HHmmss");

        Canvas_pos = Canvas.transform.position;
        loopCount = 0;
        correct_num = 0;
        time = 0;
        debug_flo = 0;
        totalDistance = 0;
        wordNum = new int[46];
        wordPadPos = new Vector3[46];
        //位置情報(上下は5つずつ、左右のみ10ずつ増えるような法則でx，y座標を決定)
        int indexNum = 0;
        // The 10×5 grid has 50 cells but there are only 46 letters. After i is 35, 37, 45 or 47
        // the switch skips the next cell (36, 38, 46, 48), which leaves gaps in the や and わ
        // columns. i / 5 picks the column, stepping x down from 380 by 85, and i % 5 picks the
        // row, stepping y down from 105 by 85. For example, i = 37 is stored at index 36 as (-215,
        // -65).
        for (int i = 0; i < 50; i++)
        {
            wordPadPos[indexNum] = new Vector3((380 - (i / 5) * 85), (105 - (i % 5) * 85), 0);
            indexNum++;

            switch (i)
            {
                case 35:
                case 37:
                case 45:
                case 47:
                    i++;
                    break;
            }
        }

        //それぞれの位置へ初期化(スプリクトで数を数える)
        for (int j = 0; j < 46; ++j)
        {
            // Each panel gets words[j] here, before MakeAnswerWords shuffles the array, so the
            // panel letters keep table order. The position is set again as localPosition after
            // parenting, so the grid is relative to Canvas.
            GameObject targetPanel = Instantiate(wordPanel, wordPadPos[j], new Quaternion(0, 0, 0, 0));
            targetPanel.transform.parent = Canvas.transform;
            targetPanel.transform.localPosition = wordPadPos[j];
            targetPanel.GetComponent<WordPanelController>().thisWord = words[j];
        }

        DontDestroy_object.Game_Counter -= 1;
        // Found by its hierarchy path; the scene-change keys in Update play it.
        selectSE = GameObject.Find("SoundObjects/SelectSEObject").GetComponent<AudioSource>();
        EndCountDown = false;
        gameStart = false;
        time_Flag = false;
        // Targets stay hidden until Update sees EndCountDown.
        Answer_Text.enabled = false;
        input_text = Text.GetComponent<TMP_Text>();
        answer_text = Answer_Text.GetComponent<TMP_Text>();

        //テスト実験での問題数と現在の順番
        setText.text = (loopCount + 1).ToString() + "/" + StaticVariableField_For_GazeTest.WORD_LOOPCOUNT.ToString();

        if (StaticVariableField_For_GazeTest.PlayMode == "Both")
        {
            bothMode_bool = true;
            finish_bool = false;
        }
        else
        {
            bothMode_bool = false;
            finish_bool = false;
        }

        //WordPad遊んだかどうか。trueで遊んだっていう判定になる。
        StaticVariableField_For_GazeTest.Agree_bool = true;
    }

    /// <summary>
    /// Resets the per-round display and flags and builds the next round; Update calls it again
    /// after each round except the last. Input_list, answer, answer_time, correct_num and time are
    /// not reset, so they run on across rounds.
    /// </summary>
    void Start()
    {

        Out_Time = new List<float>();

        count_list = 0;
        old_count_list = 0;
        Input_word = false;
        Answer_Text.text = "";
        // Correct letters are appended after this tag in Update.
        input_text.text = "<mspace=1em>";

        MakeAnswerWords();

        log_Flag = false;

        Input_Words = false;   
    }

    /// <summary>
    /// Appends the current round's targets to answer, shows them, then rebuilds both frame rows
    /// with one frame per target letter. In "Random" mode the letters come from the shuffled words
    /// array; otherwise the round's string TextInputDataArray[loopCount] is split into single
    /// characters.
    /// </summary>
    private void MakeAnswerWords()
    {
        answer_text.text = "<mspace=1em>";
        if (TextInputDataManager.TextInputDataStr == "Random")
        {
            //ランダムに単語を20まで選択
            for (int i = 0; i < 20; i++)
            {
                // Each of the first 20 slots is swapped with a random slot from 0 to 45, because
                // the int Range excludes 46. The array is shuffled in place, so each round starts
                // from the previous round's order.
                int RNUM = Random.Range(0, 46);
                string swp = words[i];
                words[i] = words[RNUM];
                words[RNUM] = swp;
            }
            for (int i = 0; i < StaticVariableField_For_GazeTest.MAXWORDNUM; i++)
            {
                //ループ一週間の問題に合った単語を追加
                answer.Add(words[i]);
                // answer keeps the earlier rounds, so the new letter is at i + loopCount ×
                // MAXWORDNUM. With MAXWORDNUM 5, in the second round i = 0 reads answer[5], the
                // letter just added.
                answer_text.text += answer[i + loopCount * StaticVariableField_For_GazeTest.MAXWORDNUM];
            }
            MakeWordFrame(answer_text);
            MakeInputWordFrame(input_text, answer_text.text);
        }

        //単語リストの作成
        else
        {
            string tmpStr = TextInputDataManager.TextInputDataArray[loopCount];

            for (var i = 0; i < tmpStr.Length; i++)
            {
                // Substring(i, 1) takes one UTF-16 unit, so each kana becomes its own target.
                answer.Add(tmpStr.Substring(i, 1));
            }
            answer_text.text += tmpStr;

            MakeWordFrame(answer_text);
            MakeInputWordFrame(input_text, answer_text.text);
        }
        // Input frames stay hidden before the countdown ends and show at once in later rounds,
        // since gameStart is true by then.
        InputWordFrameHideManager(gameStart);
        Debug.Log("Here");
    }

    /// <summary>
    /// Each frame it flags cheating, starts the timer once the countdown ends, handles the scene
    /// keys, samples the mouse position and checks at most one new letter.
    /// </summary>
    void Update()
    {
        // This only sets the cheat flag; nothing here clears it.
        if(StaticVariableField_For_GazeTest.NotDetectingEyes_int >= StaticVariableField_For_GazeTest.CHEAT_int)
        {
            StaticVariableField_For_GazeTest.Cheating_bool = true;
        }

        // gameStart makes this run once per scene, so later rounds keep the timer running instead
        // of restarting it.
        if (EndCountDown && !gameStart)
        {
            Answer_Text.enabled = true;
            time_Flag = true;
            gameStart = true;
            WordFrameHideManager(true);
            InputWordFrameHideManager(true);
        }

        // Reload is blocked in "Both" mode; T and Escape still return to the title.
        if (Input.GetKeyDown(KeyCode.R) && StaticVariableField_For_GazeTest.PlayMode != "Both")
        {
            SceneManager.LoadScene("WordPadScene");
            selectSE.Play();
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            SceneManager.LoadScene("TitleScene");
            selectSE.Play();
        }
        //エスケープの追加
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            DontDestroy_object.Load_Name = true;
            DontDestroy_object.Reset_Use_VIbeMan = true;
            SceneManager.LoadScene("TitleScene");
            selectSE.Play();

        }

        if (time_Flag)
        {
            time += Time.deltaTime;

            // One sample per frame while timing, so the number of samples depends on frame rate;
            // GetTotalDistance sums the path between them.
            gazePosX.Add(Input.mousePosition.x);
            gazePosY.Add(Input.mousePosition.y);
        }

        // Read before the letter check, so count_list - 1 is the newest entry.
        count_list = Input_list.Count;
        
        if( debug_flo != count_list){
            Debug.Log("countList : "+count_list.ToString());
            debug_flo = count_list;
        }
        // Only the last entry is compared, so the letter must already be in Input_list when
        // Input_Words is set. A wrong letter changes nothing here but still counts in count_list.
        if (Input_Words)
        {
            if (answer[correct_num] == Input_list[count_list - 1])
            {
                correct_num += 1;
                input_text.text += (Input_list[count_list - 1]);
                answer_time.Add(time);
                // A round ends when correct_num reaches answer.Count. Start appends the next round
                // to answer, so this becomes true again only after that round is typed.
                if (correct_num == answer.Count && !log_Flag)
                {
                    log_Flag = true;
                    loopCount += 1;
                    // For any round but the last, Start builds the next one and the timer keeps
                    // running. After the last round the timer stops and Write_Log runs once.
                    if (loopCount != StaticVariableField_For_GazeTest.WORD_LOOPCOUNT)
                    {
                        Start();
                        CorrectSE.Play();
                        setText.text = (loopCount + 1).ToString() + "/" + StaticVariableField_For_GazeTest.WORD_LOOPCOUNT.ToString();
                        Debug.Log("Start In");
                    }
                    else if (loopCount == StaticVariableField_For_GazeTest.WORD_LOOPCOUNT)
                    {
                        time_Flag = false;
                        //実験状態なら実験のログをExpflagログに残す
                        Write_Log();
                    }
                }
            }
            // The flag is cleared even on a miss, and the return skips the time-limit check for
            // this frame.
            Input_Words = false;
            return;
        }

        // In "Both" mode the session ends at 180 s. The extra answer_time entry gives the letter
        // in progress a time for the CSV, and finish_bool keeps this from firing again.
        if (bothMode_bool && !finish_bool && time >= TIMELIMIT)
        {
            time_Flag = false;
            answer_time.Add(time);
            finish_bool = true;
            Write_Log();
        }
    }

    /// <summary>
    /// Ends the session: writes the per-input CSV, hides the play canvas, lays out the per-letter
    /// timing table on resultCanvas, and in "Both" mode starts the upload. It expects answer_time
    /// to hold one entry per matched letter, plus one more if the time limit ended the session.
    /// </summary>
    public void Write_Log()
    {
        // This is the percentage of correct letters over all inputs made. For example, 15 correct
        // letters with 20 inputs gives 15 / 20 × 100 = 75.
        float output_flo = (correct_num / (count_list * 1.0f)) * 100;
        int average = Out_Time.Count;
        int num_log = 0;
        bool flag = false;


        Debug.Log(answer_time);

        Debug.Log("LogWrite...");

        // The finally block creates the WordPad subfolder even if the outer check throws;
        // CreateDirectory does nothing when the folder already exists. Both paths are relative to
        // the working directory.
        try
        {
            // フォルダ（ディレクトリ）の存在確認
            string folderPath_YourRecordDirectory = ".\\YOUR_RECORD";

            if (!System.IO.Directory.Exists(folderPath_YourRecordDirectory))
            {
                System.IO.Directory.CreateDirectory(folderPath_YourRecordDirectory);

            }
        }finally
        {
            string folderPath_WordPadRecordDirectory = ".\\YOUR_RECORD\\WordPad";

            if (!System.IO.Directory.Exists(folderPath_WordPadRecordDirectory))
            {
                System.IO.Directory.CreateDirectory(folderPath_WordPadRecordDirectory);
            }
        }

        string dataPath = "Word_" + start_Up_Time + ".csv";
        // The file is overwritten, not appended, because the second argument is false. Code page
        // 65001 is UTF-8.
        StreamWriter sw = new StreamWriter(".\\YOUR_RECORD\\WordPad\\" + dataPath, false, System.Text.Encoding.GetEncoding(65001)); // Write File

        sw.Write("Answer");
        sw.Write(",");
        sw.Write("Correct");
        sw.Write(",");
        sw.Write("Time[s]");
        sw.WriteLine();

        Debug.Log("answer : " + answer.Count.ToString());
        Debug.Log("inputlist : " + Input_list.Count.ToString());

        // Each input is one row: the letter typed, then the expected letter and its finish time,
        // but only on the first attempt at that letter. flag marks that the current letter already
        // had a miss, so later attempts at it leave those cells blank. For targets あ, い and inputs
        // あ, か, い the rows are "あ,あ,t0", "か,い,t1," and "い,,,", where t1 is when い was finally
        // entered.
        for (int i = 0; i < count_list; i++)
        {
            sw.Write(Input_list[i]);
            sw.Write(",");
            if (answer[num_log] == Input_list[i])
            {
                if (!flag)
                {
                    sw.Write(answer[num_log]);
                    sw.Write(",");
                    sw.Write(answer_time[num_log]);
                }
                else
                {
                    sw.Write("");
                    sw.Write(",");
                    sw.Write("");
                    sw.Write(",");
                    flag = false;
                }
                num_log++;
            }
            else if (!flag)
            {
                sw.Write(answer[num_log]);
                sw.Write(",");
                sw.Write(answer_time[num_log]);
                sw.Write(",");
                flag = true;
            }
            else
            {
                sw.Write("");
                sw.Write(",");
                sw.Write("");
                sw.Write(",");
            }

            sw.WriteLine();
        }
        sw.WriteLine();
        // The last line holds the accuracy percentage with three decimals.
        sw.Write("正答率," + output_flo.ToString("N3") + "%");
        
        sw.Flush();
        sw.Close();

        answer_text.text = "";
        input_text.text = "";

        resultCanvas.GetComponent<Canvas>().enabled = true;

        // Hides the play Canvas, which holds the letter panels created in Awake.
        Canvas.SetActive(false);

        //フィードバック表示のための準備
        float height = 12f;
        float tmp_pos_x_f;
        float resultPosX = -140f;
        float resultPosY = 60f;

        // Each round's row is a background placed at (resultPosX, resultPosY) and moved down 70
        // per round. From the sixth round (i == 5) X flips sign and Y returns to 60, which starts
        // a second column. With 6 or more rounds the smaller background and the -223 start are
        // used.
        if (StaticVariableField_For_GazeTest.WORD_LOOPCOUNT >= 6)
        {
            resultPosX = -223f;
        }

        clearTime_txt.text = "クリア時間 : " + time.ToString("N2") + "s";

        // Offset of the round's first letter within answer and answer_time; it advances by each
        // round's letter count.
        int nowAnswerWordPos_int = 0;

        for (int i = 0; i < StaticVariableField_For_GazeTest.WORD_LOOPCOUNT; i++)
        {
            float tmp_ansTotalTime_f = 0f;
            // tmp_pos_y_int is the x position of the next letter inside the background, and
            // tmp_pos_x_f is its y. Letters sit at y 12 and their times 30 below, at -18.
            float tmp_pos_y_int = -277f;
            GameObject tmpAchievedWordsTextBackground_otj;

            if (StaticVariableField_For_GazeTest.WORD_LOOPCOUNT >= 6)
            {
                //単語の一文字占有量を変更
                tmp_pos_y_int = -203f;
                tmpAchievedWordsTextBackground_otj = Instantiate(inputWordsAndTimesBackground_forLoopOver6_obj, Vector3.zero, Quaternion.identity);
            }
            else
            {
                tmpAchievedWordsTextBackground_otj = Instantiate(inputWordsAndTimesBackground_obj, Vector3.zero, Quaternion.identity);
            }

            if (i == 5)
            {
                //2列目第一試行へ変更
                resultPosX *= -1;
                resultPosY = 60;
            }
            tmpAchievedWordsTextBackground_otj.transform.parent = resultCanvas.transform;
            tmpAchievedWordsTextBackground_otj.transform.localPosition = new Vector3(resultPosX, resultPosY, 0);
            tmpAchievedWordsTextBackground_otj.transform.localScale = Vector3.one;

            float loopWordNum = 0;
            if (TextInputDataManager.TextInputDataStr == "Random")
            {
                loopWordNum = StaticVariableField_For_GazeTest.MAXWORDNUM;
            }
            else
            {
                loopWordNum = TextInputDataManager.TextInputDataArray[i].Length;
            }

            if (bothMode_bool && finish_bool)
            {
                // After a timeout each round shows only letters actually matched, so indexes stay
                // below correct_num. With 5-letter rounds and correct_num 7, round 0 shows 5,
                // round 1 shows 2 and round 2 shows none.
                loopWordNum = Mathf.Min(loopWordNum, Mathf.Max(0, correct_num - nowAnswerWordPos_int));
            }

            for (int j = 0; j < loopWordNum; j++)
            {
                Debug.Log("answer::" + answer.Count.ToString());
                Debug.Log("nowAnswerWordPos::" + nowAnswerWordPos_int.ToString());

                float tmpAnsTimeDifference_f = 0f;       //単語一文字ごとのクリア時間差分


                tmp_pos_x_f = height;
                GameObject tmpAchievedWordsText_inputWords_otj = Instantiate(inputWordsText_InputWords, Vector3.zero, Quaternion.identity);
                GameObject tmpAchievedWordsText_time_obj = Instantiate(inputWordsText_Time, Vector3.zero, Quaternion.identity);

                tmpAchievedWordsText_inputWords_otj.transform.parent = tmpAchievedWordsTextBackground_otj.transform;
                tmpAchievedWordsText_time_obj.transform.parent = tmpAchievedWordsTextBackground_otj.transform;

                tmpAchievedWordsText_inputWords_otj.transform.localScale = Vector3.one;
                tmpAchievedWordsText_time_obj.transform.localScale = Vector3.one;

                tmpAchievedWordsText_inputWords_otj.transform.localPosition = new Vector3(tmp_pos_y_int, tmp_pos_x_f, 0);
                tmp_pos_x_f -= POSY_BUFF;
                tmpAchievedWordsText_time_obj.transform.localPosition = new Vector3(tmp_pos_y_int, tmp_pos_x_f, 0);
                TMP_Text tmpAchievedWordsText_inputWords_text = tmpAchievedWordsText_inputWords_otj.GetComponent<TMP_Text>();
                TMP_Text tmpAchievedWordsText_time_txt = tmpAchievedWordsText_time_obj.GetComponent<TMP_Text>();

                // Each letter moves the x position 40 in the small layout and 55 otherwise, so
                // normal-layout letters sit at -277, -222, -167 and so on.
                if (StaticVariableField_For_GazeTest.WORD_LOOPCOUNT >= 6)
                {
                    tmp_pos_y_int += POSX_SMALLBUFF;
                    tmpAchievedWordsText_time_txt.fontSize = TIMES_FONTSIZE_SMALL;
                }
                else
                {
                    tmp_pos_y_int += POSX_BUFF;
                }

                tmpAchievedWordsText_inputWords_text.text = (answer[j + nowAnswerWordPos_int]).ToString();

                // Shows how long each letter took. The very first letter uses its absolute time,
                // and every other letter subtracts the previous letter's time, even across a round
                // boundary. Times 1.2, 2.0 and 3.5 display as 1.20, 0.80 and 1.50.
                if (i == 0 && j == 0)
                {
                    tmpAnsTimeDifference_f = answer_time[j + nowAnswerWordPos_int];
                }
                else
                {
                    tmpAnsTimeDifference_f = answer_time[j + nowAnswerWordPos_int] - answer_time[j - 1 + nowAnswerWordPos_int];
                }

                tmpAchievedWordsText_time_txt.text = tmpAnsTimeDifference_f.ToString("N2");
                tmp_ansTotalTime_f += tmpAnsTimeDifference_f;
            }
            //トータル表示
            GameObject tmpAchievedWordsText_time_speace_obj = Instantiate(inputWordsText_Time, Vector3.zero, Quaternion.identity);
            tmpAchievedWordsText_time_speace_obj.transform.parent = tmpAchievedWordsTextBackground_otj.transform;

            // After the loop the x position is one step past the last letter, so the round total,
            // the sum of its differences, lands there on the time row.
            tmpAchievedWordsText_time_speace_obj.transform.localPosition = new Vector3(tmp_pos_y_int, height-POSY_BUFF, 0);
            tmpAchievedWordsText_time_speace_obj.transform.localScale = Vector3.one;

            TMP_Text tmpAchievedWordsText_time_speace_txt = tmpAchievedWordsText_time_speace_obj.GetComponent<TMP_Text>();

            if (StaticVariableField_For_GazeTest.WORD_LOOPCOUNT >= 6)
            {
                tmpAchievedWordsText_time_speace_txt.fontSize = TIMES_FONTSIZE_SMALL;
            }

            tmpAchievedWordsText_time_speace_txt.text += tmp_ansTotalTime_f.ToString("N2");

            resultPosY -= BGOBJ_POSY_BUFF;
            // Adds the count shown above, so after a timeout the offset tracks only the matched
            // letters.
            nowAnswerWordPos_int += (int)loopWordNum;

        }
        BGM.BGMChange();
        //自動プレー用処理
        if (StaticVariableField_For_GazeTest.PlayMode == "Both")
        {
            // Only "Both" mode shows the test result canvas, counts the play and uploads. The
            // coroutine is started by its name string, so the method name must stay
            // SendToServer_forExperiment.
            testResultCanvas.enabled = true;
            StaticVariableField_For_GazeTest.testPlayNum++;

            StartCoroutine("SendToServer_forExperiment");
        }
    }

    //ログをまとめて送信する

    IEnumerator SendToServer_forExperiment()
    {

        // Builds a form from the session's results and the static scores, posts it, and shows both
        // score rows on the test result canvas. The local CSV coroutine is started first but waits
        // a frame before writing, and it computes totalDistance itself.
        StartCoroutine("WriteLog_forExperiment");
        //送信先
        string url = SERVER_URL_FOR_EXPERIMENT;
        Dictionary<string, string> dic = new Dictionary<string, string>();             //日時、視界横幅、視界縦幅、バージョン追加

        WWWForm data = new WWWForm();

        // Empty or null name and age are replaced, so the form always carries a value for them.
        string name = StaticVariableField_For_GazeTest.PlayerName;
        if (name == "" || name == null)
        {
            name = "No Name";
        }

        string age = StaticVariableField_For_GazeTest.PlayerAge;
        if (age == "" || age == null)
        {
            age = "0";
        }

        // Local time in MM/dd/yyyy HH:mm:ss, the same format the local CSV uses.
        string date = System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
        string version = VERSION;
        string screenWidth = Screen.width.ToString();
        string screenHeight = Screen.height.ToString();

        string UserName = System.Environment.UserName;
        string machineName = System.Environment.MachineName;

        string pl = StaticVariableField_For_GazeTest.Pl.ToString("N3");
        string ps = StaticVariableField_For_GazeTest.Ps.ToString("N3");
        string pa = StaticVariableField_For_GazeTest.Pa.ToString("N3");
        string pt = StaticVariableField_For_GazeTest.Pt.ToString("N3");
        string pd = StaticVariableField_For_GazeTest.Pd.ToString("N3");

        string pl_6Panels = StaticVariableField_For_GazeTest.Pl_6Panels.ToString("N3");
        string ps_6Panels = StaticVariableField_For_GazeTest.Ps_6Panels.ToString("N3");
        string pa_6Panels = StaticVariableField_For_GazeTest.Pa_6Panels.ToString("N3");
        string pt_6Panels = StaticVariableField_For_GazeTest.Pt_6Panels.ToString("N3");
        string pd_6Panels = StaticVariableField_For_GazeTest.Pd_6Panels.ToString("N3");

        // The five weights add up to 100 (5 + 25 + 25 + 10 + 35), so scores of 1.0 each total 100,
        // and all at 0.5 give 50.000.
        string totalScore = (StaticVariableField_For_GazeTest.Pl * 5 + StaticVariableField_For_GazeTest.Ps * 25 + StaticVariableField_For_GazeTest.Pa * 25 + StaticVariableField_For_GazeTest.Pt * 10 + StaticVariableField_For_GazeTest.Pd * 35).ToString("N3");
        string totalScore_6Panels = (StaticVariableField_For_GazeTest.Pl_6Panels * 5 + StaticVariableField_For_GazeTest.Ps_6Panels * 25 + StaticVariableField_For_GazeTest.Pa_6Panels * 25 + StaticVariableField_For_GazeTest.Pt_6Panels * 10 + StaticVariableField_For_GazeTest.Pd_6Panels * 35).ToString("N3");

        string objectNum_6Panels = "6";
        string objectNum = StaticVariableField_For_GazeTest.TOTALOBJECTNUM.ToString();

        string gf_Pl = StaticVariableField_For_GazeTest.GF_Pl.ToString("N3");
        string gf_Pa = StaticVariableField_For_GazeTest.GF_Pa.ToString("N3");

        string totalScore_GazeFollow = (StaticVariableField_For_GazeTest.GF_Pl * 50 + StaticVariableField_For_GazeTest.GF_Pa * 50).ToString("N3");
        string objectNum_Following = StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING.ToString();

        string inputTime = time.ToString("N3");
        // The ratio is the correct letters of all rounds over all inputs, × 100. For example, 15
        // / 20 gives 75.000.
        string correctAnswerRate = (correct_num / (count_list * 1.0f) * 100).ToString("N3");
        // Runs the distance sum and waits for that coroutine to finish, one frame, before reading
        // totalDistance. The int cast truncates, so 1234.9 becomes 1234.
        yield return GetTotalDistance();
        string totalDistanceOfEyes = ((int)totalDistance).ToString("D");
        string disa = StaticVariableField_For_GazeTest.DisabilitiesEnabled.ToString();
        string cheat = StaticVariableField_For_GazeTest.Cheating_bool.ToString();

        //PlayModeがBothなら結果をリザルトCanvasに表示する(WordPadCanvasのみ)
        testResultText.text = (StaticVariableField_For_GazeTest.Pl_6Panels * 100).ToString("N2") + "%　" + (StaticVariableField_For_GazeTest.Ps_6Panels * 100).ToString("N2") + "%　" + (StaticVariableField_For_GazeTest.Pa_6Panels * 100).ToString("N2") + "%　" + (StaticVariableField_For_GazeTest.Pt_6Panels * 100).ToString("N2") + "%　" + (StaticVariableField_For_GazeTest.Pd_6Panels * 100).ToString("N2") + "%　" + (StaticVariableField_For_GazeTest.Pl_6Panels * 5 + StaticVariableField_For_GazeTest.Ps_6Panels * 25 + StaticVariableField_For_GazeTest.Pa_6Panels * 25 + StaticVariableField_For_GazeTest.Pt_6Panels * 10 + StaticVariableField_For_GazeTest.Pd_6Panels * 35).ToString("N2") + "\n\n"
            + (StaticVariableField_For_GazeTest.Pl * 100).ToString("N2") + "%　" + (StaticVariableField_For_GazeTest.Ps * 100).ToString("N2") + "%　" + (StaticVariableField_For_GazeTest.Pa * 100).ToString("N2") + "%　" + (StaticVariableField_For_GazeTest.Pt * 100).ToString("N2") + "%　" + (StaticVariableField_For_GazeTest.Pd * 100).ToString("N2") + "%　" + (StaticVariableField_For_GazeTest.Pl * 5 + StaticVariableField_For_GazeTest.Ps * 25 + StaticVariableField_For_GazeTest.Pa * 25 + StaticVariableField_For_GazeTest.Pt * 10 + StaticVariableField_For_GazeTest.Pd * 35).ToString("N2") + "\n\n";
        // The result text above lists the six-panel scores first, each ×100 as a percentage, then
        // its weighted total; the time here is shown with two decimals.
        testResultTimeText.text = time.ToString("N2") + "秒";


        // 送信するデータ
        // ディクショナリを使ってデータを追加していく
        dic.Add("Date", date);
        dic.Add("Version", version);
        dic.Add("ScreenWidth", screenWidth);
        dic.Add("ScreenHeight", screenHeight);
        dic.Add("UserName", UserName);
        dic.Add("ComputerName", machineName);

        dic.Add("Name", name);
        dic.Add("Age", age);

        dic.Add("Linearity_6Panels", pl_6Panels);
        dic.Add("Stability_6Panels", ps_6Panels);
        dic.Add("Accuracy_6Panels", pa_6Panels);
        dic.Add("Time_6Panels", pt_6Panels);
        dic.Add("Distance_6Panels", pd_6Panels);
        dic.Add("TotalScore_6Panels", totalScore_6Panels);
        dic.Add("ObjectNum_6Panels", objectNum_6Panels);

        dic.Add("Linearity", pl);
        dic.Add("Stability", ps);
        dic.Add("Accuracy", pa);
        dic.Add("Time", pt);
        dic.Add("Distance", pd);
        dic.Add("TotalScore", totalScore);
        dic.Add("ObjectNum", objectNum);

        dic.Add("WordPad_InputTime", inputTime);
        dic.Add("WordPad_CorrectAnswerRate", correctAnswerRate);
        dic.Add("WordPad_TotalDistance", totalDistanceOfEyes);
        dic.Add("IndividualsWithDisabilities", disa);
        dic.Add("Cheating", cheat);

        // Each pair becomes one form field, in the order the pairs were added.
        foreach (KeyValuePair<string, string> post_arg in dic)
        {
            //data.AddField("key", "value");    のようにデータを追加する
            //post_argの中にKeyとValueの形でデータがあるので、それをそのまま渡してます
            data.AddField(post_arg.Key, post_arg.Value);
            Debug.Log("key : " + post_arg.Key + "value : " + post_arg.Value);
        }

        // POST通信（データのアップロード）
        UnityWebRequest request = UnityWebRequest.Post(url, data);

        //送信
        yield return request.Send();

        // エラーチェック
        if (request.error != null)
        {
            // An error is only logged; the code below still runs and nothing is retried.
            Debug.Log("error : " + request.error);
        }

        Debug.Log("Sended.");
        request.Dispose();

        // Looks up the gaze object by its clone name; Find returns null when no active object has
        // exactly that name.
        GameObject myExem = GameObject.Find("GazeMouse(Clone)");
        Exe_Awake awake = myExem.GetComponent<Exe_Awake>();
        awake.CheckGazeRunning();
    }

    /// <summary>
    /// Appends one row to a local experiment CSV after waiting one frame, but only while the
    /// eye-loss count stays under the cheat threshold. When that count reaches the threshold
    /// nothing is written locally, although the upload still runs.
    /// </summary>
    IEnumerator WriteLog_forExperiment()
    {
        yield return null;

        if (StaticVariableField_For_GazeTest.NotDetectingEyes_int < StaticVariableField_For_GazeTest.CHEAT_int)
        {
            // The distance is taken before the file is opened, so no frame passes with it open.
            yield return GetTotalDistance();
            string dataPath = Application.dataPath + "/";                      //StartExeづらし対策
            // The file name is relative, so the file lands in the process working directory.
            string fileName = "実験データ.csv";

            StreamWriter sw;                                                      // Write File
            // The header row is written only when the file is new; otherwise the row is appended.
            // Header and row both start with an empty column and list the same 29 fields in the
            // same order.
            if (!System.IO.File.Exists(fileName))
            {
                sw = new StreamWriter(fileName, false, System.Text.Encoding.GetEncoding(65001));
                sw.Write("");
                sw.Write(",");
                sw.Write("Date");
                sw.Write(",");
                sw.Write("Version");
                sw.Write(",");
                sw.Write("ScreenWidth");
                sw.Write(",");
                sw.Write("ScreenHeight");
                sw.Write(",");
                sw.Write("IP Adress");
                sw.Write(",");
                sw.Write("UserName");
                sw.Write(",");
                sw.Write("ComputerName");
                sw.Write(",");
                sw.Write("Name");
                sw.Write(",");
                sw.Write("Age");
                sw.Write(",");

                sw.Write("Linearity_6Panels");
                sw.Write(",");
                sw.Write("Stability_6Panels");
                sw.Write(",");
                sw.Write("Accuracy_6Panels");
                sw.Write(",");
                sw.Write("Time_6Panels");
                sw.Write(",");
                sw.Write("Distance_6Panels");
                sw.Write(",");
                sw.Write("TotalScore_6Panels");
                sw.Write(",");
                sw.Write("ObjectNum_6Panels");
                sw.Write(",");
                sw.Write("Linearity");
                sw.Write(",");
                sw.Write("Stability");
                sw.Write(",");
                sw.Write("Accuracy");
                sw.Write(",");
                sw.Write("Time");
                sw.Write(",");
                sw.Write("Distance");
                sw.Write(",");
                sw.Write("TotalScore");
                sw.Write(",");
                sw.Write("ObjectNum");
                sw.Write(",");
                sw.Write("WordPad_InputTime");
                sw.Write(",");
                sw.Write("WordPad_CorrectAnswerRate");
                sw.Write(",");
                sw.Write("WordPad_TotalDistance");
                sw.Write(",");
                sw.Write("IndividualsWithDisabilities");
                sw.Write(",");

                sw.WriteLine("Cheating");
            }
            else
            {
                sw = new StreamWriter(fileName, true, System.Text.Encoding.GetEncoding(65001));
            }

            //入力情報
            string name = StaticVariableField_For_GazeTest.PlayerName;
            if (name == "" || name == null)
            {
                name = "No Name";
            }

            string age = StaticVariableField_For_GazeTest.PlayerAge;
            if (age == "" || age == null)
            {
                age = "0";
            }

            string date = System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
            string version = VERSION;
            string screenWidth = Screen.width.ToString();
            string screenHeight = Screen.height.ToString();

            //ノートパソコンの情報
            string UserName = System.Environment.UserName;
            string machineName = System.Environment.MachineName;

            //6個並び実験データ（6つめ以降は考えない）
            string pl_6Panels = StaticVariableField_For_GazeTest.Pl_6Panels.ToString("N3");
            string ps_6Panels = StaticVariableField_For_GazeTest.Ps_6Panels.ToString("N3");
            string pa_6Panels = StaticVariableField_For_GazeTest.Pa_6Panels.ToString("N3");
            string pt_6Panels = StaticVariableField_For_GazeTest.Pt_6Panels.ToString("N3");
            string pd_6Panels = StaticVariableField_For_GazeTest.Pd_6Panels.ToString("N3");

            string totalScore_6Panels = (StaticVariableField_For_GazeTest.Pl_6Panels * 5 + StaticVariableField_For_GazeTest.Ps_6Panels * 25 + StaticVariableField_For_GazeTest.Pa_6Panels * 25 + StaticVariableField_For_GazeTest.Pt_6Panels * 10 + StaticVariableField_For_GazeTest.Pd_6Panels * 35).ToString("N3");
            string objectNum_6Panels = "6";

            string pl = StaticVariableField_For_GazeTest.Pl.ToString("N3");
            string ps = StaticVariableField_For_GazeTest.Ps.ToString("N3");
            string pa = StaticVariableField_For_GazeTest.Pa.ToString("N3");
            string pt = StaticVariableField_For_GazeTest.Pt.ToString("N3");
            string pd = StaticVariableField_For_GazeTest.Pd.ToString("N3");

            string totalScore = (StaticVariableField_For_GazeTest.Pl * 5 + StaticVariableField_For_GazeTest.Ps * 25 + StaticVariableField_For_GazeTest.Pa * 25 + StaticVariableField_For_GazeTest.Pt * 10 + StaticVariableField_For_GazeTest.Pd * 35).ToString("N3");
            string objectNum = StaticVariableField_For_GazeTest.TOTALOBJECTNUM.ToString();

            string gf_Pl = StaticVariableField_For_GazeTest.GF_Pl.ToString("N3");
            string gf_Pa = StaticVariableField_For_GazeTest.GF_Pa.ToString("N3");

            string totalScore_GazeFollow = ((StaticVariableField_For_GazeTest.GF_Pl * 50 + StaticVariableField_For_GazeTest.GF_Pa * 50).ToString("N3"));
            string objectNum_Following = StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING.ToString();

            //単語入力用データ
            string inputTime = time.ToString("N3");
            // With no inputs at all this is 0 / 0f, which gives NaN.
            string correctAnswerRate = (correct_num / (count_list * 1.0f) * 100).ToString("N3");
            // totalDistance was filled by the GetTotalDistance call above.
            string totalDistanceOfEyes = ((int)totalDistance).ToString("D");
            string disa = StaticVariableField_For_GazeTest.DisabilitiesEnabled.ToString();

            string cheat = StaticVariableField_For_GazeTest.Cheating_bool.ToString();

            //実行
            sw.Write("");
            sw.Write(",");
            sw.Write(date);
            sw.Write(",");
            sw.Write(version);
            sw.Write(",");
            sw.Write(screenWidth);
            sw.Write(",");
            sw.Write(screenHeight);
            sw.Write(",");
            sw.Write(ipAddress);
            sw.Write(",");
            sw.Write(UserName);
            sw.Write(",");
            sw.Write(machineName);
            sw.Write(",");

            sw.Write(name);
            sw.Write(",");
            sw.Write(age);
            sw.Write(",");

            sw.Write(pl_6Panels);
            sw.Write(",");
            sw.Write(ps_6Panels);
            sw.Write(",");
            sw.Write(pa_6Panels);
            sw.Write(",");
            sw.Write(pt_6Panels);
            sw.Write(",");
            sw.Write(pd_6Panels);
            sw.Write(",");

            sw.Write(totalScore_6Panels);
            sw.Write(",");
            sw.Write(objectNum_6Panels);
            sw.Write(",");

            sw.Write(pl);
            sw.Write(",");
            sw.Write(ps);
            sw.Write(",");
            sw.Write(pa);
            sw.Write(",");
            sw.Write(pt);
            sw.Write(",");
            sw.Write(pd);
            sw.Write(",");

            sw.Write(totalScore);
            sw.Write(",");
            sw.Write(objectNum);
            sw.Write(",");

            sw.Write(inputTime);
            sw.Write(",");
            sw.Write(correctAnswerRate);
            sw.Write(",");
            sw.Write(totalDistanceOfEyes);
            sw.Write(",");
            sw.Write(disa);
            sw.Write(",");
            sw.WriteLine(cheat);
            sw.Flush();
            sw.Close();
        }
    }

    //総移動距離を計算
    IEnumerator GetTotalDistance()
    {
        // Sums the straight-line distance in screen pixels between consecutive mouse samples, so a
        // move from (0,0) to (3,4) adds 5; with fewer than two samples the total is 0. The sum
        // finishes at once, then it yields one frame, so a caller yielding on it resumes a frame
        // later.
        float sum = 0;

        for (int i = 1; i < gazePosX.Count; i++)
        {
            sum += Mathf.Sqrt(Mathf.Pow(gazePosX[i] - gazePosX[i - 1], 2) + Mathf.Pow(gazePosY[i] - gazePosY[i - 1], 2));
        }
        totalDistance = sum;
        yield return null;
    }

    /// <summary>
    /// Returns the first IPv4 unicast address in whatever order the system lists its interfaces,
    /// which can be a loopback address. It returns an empty string if none is found or a
    /// SocketException is thrown; other exceptions are not caught.
    /// </summary>
    private string GetLocalIPAddress()
    {
        try
        {
            var networkInterfacesList = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();        //ネットワークインターフェイスのリストを取得

            foreach (var networkInterface in networkInterfacesList)
            {
                var properties = networkInterface.GetIPProperties();

                foreach (var ip in properties.UnicastAddresses)
                {
                    if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        Debug.Log("found IP " + ip.Address.ToString());
                        return ip.Address.ToString();
                    }
                }
            }
        }
        catch (System.Net.Sockets.SocketException)
        {
        }
        return "";
    }

    /// <summary>
    /// Rebuilds the frames under the target text. Old clones are destroyed, then one clone is
    /// placed 100 units right of the template for each letter after the first. The letter count is
    /// the text after the first '&gt;', the mspace tag's end, so 4 letters give clones at +100,
    /// +200 and +300. The new frames start hidden.
    /// </summary>
    private void MakeWordFrame(TMP_Text targetText)
    {
        if (wordFrameObj_List != null)
        {
            foreach (GameObject oldObj in wordFrameObj_List)
            {
                Destroy(oldObj);
            }
        }

        wordFrameObj_List = new List<GameObject>();

        var targetLength = targetText.text.Split('>')[1].Length;

        for (int i = 1; i < targetLength; i++)
        {
            var word_frame_trans = Instantiate(wordFrame_Obj);
            word_frame_trans.transform.SetParent(targetText.transform, false);
            word_frame_trans.transform.localPosition = new Vector3(wordFrame_Obj.transform.localPosition.x + (i * 100), wordFrame_Obj.transform.localPosition.y, wordFrame_Obj.transform.localPosition.z);
            wordFrameObj_List.Add(word_frame_trans);
        }

        WordFrameHideManager(false);
    }

    //問題の枠の表示に関する処理。最初はTrueでOK
    private void WordFrameHideManager(bool which)
    {
        // Toggles the template and every clone together; MakeWordFrame creates wordFrameObj_List
        // before any call reaches here.
        wordFrame_Obj.SetActive(which);

        foreach (GameObject t in wordFrameObj_List)
        {
            t.SetActive(which);
        }
    }

    /// <summary>
    /// Same rebuild as MakeWordFrame for the typed-letter row, but the count comes from str, the
    /// target text, so there is one input frame per target letter. These frames are left visible,
    /// and MakeAnswerWords then applies gameStart.
    /// </summary>
    private void MakeInputWordFrame(TMP_Text targetText, string str)
    {
        if (inputWordFrameObj_List != null)
        {
            foreach (GameObject oldObj in inputWordFrameObj_List)
            {
                Destroy(oldObj);
            }
        }

        inputWordFrameObj_List = new List<GameObject>();

        var targetLength = str.Split('>')[1].Length;

        for (int i = 1; i < targetLength; i++)
        {
            var word_frame_trans = Instantiate(inputWordFrame_Obj);
            word_frame_trans.transform.SetParent(targetText.transform, false);
            word_frame_trans.transform.localPosition = new Vector3(inputWordFrame_Obj.transform.localPosition.x + (i * 100), inputWordFrame_Obj.transform.localPosition.y, inputWordFrame_Obj.transform.localPosition.z);
            inputWordFrameObj_List.Add(word_frame_trans);
        }

        InputWordFrameHideManager(true);
    }

    private void InputWordFrameHideManager(bool which)
    {
        // Same toggle for the input frames; MakeAnswerWords calls it only after MakeInputWordFrame
        // has created the list.
        inputWordFrame_Obj.SetActive(which);

        foreach (GameObject t in inputWordFrameObj_List)
        {
            t.SetActive(which);
        }
    }

    /// <summary>
    /// The 46 kana in table order. Awake maps index j to wordPadPos[j], and MakeAnswerWords
    /// shuffles the array in place, so after the first round its order differs from this one.
    /// </summary>
    private string[] words = new string[46]
    {
        "あ" , "い" , "う" , "え" , "お"
        , "か" , "き" , "く" , "け" , "こ"
        , "さ" , "し" , "す" , "せ" , "そ"
        , "た" , "ち" , "つ" , "て" , "と"
        , "な" , "に" , "ぬ" , "ね" , "の"
        , "は" , "ひ" , "ふ" , "へ" , "ほ"
        , "ま" , "み" , "む" , "め" , "も"
        , "や" , "ゆ" , "よ" , "ら" , "り"
        , "る" , "れ" , "ろ" , "わ" , "を"
        , "ん"
    };
}
