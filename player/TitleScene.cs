// TitleScene, built in code: the title, licence prompt, options, ranking and score graph
// canvases, wired to the scripts' own handlers.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    /// <summary>
    /// Each button below is given a handler script and that handler's method name as a string, so
    /// renaming a method in its script needs the same change here. The title buttons sit on two
    /// rows: x steps of 250 from -500 to 500 at y 150, then -250, 0 and 250 at y 0, with the toggle
    /// at 500.
    /// </summary>
    static void TitleScene()
    {
        Camera("Main Camera", 0, 1, -10, "MainCamera");
        EventSystem();
        GameObject sounds = Obj("SoundObjects");
        // One select sound is made here and handed to btnManager, the licence manager, optionBtn
        // and rankingBtn, so all of them play through this same AudioSource.
        AudioSource selectSE = Audio("SelectSEObject", sounds.transform);

        // タイトル
        Canvas title = Canvas("TitleCanvas", 0);
        Transform t = title.transform;
        // Both title scripts sit on the title canvas's own object; titleManager is given only the
        // play count text, while btnManager is wired further down, once the buttons and canvases
        // it needs exist.
        TitleManager titleManager = Add<TitleManager>(title.gameObject);
        TitleBtnManager btnManager = Add<TitleBtnManager>(title.gameObject);
        Wire(titleManager, "playNum_txt", Tmp("PlayNumText", t, -800, 480, "0"));
        Tmp("TitleText", t, 0, 350, "視線検査ゲーム", 800, 120);

        Canvas option = Canvas("OptionCanvas", 1);
        Canvas ranking = Canvas("RankingCanvas", 1);
        Canvas scoreGraph = Canvas("ScoreGraphCanvas", 1);
        // The chained assignment stops drawing for the option, ranking and score graph canvases,
        // but their objects stay active. Only the title canvas and the licence canvas made later
        // start visible.
        option.enabled = ranking.enabled = scoreGraph.enabled = false;
        OptionBtn optionBtn = Add<OptionBtn>(option.gameObject);
        // The RankingBtn script lives on an object of its own, not on a canvas. The button made
        // below with the same name RankingBtn is a separate object.
        RankingBtn rankingBtn = Add<RankingBtn>(Obj("RankingBtn"));

        Button("GazeTestBtn", t, -500, 150, btnManager, "ClickedGazeTestBtn", "注視");
        Button("FollowingTestBtn", t, -250, 150, btnManager, "ClickedGazeFollowingTestBtn", "追視");
        // The experiment button is kept in a variable because btnManager is given the button, its
        // Image and its TMP_Text child.
        Button experiment = Button("ExperimentBtn", t, 0, 150, btnManager, "ClickedBothGazeAndFollowingTestBtn", "実験");
        Button("WordInputBtn", t, 250, 150, btnManager, "ClickedWordInputBtn", "文字入力");
        Button("OptionBtn", t, 500, 150, optionBtn, "ClickedOptionBtn", "オプション");
        Button("RankingBtn", t, -250, 0, rankingBtn, "ClickedRankingBtn", "ランキング");
        Button("ScoreGraphBtn", t, 0, 0, rankingBtn, "ClickedScoreGraphBtn", "スコア分布");
        Button("QuitBtn", t, 250, 0, optionBtn, "ClickedQuitBtn", "終了");
        // The toggle is added onto an image's object. Its value changes go to btnManager's
        // ChangedToggleValue, and btnManager is also given the toggle itself.
        Toggle disabilities = Image("DisabilitiesToggle", t, 500, 0, 60, 60).gameObject.AddComponent<Toggle>();
        disabilities.onValueChanged.AddPersistentListener(btnManager, "ChangedToggleValue");
        Wire(btnManager, "selectSE", selectSE, "titleCanvas", title, "optionCanvas", option, "rankingCanvas", ranking,
            "scoreGraphCanvas", scoreGraph, "experimentBtn", experiment, "experimentBtn_image", experiment.GetComponent<Image>(),
            "experimentBtn_txt", experiment.GetComponentInChildren<TMP_Text>(), "disabilitiesToggle", disabilities);

        // The name and age fields follow one pattern. Each gets its own script on the field's
        // object, and that script hears onEndEdit and is also given the field.
        TMP_InputField nameField = TmpInput("InputPlayerName", t, -250, -150, null, null);
        InputPlayerName inputName = Add<InputPlayerName>(nameField.gameObject);
        nameField.onEndEdit.AddPersistentListener(inputName, "ChangedInputField");
        Wire(inputName, "inputfield", nameField);
        TMP_InputField ageField = TmpInput("InputPlayerAge", t, 250, -150, null, null);
        InputPlayerAge inputAge = Add<InputPlayerAge>(ageField.gameObject);
        ageField.onEndEdit.AddPersistentListener(inputAge, "ChangedInputField");
        Wire(inputAge, "inputfield", ageField);

        // 被験者番号 (Player_Name renames its object "not" at Start)
        InputField subject = Image("PlayerNameInput", t, 0, -300, 400, 60).gameObject.AddComponent<InputField>();
        // This is a legacy UnityEngine.UI InputField, unlike the TMP fields above, and Player_Name
        // takes its finished edits through Name_log.
        Player_Name playerName = Add<Player_Name>(subject.gameObject);
        subject.onEndEdit.AddPersistentListener(playerName, "Name_log");
        EyeButton(t);

        // ライセンス (drawn over everything)
        Canvas licence = Canvas("LicenceCanvas", 100);
        // The panel is sized from Screen.width and Screen.height as they are at the moment the
        // scene is built.
        Image("LicencePanel", licence.transform, 0, 0, Screen.width, Screen.height);
        Tmp("LicenceText", licence.transform, 0, 200, "ライセンスに同意しますか？", 1200, 200);
        LicenceAcseptManager licenceManager = Add<LicenceAcseptManager>(licence.gameObject);
        // The Y and N buttons get no target or method, unlike the other buttons. They are only
        // handed to LicenceAcseptManager along with its canvas and the select sound.
        Wire(licenceManager, "LicenceCanvas", licence, "Y_Btn", Button("Y_Btn", licence.transform, -200, -200, null, null, "Y"),
            "N_Btn", Button("N_Btn", licence.transform, 200, -200, null, null, "N"), "selectSE", selectSE);

        // オプション
        Transform o = option.transform;
        // The BGM AudioSource sits under the option canvas but starts playing at once. Disabling a
        // Canvas component only stops its drawing, so the looping music runs while the options
        // stay hidden.
        AudioSource bgm = Audio("BGMPlayer", o);
        bgm.loop = true;
        bgm.Play();
        // layouts and layoutFields are parallel arrays and must keep the same length and order.
        // For i = 1 the button 9LBtn goes to x -500 with the handler Clicked9LBtn, and its Image
        // goes into nineLeftBtnImage. The eight buttons span x -700 to 700.
        string[] layouts = { "15", "9L", "9C", "9R", "6", "4L", "4C", "4R" };
        string[] layoutFields = { "fifteenBtnImage", "nineLeftBtnImage", "nineCenterBtnImage", "nineRightBtnImage", "sixBtnImage", "fourLeftBtnImage", "fourCenterBtnImage", "fourRightBtnImage" };
        for (int i = 0; i < layouts.Length; i++)
            Set(optionBtn, layoutFields[i], Button(layouts[i] + "Btn", o, -700 + i * 200, 350, optionBtn, "Clicked" + layouts[i] + "Btn", layouts[i], 150).GetComponent<Image>());
        // Field names come from the lower-cased design name. Naruto gives the field narutoBtnImage
        // and the button NarutoBtn at x -500, which calls ClickedNarutoTargetBtn.
        string[] designs = { "Default", "Naruto", "Flower", "Shiba" };
        for (int i = 0; i < designs.Length; i++)
            Set(optionBtn, designs[i].ToLower() + "BtnImage", Button(designs[i] + "Btn", o, -700 + i * 200, 200, optionBtn, "Clicked" + designs[i] + "TargetBtn", designs[i], 150).GetComponent<Image>());
        Set(optionBtn, "AnimationONImage", Button("AnimationONBtn", o, -700, 50, optionBtn, "ClickedAnimationONBtn", "ON", 150).GetComponent<Image>());
        Set(optionBtn, "AnimationOFFImage", Button("AnimationOFFBtn", o, -500, 50, optionBtn, "ClickedAnimationOFFBtn", "OFF", 150).GetComponent<Image>());
        // Each follow-target image is stored twice: in its own field and in the list passed as
        // btnImageList_FollowTargetNum. x is taken from follow.Count before the Add, so 3, 5, 7
        // and 10 land at -700, -500, -300 and -100.
        List<Image> follow = new List<Image>();
        foreach (int n in new[] { 3, 5, 7, 10 })
        {
            Image image = Button("FollowTarget" + n + "Btn", o, -700 + follow.Count * 200, -100, optionBtn, "ClickedFollowTarget" + n + "Btn", n.ToString(), 150).GetComponent<Image>();
            Set(optionBtn, "followTarget" + n + "BtnImage", image);
            follow.Add(image);
        }
        // The option script's mainCanvas is the title canvas. The BGM button is built inline and
        // only its Image is passed, next to the player it controls.
        Wire(optionBtn, "btnImageList_FollowTargetNum", follow, "selectSE", selectSE, "mainCanvas", title, "optionCanvas", option,
            "bgmBtnImage", Button("BGMBtn", o, 300, 50, optionBtn, "ClickedBGMBtn", "BGM", 150).GetComponent<Image>(), "bgmPlayer", bgm);
        Button("OptionBackBtn", o, 700, -450, optionBtn, "ClickedBackBtn", "戻る", 150);

        // 文字入力の設定
        TMP_Dropdown dropdown = Image("TextInputDataDropdown", o, -400, -250, 400, 60).gameObject.AddComponent<TMP_Dropdown>();
        // The dropdown's caption is a TMP text made as the dropdown's child.
        dropdown.captionText = Tmp("TextInputDataCaption", dropdown.transform, 0, 0);
        // The loop count slider takes whole numbers from 1 to 10 and starts at 1.
        Slider slider = Image("LoopCountSlider", o, 150, -250, 400, 40).gameObject.AddComponent<Slider>();
        slider.wholeNumbers = true;
        slider.minValueField = 1;
        slider.maxValueField = 10;
        slider.valueField = 1;
        TMP_InputField count = TmpInput("LoopCountText", o, 500, -250, null, null);
        // The slider and the count field both report to SetSliderManager, and the manager is given
        // both of them.
        SetSliderManager sliderManager = Add<SetSliderManager>(slider.gameObject);
        slider.onValueChanged.AddPersistentListener(sliderManager, "ChangedSldierValue");
        count.onEndEdit.AddPersistentListener(sliderManager, "ChangedTextValue");
        Wire(sliderManager, "setSlider", slider, "setCountText", count);
        // TextInputDataManager reaches the slider only through sliderManager, which it is given as
        // ssm.
        TextInputDataManager dataManager = Add<TextInputDataManager>(dropdown.gameObject);
        Wire(dataManager, "TextInputData_Dropdown", dropdown, "ssm", sliderManager);

        // ランキングとスコア分布
        Wire(rankingBtn, "mainCanvas", title, "rankingCanvas", ranking, "scoreGraphCanvas", scoreGraph, "selectSE", selectSE);
        // Both back buttons call rankingBtn, with a different handler for each canvas.
        Button("RankingBackBtn", ranking.transform, 700, -450, rankingBtn, "ClickedBackBtn", "戻る", 150);
        Button("ScoreGraphBackBtn", scoreGraph.transform, 700, -450, rankingBtn, "ClickedScoreGraphBackBtn", "戻る", 150);
        // One RankingManager object carries LoadRanking, CreateScoreGraph and GetRankingData.
        GameObject rankingManager = Obj("RankingManager");
        LoadRanking load = Add<LoadRanking>(rankingManager);
        Wire(load, "playerName_txt", Tmp("RankingNameText", ranking.transform, -200, 0, "", 600, 800),
            "score_txt", Tmp("RankingScoreText", ranking.transform, 300, 0, "", 400, 800));
        CreateScoreGraph graph = Add<CreateScoreGraph>(rankingManager);
        // The bar is made with no parent and passed through Host.Prefab. CreateScoreGraph gets the
        // result as scoreBarImageObject, and ScoreBarParent under the score graph canvas as
        // parent_scoreBarImageObject.
        Image bar = Image("ScoreBar", null, 0, 0, 10, 10);
        Wire(graph, "parent_scoreBarImageObject", Ui("ScoreBarParent", scoreGraph.transform, 0, 0, 1000, 500),
            "scoreBarImageObject", Host.Prefab(bar.gameObject), "numOfPeopleText", Tmp("NumOfPeopleText", scoreGraph.transform, -500, 0, "", 80, 500));
        Add<GetRankingData>(rankingManager);

        // カーソル、シーン移動、被験者番号、視線マウス
        SetCursor cursor = Add<SetCursor>(Obj("SetCursor"));
        Wire(cursor, "cursorImage", Blank(128, 128), "originCursorImage", Blank(128, 128));
        Add<Title_manager>(Obj("Title_manager"));
        // Name_Holder is passed through Host.Prefab and given DontDestroy_object, and
        // DontDestroy_Checker is then given that same object.
        GameObject holder = Host.Prefab(Obj("Name_Holder"));
        holder.AddComponent<DontDestroy_object>();
        Wire(Add<DontDestroy_Checker>(Obj("DontDestroy_Checker")), "Name_Holder", holder);
        // CreateDontDestroyObject is given the object that GazeMouse below returns.
        Wire(Add<CreateDontDestroyObject>(Obj("CreateDontDestroyObject")), "dontDestroyObject", GazeMouse());
    }

    /// <summary>The GazeMouse prefab: Exe_Awake, which owns the eye-tracker helper.</summary>
    static GameObject GazeMouse()
    {
        GameObject g = Host.Prefab(Obj("GazeMouse"));
        g.AddComponent<Exe_Awake>();
        return g;
    }
}
