/*
 * Drives the option menu of the gaze test: each button handler writes one setting into
 * StaticVariableField_For_GazeTest, plays selectSE and brightens the chosen button within its
 * group. The buttons form four exclusive groups (panel layout, target texture, destroy animation
 * and follow-target count) plus a BGM toggle. Each group is highlighted by comparing Image
 * references, using onColor for the chosen button and offColor for the rest. Start first fills the
 * group lists, then reads the stored settings back so the menu reopens showing the current
 * choices. The main and option canvases are swapped by enabling one and disabling the other.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OptionBtn : MonoBehaviour
{
    [SerializeField]
    private AudioSource selectSE;

    /// <summary>
    /// Each count must equal the number of Images its Start loop adds, since the highlight methods
    /// index the lists up to these constants and a mismatch throws ArgumentOutOfRangeException.
    /// </summary>
    private const int BTNNUM = 8;
    private const int BTNNUM_TARGETTYPE = 4;
    private const int BTNNUM_ANIMATION = 2;

    /// <summary>
    /// Filled in Start in a fixed order; only membership matters, because the highlight methods
    /// match by reference.
    /// </summary>
    private List<Image> btnImageList;
    private List<Image> btnImageList_TargetType;
    private List<Image> btnImageList_Animation;

    [SerializeField]
    private Image fifteenBtnImage;
    [SerializeField]
    private Image nineLeftBtnImage;
    [SerializeField]
    private Image nineCenterBtnImage;
    [SerializeField]
    private Image nineRightBtnImage;
    [SerializeField]
    private Image sixBtnImage;
    [SerializeField]
    private Image fourLeftBtnImage;
    [SerializeField]
    private Image fourCenterBtnImage;
    [SerializeField]
    private Image fourRightBtnImage;
    [SerializeField]
    private Image defaultBtnImage;
    [SerializeField]
    private Image narutoBtnImage;
    [SerializeField]
    private Image flowerBtnImage;
    [SerializeField]
    private Image shibaBtnImage;
    [SerializeField]
    private Image AnimationONImage;
    [SerializeField]
    private Image AnimationOFFImage;
    [SerializeField]
    private Image followTarget3BtnImage;
    [SerializeField]
    private Image followTarget5BtnImage;
    [SerializeField]
    private Image followTarget7BtnImage;
    [SerializeField]
    private Image followTarget10BtnImage;

    [SerializeField]
    private Canvas mainCanvas;
    [SerializeField]
    private Canvas optionCanvas;
    /// <summary>
    /// Set in the Inspector rather than in Start, and walked to its own Count, so its length is not
    /// tied to any constant here.
    /// </summary>
    [SerializeField]
    private List<Image> btnImageList_FollowTargetNum;

    [SerializeField]
    private Image bgmBtnImage;
    [SerializeField]
    private AudioSource bgmPlayer;


    /// <summary>
    /// Full white marks the selected button; 0.3 grey dims every other button in the same group.
    /// </summary>
    private Color onColor = new Color(1.0f, 1.0f, 1.0f);
    private Color offColor = new Color(0.3f, 0.3f, 0.3f);

    // Start is called before the first frame update
    void Start()
    {
        btnImageList = new List<Image>();
        btnImageList_TargetType = new List<Image>();
        btnImageList_Animation = new List<Image>();

        // The loop and switch only append the serialized Images in case order; Start must run
        // before any highlight method is called, or these lists are still null.
        for (int i = 0; i < BTNNUM; i++)
        {
            switch (i)
            {
                case 0:
                    btnImageList.Add(fifteenBtnImage);
                    break;
                case 1:
                    btnImageList.Add(nineLeftBtnImage);
                    break;
                case 2:
                    btnImageList.Add(nineCenterBtnImage);
                    break;
                case 3:
                    btnImageList.Add(nineRightBtnImage);
                    break;
                case 4:
                    btnImageList.Add(sixBtnImage);
                    break;
                case 5:
                    btnImageList.Add(fourLeftBtnImage);
                    break;
                case 6:
                    btnImageList.Add(fourCenterBtnImage);
                    break;
                case 7:
                    btnImageList.Add(fourRightBtnImage);
                    break;
            }
        }
        for (int j = 0; j < BTNNUM_TARGETTYPE; j++)
        {
            switch (j)
            {
                case 0:
                    btnImageList_TargetType.Add(defaultBtnImage);
                    break;
                case 1:
                    btnImageList_TargetType.Add(narutoBtnImage);
                    break;
                case 2:
                    btnImageList_TargetType.Add(flowerBtnImage);
                    break;
                case 3:
                    btnImageList_TargetType.Add(shibaBtnImage);
                    break;
            }
        }
        for (int z = 0; z < BTNNUM_ANIMATION; z++)
        {
            switch (z)
            {
                case 0:
                    btnImageList_Animation.Add(AnimationONImage);
                    break;
                case 1:
                    btnImageList_Animation.Add(AnimationOFFImage);
                    break;
            }
        }
        // These strings must match those written by the panel-layout click handlers exactly. Null
        // and the empty string both mean the 15-target layout. Any other value matches no case, so
        // no layout button is recolored and each keeps the color set in the scene.
        switch (StaticVariableField_For_GazeTest.PanelPos_str)
        {
            case null:
            case "":
                BtnImageChange(fifteenBtnImage);
                break;
            case "Left":
                BtnImageChange(nineLeftBtnImage);
                break;
            case "Center":
                BtnImageChange(nineCenterBtnImage);
                break;
            case "Right":
                BtnImageChange(nineRightBtnImage);
                break;
            case "6":
                BtnImageChange(sixBtnImage);
                break;
            case "4Left":
                BtnImageChange(fourLeftBtnImage);
                break;
            case "4Center":
                BtnImageChange(fourCenterBtnImage);
                break;
            case "4Right":
                BtnImageChange(fourRightBtnImage);
                break;
        }
        // There is no case for null, so until a texture has been chosen none of these four buttons
        // is recolored.
        switch (StaticVariableField_For_GazeTest.PanelTextureName)
        {
            case "Default":
                BtnImageChange_TargetType(defaultBtnImage);
                break;
            case "Naruto":
                BtnImageChange_TargetType(narutoBtnImage);
                break;
            case "Flower":
                BtnImageChange_TargetType(flowerBtnImage);
                break;
            case "Shiba":
                BtnImageChange_TargetType(shibaBtnImage);
                break;
        }
        // The animation pair mirrors the boolean directly, so one of the two buttons is always
        // lit.
        if (StaticVariableField_For_GazeTest.DestroyAnimationFlag)
        {
            BtnImageChange_Animation(AnimationONImage);
        }
        else
        {
            BtnImageChange_Animation(AnimationOFFImage);
        }
        // Only 3, 5, 7 and 10 have buttons; any other stored count leaves the follow-target
        // buttons with their scene colors.
        switch (StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING)
        {
            case 3:
                BtnImageChange_FollowTarget(followTarget3BtnImage);
                break;
            case 5:
                BtnImageChange_FollowTarget(followTarget5BtnImage);
                break;
            case 7:
                BtnImageChange_FollowTarget(followTarget7BtnImage);
                break;
            case 10:
                BtnImageChange_FollowTarget(followTarget10BtnImage);
                break;
        }
        // Recolors the BGM button to match the stored flag; playback itself is neither started nor
        // paused here.
        if (!StaticVariableField_For_GazeTest.IsBGMPlayed)
        {
            bgmBtnImage.color = offColor;
        }
        else
        {
            bgmBtnImage.color = onColor;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// SetAndPlayButton15ボタンがクリックされた時
    /// </summary>
    public void Clicked15Btn()
    {
        // The 15-target layout is stored as an empty PanelPos_str, which Start's switch maps back
        // to this button.
        StaticVariableField_For_GazeTest.TOTALOBJECTNUM = 15;
        StaticVariableField_For_GazeTest.PanelPos_str = "";
        BtnImageChange(fifteenBtnImage);
        selectSE.Play();
    }

    /// <summary>
    /// SetAndPlayButton9Lボタンがクリックされた時
    /// </summary>
    public void Clicked9LBtn()
    {
        // The three nine-target buttons store the same TOTALOBJECTNUM and differ only in
        // PanelPos_str; the string must stay spelled as in Start's switch for the highlight to
        // return when the menu reopens.
        StaticVariableField_For_GazeTest.TOTALOBJECTNUM = 9;
        StaticVariableField_For_GazeTest.PanelPos_str = "Left";
        BtnImageChange(nineLeftBtnImage);
        selectSE.Play();
    }
    /// <summary>
    /// SetAndPlayButton9Cボタンがクリックされた時
    /// </summary>
    public void Clicked9CBtn()
    {
        StaticVariableField_For_GazeTest.TOTALOBJECTNUM = 9;
        StaticVariableField_For_GazeTest.PanelPos_str = "Center";
        BtnImageChange(nineCenterBtnImage);
        selectSE.Play();
    }
    /// <summary>
    /// /// SetAndPlayButton9Rボタンがクリックされた時
    /// </summary>
    public void Clicked9RBtn()
    {
        StaticVariableField_For_GazeTest.TOTALOBJECTNUM = 9;
        StaticVariableField_For_GazeTest.PanelPos_str = "Right";
        BtnImageChange(nineRightBtnImage);
        selectSE.Play();
    }
    /// <summary>
    /// /// SetAndPlayButton6ボタンがクリックされた時
    /// </summary>
    public void Clicked6Btn()
    {
        // The six-target layout stores "6" as its PanelPos_str.
        StaticVariableField_For_GazeTest.TOTALOBJECTNUM = 6;
        StaticVariableField_For_GazeTest.PanelPos_str = "6";
        BtnImageChange(sixBtnImage);
        selectSE.Play();
    }

    /// <summary>
    /// /// SetAndPlayButton4Lボタンがクリックされた時
    /// </summary>
    public void Clicked4LBtn()
    {
        // The four-target positions carry a "4" prefix, which keeps them distinct from the
        // nine-target "Left", "Center" and "Right".
        StaticVariableField_For_GazeTest.TOTALOBJECTNUM = 4;
        StaticVariableField_For_GazeTest.PanelPos_str = "4Left";
        BtnImageChange(fourLeftBtnImage);
        selectSE.Play();
    }
    /// <summary>
    /// /// SetAndPlayButton4Cボタンがクリックされた時
    /// </summary>
    public void Clicked4CBtn()
    {
        StaticVariableField_For_GazeTest.TOTALOBJECTNUM = 4;
        StaticVariableField_For_GazeTest.PanelPos_str = "4Center";
        BtnImageChange(fourCenterBtnImage);
        selectSE.Play();
    }
    /// <summary>
    ///  SetAndPlayButton4Rボタンがクリックされた時
    /// </summary>
    public void Clicked4RBtn()
    {
        StaticVariableField_For_GazeTest.TOTALOBJECTNUM = 4;
        StaticVariableField_For_GazeTest.PanelPos_str = "4Right";
        BtnImageChange(fourRightBtnImage);
        selectSE.Play();
    }
    /// <summary>
    ///  Defaultボタンがクリックされた時
    /// </summary>
    public void ClickedDefaultTargetBtn()
    {
        // The texture name is stored as plain text; Start matches it against the same four
        // spellings, so a changed spelling here must be changed there too.
        StaticVariableField_For_GazeTest.PanelTextureName = "Default";
        BtnImageChange_TargetType(defaultBtnImage);
        selectSE.Play();
    }
    /// <summary>
    ///  Narutoボタンがクリックされた時
    /// </summary>
    public void ClickedNarutoTargetBtn()
    {
        StaticVariableField_For_GazeTest.PanelTextureName = "Naruto";
        BtnImageChange_TargetType(narutoBtnImage);
        selectSE.Play();
    }
    /// <summary>
    ///  Flowerボタンがクリックされた時
    /// </summary>
    public void ClickedFlowerTargetBtn()
    {
        StaticVariableField_For_GazeTest.PanelTextureName = "Flower";
        BtnImageChange_TargetType(flowerBtnImage);
        selectSE.Play();
    }
    /// <summary>
    ///  Shibaボタンがクリックされた時
    /// </summary>
    public void ClickedShibaTargetBtn()
    {
        StaticVariableField_For_GazeTest.PanelTextureName = "Shiba";
        BtnImageChange_TargetType(shibaBtnImage);
        selectSE.Play();
    }

    /// <summary>
    ///  AnimationONボタンがクリックされた時
    /// </summary>
    public void ClickedAnimationONBtn()
    {
        // OnThisObject reads this flag to decide whether a counted target plays its destroy
        // animation and burst effect or is removed at once.
        StaticVariableField_For_GazeTest.DestroyAnimationFlag = true;
        BtnImageChange_Animation(AnimationONImage);
        selectSE.Play();
    }

    /// <summary>
    ///  AnimationOFFボタンがクリックされた時
    /// </summary>
    public void ClickedAnimationOFFBtn()
    {
        StaticVariableField_For_GazeTest.DestroyAnimationFlag = false;
        BtnImageChange_Animation(AnimationOFFImage);
        selectSE.Play();
    }

    public void ClickedFollowTarget3Btn()
    {
        // Only the follow-target count changes here; the panel-layout count TOTALOBJECTNUM is left
        // as it is.
        StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING = 3;
        BtnImageChange_FollowTarget(followTarget3BtnImage);
        selectSE.Play();
    }
    public void ClickedFollowTarget5Btn()
    {
        StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING = 5;
        BtnImageChange_FollowTarget(followTarget5BtnImage);
        selectSE.Play();
    }
    public void ClickedFollowTarget7Btn()
    {
        StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING = 7;
        BtnImageChange_FollowTarget(followTarget7BtnImage);
        selectSE.Play();
    }
    public void ClickedFollowTarget10Btn()
    {
        StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING = 10;
        BtnImageChange_FollowTarget(followTarget10BtnImage);
        selectSE.Play();
    }
    public void ClickedBGMBtn()
    {
        // The flag is flipped first, so the branch below reads the new state: turning music off
        // pauses bgmPlayer, and turning it on calls Play.
        StaticVariableField_For_GazeTest.IsBGMPlayed = !StaticVariableField_For_GazeTest.IsBGMPlayed;
        selectSE.Play();
        if (!StaticVariableField_For_GazeTest.IsBGMPlayed)
        {
            bgmPlayer.Pause();
            bgmBtnImage.color = offColor;
        }
        else
        {
            bgmPlayer.Play();
            bgmBtnImage.color = onColor;
        }
    }

    /// <summary>
    /// 選択されているボタンのImageを明るく変更
    /// </summary>
    /// <param name="image">問題ボタンのイメージ</param>
    public void BtnImageChange(Image image)
    {
        // Recolors all eight layout buttons, so exactly one is lit when the argument is one of
        // them; an Image outside the list leaves all eight dimmed.
        for (int num = 0; num < BTNNUM; num++)
        {
            if (btnImageList[num] == image)
            {
                btnImageList[num].color = onColor;
            }
            else
            {
                btnImageList[num].color = offColor;
            }
        }
    }
    /// <summary>
    /// 選択されているボタンのImageを明るく変更
    /// </summary>
    /// <param name="image">問題ボタンのイメージ</param>
    public void BtnImageChange_TargetType(Image image)
    {
        for (int num = 0; num < BTNNUM_TARGETTYPE; num++)
        {
            if (btnImageList_TargetType[num] == image)
            {
                btnImageList_TargetType[num].color = onColor;
            }
            else
            {
                btnImageList_TargetType[num].color = offColor;
            }
        }
    }

    /// <summary>
    /// 選択されているボタンのImageを明るく変更
    /// </summary>
    /// <param name="image">問題ボタンのイメージ</param>
    public void BtnImageChange_Animation(Image image)
    {
        // Same reference match over the two animation buttons; passing either one dims the other.
        for (int num = 0; num < BTNNUM_ANIMATION; num++)
        {
            if (btnImageList_Animation[num] == image)
            {
                btnImageList_Animation[num].color = onColor;
            }
            else
            {
                btnImageList_Animation[num].color = offColor;
            }
        }
    }

    /// <summary>
    /// 選択されているボタンのImageを明るく変更
    /// </summary>
    /// <param name="image">問題ボタンのイメージ</param>
    public void BtnImageChange_FollowTarget(Image image)
    {
        // Bounded by the Inspector list's own length, so follow-target buttons can be added there
        // without changing code.
        for (int i = 0; i < btnImageList_FollowTargetNum.Count; i++)
        {
            if (btnImageList_FollowTargetNum[i] == image)
            {
                btnImageList_FollowTargetNum[i].color = onColor;
            }
            else
            {
                btnImageList_FollowTargetNum[i].color = offColor;
            }
        }
    }
    /// <summary>
    /// SetButtonFin_titleボタンがクリックされた時
    /// </summary>
    public void ClickedQuitBtn()
    {
        // Application.Quit has no effect inside the Unity editor, so there this handler only plays
        // the sound.
        Application.Quit();
        selectSE.Play();
    }

    public void ClickedOptionBtn()
    {
        // Only the Canvas components are toggled; both GameObjects stay active, so their scripts
        // keep running while hidden.
        mainCanvas.enabled = false;
        optionCanvas.enabled = true;
        selectSE.Play();
    }

    public void ClickedBackBtn()
    {
        mainCanvas.enabled = true;
        optionCanvas.enabled = false;
        selectSE.Play();
    }
}
