// GazeTestScene, built in code: the gaze (注視) targets, the following (追視) stage, the result
// canvases and cameras, wired to the scripts' fields and handlers.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    static void GazeTestScene()
    {
        // カメラ (the targets stand 45 units in front of the main camera)
        Camera main = Camera("Main Camera", 0, 1, -10, "MainCamera");
        main.fieldOfView = 13f;
        Camera pdfCamera = Camera("PDFCamera", 0, 1000, -10);
        Camera heatMapCamera = Camera("HeatMapCamera", 100, 1, -10);
        heatMapCamera.fieldOfView = 13f;
        heatMapCamera.depth = -2f;
        Camera locusCamera = Camera("GazeFollowLocusCamera", 2000, 1000, -10);
        GameObject resultCamera = Camera("ResultCamera", 0, 1, -10).gameObject;
        resultCamera.SetActive(false);
        EventSystem();

        GameObject sounds = Obj("SoundObjects");
        AudioSource selectSE = Audio("SelectSEObject", sounds.transform);
        Audio("FoundSEObject", sounds.transform);
        Audio("RunAwaySEObject", sounds.transform);
        Audio("DigSEObject", sounds.transform);
        Audio("CorrectSEObject", null);
        BGMController bgmController = Bgm();

        GameObject script = Obj("ScriptObject");
        Calculation calculation = Add<Calculation>(script);
        CreateGraph createGraph = Add<CreateGraph>(script);
        StaticVariableField_For_GazeTest staticField = Add<StaticVariableField_For_GazeTest>(Obj("StaticVariableField_For_GazeTest"));

        // 追視のステージ
        Canvas stageCanvas = Canvas("Canvas", 0);
        GameObject stageParent = Ui("GazeFollowingStageParent", stageCanvas.transform, 0, 0, Screen.width, Screen.height);

        // 結果の画面
        Canvas result = Canvas("ResultCanvas", 1);
        Transform r = result.transform;
        Image background = Image("BackgroundImage", r, 0, 0, Screen.width, Screen.height);
        background.gameObject.SetActive(false);
        TMP_Text modeName = Tmp("ModeNameText", r, 0, 480, "", 600);
        TextMeshProUGUI score1 = Tmp("ScoreText", r, -500, 380, "", 600);
        TextMeshProUGUI score2 = Tmp("ScoreText_2", r, -500, 320, "", 600);
        TextMeshProUGUI time = Tmp("TimeText", r, -500, 260, "", 600);
        GameObject paramImage = Image("ParamImage", r, -500, 0, 500, 500).gameObject;
        paramImage.SetActive(false);
        RadarChart radarChart = Add<RadarChart>(paramImage);
        GameObject chartImage = Image("ChartImage", r, 400, 0, 900, 400).gameObject;
        chartImage.SetActive(false);
        GameObject shortCut = Tmp("ShortCutText", r, 0, -480, "← → : 画面切り替え  T : タイトル  R : リトライ", 1200).gameObject;
        shortCut.SetActive(false);
        Text graphTitle = Text("GraphTitleText", chartImage.transform, 0, 230, "Linearity");
        GraphBtn graphBtn = Add<GraphBtn>(Obj("GraphBtn"));
        Button left = Button("GraphLeftBtn", chartImage.transform, -400, 230, graphBtn, "ClickedLeftBtn", "←", 80);
        Button right = Button("GraphRightBtn", chartImage.transform, 400, 230, graphBtn, "ClickedRightBtn", "→", 80);
        Image lineImage = Image("RegressionLineToggleImage", chartImage.transform, 0, -230, 60, 60);
        Button("LineToggleBtn", chartImage.transform, 100, -230, graphBtn, "ClickedLineToggle", "Line", 80);
        Button("LinearityBtn", chartImage.transform, -420, -230, graphBtn, "ClickedLinearityBtn", "Linearity", 140);
        Button("StabilityBtn", chartImage.transform, -270, -230, graphBtn, "ClickedStabilityBtn", "Stability", 140);
        Button("AccuratyBtn", chartImage.transform, -120, -230, graphBtn, "ClickedAccuratyBtn", "Accuraty", 140);
        Wire(graphBtn, "selectSEObject", selectSE, "btnImage", new[] { left.GetComponent<Image>(), right.GetComponent<Image>() },
            "button", new[] { left, right }, "graphTitle_txt", graphTitle, "lineImage", lineImage);
        MenuBtn menuBtn = Add<MenuBtn>(Obj("MenuBtn"));
        Wire(menuBtn, "selectSE", selectSE);
        Button("RestartBtn", r, 500, -400, menuBtn, "ClickedRestartBtn", "リトライ", 150);
        Button("BackBtn", r, 700, -400, menuBtn, "ClickedBackBtn", "タイトル", 150);
        Button("ForceQuitBtn", r, 850, -480, menuBtn, "ClickedForceQuitBtn", "終了", 100);
        TMP_Text finishText = Tmp("FinishText", r, 0, 0, "", 600, 200);
        Image fade = Image("FadeImage", r, 0, 0, Screen.width, Screen.height);
        fade.color = Color.clear;
        fade.raycastTarget = false;
        AudioSource finishSE = Audio("FinishSEObject", r);
        Text debugText = Text("DebugText", r, 0, -300);

        // パラメータ
        Canvas param = Canvas("ParamCanvas", 2);
        param.enabled = false;
        AssignParamState assign = Add<AssignParamState>(Obj("AssignParamState"));
        string[] names = { "Linearity", "Stability", "Accuracy", "Time", "Distance" };
        Slider[] sliders = names.Select((n, i) => Slider(n + "Slider", param.transform, -500, 300 - i * 100)).ToArray();
        TMP_Text[] texts = names.Select((n, i) => (TMP_Text)Tmp(n + "Text", param.transform, -150, 300 - i * 100)).ToArray();
        GameObject orderOfGaze = OrderOfGazePrefab("OrderOfGaze", 60);
        GameObject bigOrderOfGaze = OrderOfGazePrefab("BigOrderOfGaze", 100);
        Wire(assign, "paramSlider", sliders, "paramText", texts,
            "orderOfGazeParent", Ui("OrderOfGazeParent", param.transform, 200, 0, 800, 600),
            "orderOfGazeObject", orderOfGaze, "bigOrderOfGazeObject", bigOrderOfGaze,
            "originOrderOfGazeObject", Ui("OriginOrderOfGaze", param.transform, 0, 0, 60, 60),
            "bigOriginOrderOfGazeObject", Ui("BigOriginOrderOfGaze", param.transform, 0, 0, 100, 100),
            "parent_OrderOfGazeObject", Ui("ParentOrderOfGaze", param.transform, 200, 0, 800, 600),
            "RegressionLineImage", Image("RegressionLineImage", param.transform, 250, -128.84f, 400, 300).gameObject,
            "paramCanvas", param.gameObject, "pdfCamera", pdfCamera);

        // 視線の軌跡とヒートマップ
        Canvas trace = Canvas("GazeTraceCanvas", 2);
        trace.enabled = false;
        // The gaze canvas shows the heat map and, over it, the gaze path that GazeView loads.
        Canvas gazeCanvas = Canvas("GazeCanvas", 2);
        gazeCanvas.enabled = false;
        Image("HeatMapImage", gazeCanvas.transform, 0, 0, Screen.width, Screen.height);
        GameObject lineCanvas = Image("LineCanvas", gazeCanvas.transform, 0, 0, Screen.width, Screen.height).gameObject;
        lineCanvas.SetActive(false);

        // 追視の結果
        Canvas radarFollowing = Canvas("RadarChartCanvas_Following", 2);
        radarFollowing.enabled = false;
        Image[] chartImages = { Image("LinearityBar", radarFollowing.transform, -100, -200, 100, 0), Image("AccuracyBar", radarFollowing.transform, 100, -200, 100, 0) };
        Button("LinearityBtn_GazeFollow", radarFollowing.transform, -100, -400, graphBtn, "ClickedLinearityBtn_GazeFollow", "Linearity", 140);
        Button("AccuracyBtn_GazeFollow", radarFollowing.transform, 100, -400, graphBtn, "ClickedAccuracyBtn_GazeFollow", "Accuracy", 140);
        Canvas paramFollowing = Canvas("ParamCanvas_Following", 2);
        paramFollowing.enabled = false;
        AssignParamState_GazeFollow assignFollow = Add<AssignParamState_GazeFollow>(Obj("AssignParamState_GazeFollow"));
        Wire(assignFollow, "paramSlider", new[] { Slider("LinearitySlider_Following", paramFollowing.transform, -500, 200), Slider("AccuracySlider_Following", paramFollowing.transform, -500, 100) },
            "paramText", new TMP_Text[] { Tmp("LinearityText_Following", paramFollowing.transform, -150, 200), Tmp("AccuracyText_Following", paramFollowing.transform, -150, 100) },
            "scoreText", Tmp("ScoreText_Following", paramFollowing.transform, 0, 350, "", 600),
            "paramCanvas", paramFollowing.gameObject, "pdfCamera", pdfCamera);
        Canvas stageResult = Canvas("ResultStageCanvas_Following", 2);
        stageResult.enabled = false;
        GameObject locusParent = Ui("GazeFollowLocusParent", stageResult.transform, 600, 300, 200, 200);
        Canvas heatMapFollow = Canvas("HeatMapCanvas_Following", 2);
        heatMapFollow.enabled = false;
        Image("HeatMapImage_Following", heatMapFollow.transform, 0, 0, Screen.width, Screen.height);
        GameObject lineCanvasFollow = Image("LineCanvas_Following", heatMapFollow.transform, 0, 0, Screen.width, Screen.height).gameObject;
        lineCanvasFollow.SetActive(false);
        Canvas throughTest = Canvas("ThroughTestCanvas", 3);
        throughTest.enabled = false;
        Canvas error = Canvas("ErrorCanvas", 3);
        error.enabled = false;

        // 開始前の注意、同意書、カウントダウン
        Canvas caution = CautionCanvas();
        Canvas consent = Canvas("ConsentFormCanvas", 20);
        consent.enabled = false;
        Image("ConsentPanel", consent.transform, 0, 0, Screen.width, Screen.height);
        TMP_Text flash = Tmp("ConsentFlashText", consent.transform, 0, 300, "同意", 400);
        Wire(Add<FlashText>(flash.gameObject), "thisText", flash);
        GameStartScript gameStart = Add<GameStartScript>(Obj("GameStartScript"));
        Button("AgreeBtn", consent.transform, -200, -300, gameStart, "ClickedAgreeBtn", "同意する");
        Button("NonAgreeBtn", consent.transform, 200, -300, gameStart, "ClickedNonAgreeBtn", "同意しない");
        Canvas start = Canvas("StartCanvas", 5);
        Text startText = Text("StartText", start.transform, 0, 0, "", 400, 300);
        CountDownSE countDown = CountDown();

        // 的と追視の生き物
        GameObject createObject = Obj("CreateTarget");
        CreateTarget createTarget = Add<CreateTarget>(createObject);
        Texture2D tex = Blank(64, 64);
        Sprite cover = BlankSprite();
        createTarget.MainCamera = main;
        Wire(createTarget, "targetObject", TargetPrefab("Target", 2.4f, true), "bigTargetObject", TargetPrefab("BigTarget", 4f, true),
            "resultTargetObject", TargetPrefab("ResultTarget", 2.4f, false), "resultBigTargetObject", TargetPrefab("ResultBigTarget", 4f, false),
            "defaultTexture", tex, "narutoTexture", tex, "flowerTexture", tex, "shibaTexture", tex,
            "coverTexture_Circle", cover, "coverTexture_Naruto", cover, "coverTexture_flower", cover, "coverTexture_shiba", cover,
            "GazeFollowingStageParentObject_obj", stageParent, "GazeFollowingStageResultParentObject_obj", stageResult.gameObject,
            "GazeFollowingStage_obj", Host.Prefab(Image("GazeFollowingStageImage", null, 0, 0, 1000, 1000).gameObject),
            "GazeFollowingStageLeaf_obj", Host.Prefab(Image("GazeFollowingStageLeafImage", null, 0, 0, 1000, 1000).gameObject),
            "gazeFollowTraceImage_obj", Host.Prefab(Image("GazeFollowTraceImage", null, 0, 0, 20, 540).gameObject),
            "pdfforHeatMapCamera_obj", heatMapCamera.transform, "pdfforHeatMapCamera", heatMapCamera);
        GazeFollowingObjectCreate followCreate = Add<GazeFollowingObjectCreate>(Obj("GazeFollowingObjectCreate"));
        Wire(followCreate, "gazeFollowingObject_obj", FollowPrefab(), "parentObject_obj", stageParent);
        Wire(gameStart, "startText", startText, "gazeMouse", null, "CreateObject", createObject, "cautionCanvas", caution.gameObject,
            "consentFormCanvas", consent, "selectSE", selectSE, "countSE", countDown);

        // PDF、ヒートマップ、スコア
        PDFCreate pdf = Add<PDFCreate>(Obj("PDFCreate"));
        pdf.paramCam = pdfCamera;
        pdf.heatMapCam = heatMapCamera;
        Wire(pdf, "debugCanvas", new[] { result, param });
        Set(assign, "pDFCreate", pdf);
        Set(assignFollow, "pDFCreate", pdf);
        GazeView gazeView = Add<GazeView>(Obj("GazeView"));
        gazeView.HeatMapCanvas_Gaze = gazeCanvas.gameObject;
        gazeView.HeatMapCanvas_GazeFollow = heatMapFollow.gameObject;
        gazeView.pointTexture = Blank(8, 8);
        gazeView.line_canvas = lineCanvas;
        gazeView.lineCanvasGazeFollow = lineCanvasFollow;
        Wire(gazeView, "createTarget", createTarget, "pdfforHeatMapCamera", heatMapCamera, "pDFCreate", pdf);
        GameObject totalScore = Obj("TotalScore");
        Wire(Add<TotalScore>(totalScore), "TM_scoreText_1", score1, "TM_scoreText_2", score2,
            "TM_scoreText_3", Tmp("ScoreText_3", radarFollowing.transform, 0, 350, "", 600), "gageChargeSE", Audio("GageChargeSE", totalScore.transform));
        Add<OutputResult>(totalScore);
        Wire(Add<TotalTime>(time.gameObject), "TM_thisText", time);
        ShortCutKey shortCutKey = Add<ShortCutKey>(Obj("ShortCutKey"));
        Wire(shortCutKey, "MainCanvas", result, "ParamCanvas", param, "GazeTraceCanvas", trace, "GazeCanvas", gazeCanvas,
            "radarChartCanvas_Following", radarFollowing, "resultStageCanvas_Following", stageResult, "ParamCanvas_Following", paramFollowing,
            "HeatMapCanvas", heatMapFollow, "ThroughTestCanvas", throughTest, "ResultCamera", resultCamera, "selectSEObject", selectSE);

        // グラフ
        Wire(createGraph, "dotObject_R", Dot("Dot_R"), "dotObject_Y", Dot("Dot_Y"), "dotObject_B", Dot("Dot_B"),
            "startRObject", Dot("Start_R"), "startBObject", Dot("Start_B"), "startYObject", Dot("Start_Y"),
            "endRObject", Dot("End_R"), "endBObject", Dot("End_B"), "endYObject", Dot("End_Y"),
            "gameObject_GraphLine", Line("GraphLine"), "paramImage", paramImage, "radarChart", radarChart, "ChartImages", chartImages);

        Wire(calculation, "MainCanvas", (RectTransform)result.transform, "GazeTraceCanvas", trace, "MainCamera", main,
            "EmptyObject", Line("GazeLine"), "RegressionLineObject", Line("RegressionLine"), "paramImage", paramImage,
            "chartImage", chartImage, "shortCut_txt", shortCut, "BGMObject", bgmController.gameObject,
            "startPosObject", Dot("StartPos"), "goalPosObject", Dot("GoalPos"), "CreateObject", createObject,
            "GazeCentroidObject", Host.Prefab(Image("GazeCentroid", null, 0, 0, 20, 20).gameObject),
            "GazeCentroidDirectionObject", Line("GazeCentroidDirection"),
            "StabilityObject", Host.Prefab(Image("Stability", null, 0, 0, 100, 100).gameObject),
            "BackgroundImageObject", background.gameObject, "pdfCreate", pdf, "debugText", debugText,
            "gazeFollowLocusCamera", locusCamera, "gazeFollowCanvas", (RectTransform)stageCanvas.transform,
            "gazeFollowLocusImage_obj", Host.Prefab(Image("GazeFollowLocusImage", null, 0, 0, 10, 85).gameObject),
            "numOfGazeFollowLocusImage_obj", Host.Prefab(Tmp("NumOfGazeFollowLocus", null, 0, 0, "", 40, 40).gameObject),
            "numOfGazeFollowLocusImage_parentObj", locusParent, "radarChartCanvas_Following", radarFollowing,
            "assignParamState_GazeFollow", assignFollow, "fadeImage_image", fade, "finishText_tmtxt", finishText,
            "finishSE_aSource", finishSE, "createTarget", createTarget, "cautionCanvas", caution.gameObject,
            "gazeFollowingObjectCreate", followCreate, "gameStartScript", gameStart, "mainCanvas", stageCanvas,
            "ModeNameText", modeName, "pdfforHeatMapCamera", heatMapCamera.gameObject, "throughTestCanvas", throughTest,
            "staticVariableField_For_GazeTest", staticField, "errorCanvas", error);
    }

    static Slider Slider(string name, Transform parent, float x, float y)
    {
        Slider s = Image(name, parent, x, y, 400, 40).gameObject.AddComponent<Slider>();
        s.minValueField = 0;
        s.maxValueField = 1;
        return s;
    }

    /// <summary>A target: a 3D panel with a collider and its canvas of circle images.</summary>
    static GameObject TargetPrefab(string name, float scale, bool playable)
    {
        GameObject g = Host.Prefab(Obj(name));
        g.transform.localScale = new Vector3(scale, scale, 0.2f);
        g.AddComponent<MeshRenderer>();
        Canvas c = Canvas("Canvas", 0, g.transform);
        c.renderMode = RenderMode.WorldSpace;
        c.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        Image("GazeImage", c.transform).enabled = false;
        Image("CoverImage", c.transform).enabled = false;
        Add<TurnTargetMarker>(Image("TargetMarker", c.transform).gameObject);
        Image("TargetMarker_2", c.transform);
        if (!playable) return g;
        g.AddComponent<BoxCollider>();
        Animator anim = g.AddComponent<Animator>();
        anim.AddClipEvent("Destroy", 0.5f, "Count", "DestroythisObject");
        Wire(Add<OnThisObject>(g), "DisappearEffectObject", Particles("DisappearEffect", 0.5f, true));
        return g;
    }

    /// <summary>The creature of the following test.</summary>
    static GameObject FollowPrefab()
    {
        GameObject g = Host.Prefab(Image("GazeFollowObject", null, 0, 0, 100, 100).gameObject);
        Animator anim = g.AddComponent<Animator>();
        anim.AddClipEvent("GazeFollowObjectDestroy", 1f, "DestroyThisObject");
        Wire(Add<GazeFollowObject_States>(g), "anim", anim, "ExclamationMark_obj", Host.Prefab(Image("ExclamationMark", null, 0, 0, 40, 40).gameObject),
            "soilSmokeParticle_obj", Particles("SoilSmoke", 5f, false));
        return g;
    }

    static GameObject Particles(string name, float duration, bool autoDestroy)
    {
        GameObject g = Host.Prefab(Obj(name));
        ParticleSystem p = g.AddComponent<ParticleSystem>();
        p.duration = duration;
        if (autoDestroy) g.AddComponent<ParticleAutoDestroy>();
        return g;
    }

    static GameObject OrderOfGazePrefab(string name, float size)
    {
        GameObject g = Host.Prefab(Ui(name, null, 0, 0, size, size));
        Text(name + "Text", g.transform, 0, 0, "", size, size);
        return g;
    }

    static GameObject Dot(string name)
    {
        GameObject g = Host.Prefab(Obj(name));
        g.transform.localScale = new Vector3(10, 10, 10);
        g.AddComponent<MeshRenderer>();
        return g;
    }

    static GameObject Line(string name)
    {
        GameObject g = Host.Prefab(Obj(name));
        g.AddComponent<LineRenderer>();
        return g;
    }

    /// <summary>The music of a scene, with the result music it changes to.</summary>
    static BGMController Bgm()
    {
        AudioSource bgm = Audio("BGMObject", null);
        bgm.loop = true;
        bgm.Play();
        BGMController bgmController = Add<BGMController>(bgm.gameObject);
        Wire(bgmController, "resultBGM", Clip("ResultBGM"));
        return bgmController;
    }

    /// <summary>The notice shown before a test, with the eye button; X hides it.</summary>
    static Canvas CautionCanvas()
    {
        Canvas caution = Canvas("CautionCanvas", 10);
        Image("CautionPanel", caution.transform, 0, 0, Screen.width, Screen.height);
        Tmp("CautionText", caution.transform, 0, 0, "Xキーで視線入力を開始してください", 1200, 200);
        EyeButton(caution.transform);
        return caution;
    }

    static CountDownSE CountDown()
    {
        CountDownSE countDown = Add<CountDownSE>(Audio("CountDownSE", null).gameObject);
        Wire(countDown, "countUpSE", Clip("CountUp", 0.5f), "countEndSE", Clip("CountEnd", 0.5f));
        return countDown;
    }
}
