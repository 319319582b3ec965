// WordPadScene and MainScene, built in code: the word pad's Manager with its 46-panel board,
// answer and input texts, result canvases and countdown; MainScene adds the 31 dwell kana keys
// and the SerialManager.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    /// <summary>
    /// The order here matters: WordPad builds voice_List from this array in order, so index 0 is
    /// the clip Voice_あ and index 45 is Voice_ん.
    /// </summary>
    static readonly string[] Kana =
    {
        "あ", "い", "う", "え", "お", "か", "き", "く", "け", "こ", "さ", "し", "す", "せ", "そ", "た", "ち", "つ", "て", "と",
        "な", "に", "ぬ", "ね", "の", "は", "ひ", "ふ", "へ", "ほ", "ま", "み", "む", "め", "も", "や", "ゆ", "よ", "ら", "り",
        "る", "れ", "ろ", "わ", "を", "ん"
    };

    static void WordPadScene()
    {
        WordPad();
    }

    /// <summary>
    /// MainScene builds the full word pad first, then puts the dwell keys on the canvas WordPad
    /// returns and adds the serial link.
    /// </summary>
    static void MainScene()
    {
        Canvas keys = WordPad();
        // 注視で入力するかなのキー
        string[] names = { "A", "I", "U", "E", "O", "KA", "KI", "KU", "KE", "KO", "TA", "TI", "TSU", "TE", "TO", "HA", "HI", "HU", "HE", "HO", "MA", "MI", "MU", "ME", "MO", "YA", "YU", "YO", "WA", "WO", "N" };
        // Keys are laid out eight per row, 200 apart in x and 100 apart in y. For i = 9 (KI) that
        // is column 1, row 1, giving x -550 and y -280. The 31 keys fill three full rows and seven
        // places of a fourth.
        for (int i = 0; i < names.Length; i++)
        {
            GameObject key = Image(names[i], keys.transform, -750 + (i % 8) * 200, -180 - (i / 8) * 100, 180, 90).gameObject;
            Slider slider = Slider(names[i] + "Slider", key.transform, 0, -40);
            // Each key's script is the class named exactly like the key, looked up by name in
            // Assembly-CSharp. Type.GetType returns null when no such class exists, so a new key
            // name needs a class of that name.
            Component script = key.AddComponent(Type.GetType(names[i] + ", Assembly-CSharp"));
            Set(script, "slider", slider);
            // Each key's select sound is the clip Select_ followed by its name, for example
            // Select_KA.
            Set(script, "Select_Se", Clip("Select_" + names[i], 0.3f));
            key.AddComponent<AudioSource>();
        }
        // When SERIAL_PORT is unset, the port name is empty, which SerialManager.Start treats as
        // no port.
        Wire(Add<SerialManager>(Obj("SerialManager")), "portName", Environment.GetEnvironmentVariable("SERIAL_PORT") ?? "");
    }

    /// <summary>The word pad's Manager set-up; returns the canvas the board stands on.</summary>
    static Canvas WordPad()
    {
        Camera("Main Camera", 0, 1, -10, "MainCamera");
        EventSystem();
        GameObject sounds = Obj("SoundObjects");
        AudioSource selectSE = Audio("SelectSEObject", sounds.transform);
        AudioSource voice = Audio("VoiceSEObject", sounds.transform);
        // VoiceSESet is given its own AudioSource and one clip per kana, in Kana order.
        Wire(Add<VoiceSESet>(voice.gameObject), "this_AudioSource", voice, "voice_List", Kana.Select(k => Clip("Voice_" + k, 0.5f)).ToList());
        BGMController bgmController = Bgm();

        Canvas canvas = Canvas("WordPadCanvas", 0);
        Transform c = canvas.transform;
        GameObject board = Ui("WordPanelBoard", c, 0, 150, 900, 450);
        TMP_Text answer = Tmp("AnswerText", c, 0, 450, "", 1200, 90);
        TMP_Text input = Tmp("InputText", c, 0, 350, "", 1200, 90);
        // The two frames are children of the answer and input texts, placed at x -500 inside them.
        GameObject wordFrame = Image("WordFrame", answer.transform, -500, 0, 90, 90).gameObject;
        GameObject inputWordFrame = Image("InputWordFrame", input.transform, -500, 0, 90, 90).gameObject;
        Text setText = Text("LoopCountText", c, 800, 480, "", 200);

        // 結果
        Canvas result = Canvas("WordPadResultCanvas", 5);
        // The result, test result and error canvases all start hidden.
        result.enabled = false;
        // The result background is 600 wide and its forLoopOver6 form is 450 wide. Both
        // backgrounds, like the word and time texts, go through Host.Prefab and are handed to the
        // Manager.
        GameObject background = Host.Prefab(Ui("ResultBackground", null, 0, 0, 600, 60));
        GameObject backgroundOver6 = Host.Prefab(Ui("ResultBackground_forLoopOver6", null, 0, 0, 450, 60));
        GameObject resultWord = Host.Prefab(Tmp("ResultWordText", null, 0, 0, "", 50, 30).gameObject);
        GameObject resultTime = Host.Prefab(Tmp("ResultTimeText", null, 0, 0, "", 50, 30).gameObject);
        TMP_Text clearTime = Tmp("ClearTimeText", result.transform, 0, 400, "", 600);
        BackToTitle(result.transform, 750, -450, selectSE);
        Canvas testResult = Canvas("TestResultCanvas", 6);
        testResult.enabled = false;
        BackToTitle(testResult.transform, 750, -350, selectSE);
        Canvas error = Canvas("ErrorCanvas", 7);
        error.enabled = false;

        // カウントダウンと開始前の注意
        Canvas caution = CautionCanvas();
        GameObject startParent = Ui("StartTextParent", c, 0, 0, 400, 300);
        Text startText = Text("StartText", startParent.transform, 0, 0, "", 400, 300);
        // The start text's parent starts hidden, and CountDownScript is given it together with the
        // text.
        startParent.SetActive(false);
        CountDownSE countSE = CountDown();

        Manager manager = Add<Manager>(Obj("Manager"));
        // Text, Answer_Text and Canvas are set directly and the rest through Wire. Canvas here
        // holds the board object, not a Canvas component.
        manager.Text = input.gameObject;
        manager.Answer_Text = answer;
        manager.Canvas = board;
        Wire(manager, "wordPanel", WordPanelPrefab(), "setText", setText, "BGM", bgmController, "CorrectSE", Audio("CorrectSEObject", null),
            "resultCanvas", result.gameObject, "inputWordsText_InputWords", resultWord, "inputWordsText_Time", resultTime,
            "clearTime_txt", clearTime, "inputWordsAndTimesBackground_obj", background, "inputWordsAndTimesBackground_forLoopOver6_obj", backgroundOver6,
            "testResultCanvas", testResult, "testResultText", Tmp("TestResultText", testResult.transform, 0, 100, "", 1600, 300),
            "testResultTimeText", Tmp("TestResultTimeText", testResult.transform, 0, -200, "", 600), "errorCanvas", error,
            "wordFrame_Obj", wordFrame, "inputWordFrame_Obj", inputWordFrame);
        Wire(Add<CountDownScript>(Obj("CountDownScript")), "parentStartText", startParent, "startText", startText,
            "cautionCanvas", caution.gameObject, "manager", manager, "countSE", countSE);
        // The board's canvas is returned so that MainScene can put its keys on it.
        return canvas;
    }

    /// <summary>The button back to the title on a result canvas.</summary>
    static void BackToTitle(Transform parent, float x, float y, AudioSource selectSE)
    {
        // Button is given no target or method here; the click is hooked to back.Clicked explicitly
        // below.
        Button b = Button("BackToTitleBtn", parent, x, y, null, null, "タイトル");
        BackToTitleBtn back = Add<BackToTitleBtn>(b.gameObject);
        b.onClick.AddPersistentListener(back, "Clicked");
        Wire(back, "selectSE", selectSE);
    }

    /// <summary>A kana panel of the board: the panel's text is set from thisWord at Start.</summary>
    static GameObject WordPanelPrefab()
    {
        GameObject g = Host.Prefab(Image("WordPanel", null, 0, 0, 80, 80).gameObject);
        g.AddComponent<Button>();
        g.AddComponent<Animator>();
        Image circle = Image("GazeCircle", g.transform, 0, 0, 80, 80);
        // The gaze circle starts hidden. Neither it nor the text is a raycast target, so pointer
        // events hit the panel's own Image and Button instead of these children.
        circle.enabled = false;
        circle.raycastTarget = false;
        TMP_Text text = Tmp("WordPanelText", g.transform, 0, 0, "", 80, 80);
        text.raycastTarget = false;
        Wire(Add<WordPanelController>(g), "gazeCircle", circle, "thisWordText", text);
        return g;
    }
}
