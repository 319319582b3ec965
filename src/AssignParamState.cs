/*
 * Once a shared static flag reports that gaze-test parameters exist, copies five proportions onto
 * sliders and percentage labels. It then lays out one gaze-order label per object on the parameter
 * canvas, in a grid whose shape depends on the object count and panel position, and fills the
 * labels from the static order list. It clones the finished canvas once into a camera-rendered
 * copy on layer 11, hands that copy's CanvasScaler to PDFCreate and sets the static
 * CreatedPDFCanvas flag. After that, pressing D switches the copy's scale mode between
 * ScaleWithScreenSize and ConstantPixelSize. Start must run before the assignment, because it
 * creates the label list and records the regression line image's position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class AssignParamState : MonoBehaviour
{
    /// <summary>
    /// Text components of the spawned labels, in the same index order as OrderOfGazeList.
    /// </summary>
    List<Text> orderOfGaze_txt;
    [SerializeField] private Slider[] paramSlider;
    [SerializeField] private TMP_Text[] paramText;
    [SerializeField] GameObject orderOfGazeParent;
    [SerializeField] GameObject orderOfGazeObject;
    [SerializeField] GameObject bigOrderOfGazeObject;
    [SerializeField] GameObject originOrderOfGazeObject;
    [SerializeField] GameObject bigOriginOrderOfGazeObject;
    [SerializeField] GameObject parent_OrderOfGazeObject;
    [SerializeField] GameObject RegressionLineImage;
    [SerializeField] GameObject paramCanvas;
    [SerializeField] UnityEngine.Camera pdfCamera;
    [SerializeField] PDFCreate pDFCreate;

    private bool assignedParam;     //遷移時に一回だけ代入を行うようにするフラグ
    private bool onceCreate;    //一回だけパラメータを作成するフラグ
    /// <summary>
    /// Recorded in Start so the image can be put back at its starting spot after it is reparented.
    /// </summary>
    private Vector3 regressionLineImagePos;
    /// <summary>
    /// Stays null until the canvas copy exists, so the D-key toggle in Update does nothing before
    /// then.
    /// </summary>
    private CanvasScaler canvasScaler;
    // Start is called before the first frame update
    void Start()
    {
        assignedParam = false;
        onceCreate = false;
        orderOfGaze_txt = new List<Text>();
        regressionLineImagePos = RegressionLineImage.transform.localPosition;
        orderOfGazeParent.GetComponentInChildren<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Fires on the first frame in which CreatedParam is true, and the flag stops it from
        // running again for this component.
        if (StaticVariableField_For_GazeTest.CreatedParam && !assignedParam)
        {
            AssignParam();
            assignedParam = true;
        }

        if (canvasScaler != null)
        {
            Debug.Log("UIScaleMode : " + canvasScaler.uiScaleMode.ToString());
            if (Input.GetKeyDown(KeyCode.D))
            {
                // Compares the enum's name as a string; any mode other than these two is left
                // unchanged.
                if (canvasScaler.uiScaleMode.ToString() == "ScaleWithScreenSize")
                {
                    canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;
                }
                else if (canvasScaler.uiScaleMode.ToString() == "ConstantPixelSize")
                {
                    canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
                }
            }
        }
    }

    private void AssignParam()
    {

        // Both serialized arrays need at least five entries, in the order Pl, Ps, Pa, Pt, Pd; for
        // example a value of 0.1234 becomes 12.34 and shows as "12.3%".
        for (int i = 0; i < 5; i++)
        {

            switch (i)
            {
                case 0:
                    paramSlider[i].value = StaticVariableField_For_GazeTest.Pl;
                    paramText[i].text = (StaticVariableField_For_GazeTest.Pl * 100f).ToString("N1") + "%";
                    break;
                case 1:
                    paramSlider[i].value = StaticVariableField_For_GazeTest.Ps;
                    paramText[i].text = (StaticVariableField_For_GazeTest.Ps * 100f).ToString("N1") + "%";
                    break;
                case 2:
                    paramSlider[i].value = StaticVariableField_For_GazeTest.Pa;
                    paramText[i].text = (StaticVariableField_For_GazeTest.Pa * 100f).ToString("N1") + "%";
                    break;
                case 3:
                    paramSlider[i].value = StaticVariableField_For_GazeTest.Pt;
                    paramText[i].text = (StaticVariableField_For_GazeTest.Pt * 100f).ToString("N1") + "%";
                    break;
                case 4:
                    paramSlider[i].value = StaticVariableField_For_GazeTest.Pd;
                    paramText[i].text = (StaticVariableField_For_GazeTest.Pd * 100f).ToString("N1") + "%";
                    break;
            }

        }
        string panelPos = StaticVariableField_For_GazeTest.PanelPos_str;    //パネル位置情報
        // An unknown panel string keeps a 0 offset; the offset is used only by the 9, 6 and 4
        // layouts, and the 15 layout fixes its start at 100.
        float x_offset = 0f;
        switch (panelPos)
        {
            case "Left":
                x_offset = 100f;
                break;
            case "Center":
                x_offset = 175f;
                break;
            case "Right":
                x_offset = 250f;
                break;
            case "6":
                x_offset = 130f;
                break;
            case "4Left":
                x_offset = 130f;
                break;
            case "4Center":
                x_offset = 190f;
                break;
            case "4Right":
                x_offset = 250f;
                break;
        }

        for (int i = 0; i < StaticVariableField_For_GazeTest.TOTALOBJECTNUM; i++)
        {
            // The layout is chosen by the total count, not by i; for any count other than 15, 9, 6
            // or 4, no label is added.
            switch (StaticVariableField_For_GazeTest.TOTALOBJECTNUM)
            {
                case 15:
                    GameObject orderOfGaze_txtObject = Instantiate(orderOfGazeObject, Vector3.zero, Quaternion.identity);
                    orderOfGaze_txtObject.transform.parent = paramCanvas.transform;
                    // Five columns 75 apart and rows 80 apart; for i = 7, x = 2*75+100 = 250 and y
                    // = -50-1*80 = -130.
                    orderOfGaze_txtObject.transform.localPosition = new Vector3((i % 5) * 75 + 100, -50 - ((int)(i / 5)) * 80);
                    orderOfGaze_txtObject.transform.localScale = originOrderOfGazeObject.transform.localScale;
                    orderOfGaze_txtObject.GetComponent<RectTransform>().sizeDelta = originOrderOfGazeObject.GetComponent<RectTransform>().sizeDelta;
                    orderOfGaze_txt.Add(orderOfGaze_txtObject.GetComponentInChildren<Text>());
                    break;
                case 9:
                    GameObject orderOfGaze_txtObject_case9 = Instantiate(orderOfGazeObject, Vector3.zero, Quaternion.identity);
                    orderOfGaze_txtObject_case9.transform.parent = paramCanvas.transform;
                    // A 3x3 grid; with "Center", i = 4 gives x = 75+175 = 250 and y = -50-80 =
                    // -130.
                    orderOfGaze_txtObject_case9.transform.localPosition = new Vector3((i % 3) * 75 + x_offset, -50 - ((int)(i / 3)) * 80);
                    orderOfGaze_txtObject_case9.transform.localScale = originOrderOfGazeObject.transform.localScale;
                    orderOfGaze_txtObject_case9.GetComponent<RectTransform>().sizeDelta = originOrderOfGazeObject.GetComponent<RectTransform>().sizeDelta;
                    orderOfGaze_txt.Add(orderOfGaze_txtObject_case9.GetComponentInChildren<Text>());
                    break;
                case 6:
                    GameObject orderOfGaze_txtObject_case6 = Instantiate(bigOrderOfGazeObject, Vector3.zero, Quaternion.identity);
                    orderOfGaze_txtObject_case6.transform.parent = paramCanvas.transform;
                    // Uses the larger prefab with wider spacing: three columns 120 apart, rows 100
                    // apart, starting at -70.
                    orderOfGaze_txtObject_case6.transform.localPosition = new Vector3((i % 3) * 120 + x_offset, -70 - ((int)(i / 3)) * 100);
                    orderOfGaze_txtObject_case6.transform.localScale = bigOriginOrderOfGazeObject.transform.localScale;
                    orderOfGaze_txtObject_case6.GetComponent<RectTransform>().sizeDelta = bigOriginOrderOfGazeObject.GetComponent<RectTransform>().sizeDelta;
                    orderOfGaze_txt.Add(orderOfGaze_txtObject_case6.GetComponentInChildren<Text>());
                    break;
                case 4:
                    GameObject orderOfGaze_txtObject_case4 = Instantiate(bigOrderOfGazeObject, Vector3.zero, Quaternion.identity);
                    orderOfGaze_txtObject_case4.transform.parent = paramCanvas.transform;
                    // A 2x2 grid of the larger prefab; i = 3 gives column 1 and row 1.
                    orderOfGaze_txtObject_case4.transform.localPosition = new Vector3((i % 2) * 120 + x_offset, -70 - ((int)(i / 2)) * 100);
                    orderOfGaze_txtObject_case4.transform.localScale = bigOriginOrderOfGazeObject.transform.localScale;
                    orderOfGaze_txtObject_case4.GetComponent<RectTransform>().sizeDelta = bigOriginOrderOfGazeObject.GetComponent<RectTransform>().sizeDelta;
                    orderOfGaze_txt.Add(orderOfGaze_txtObject_case4.GetComponentInChildren<Text>());
                    break;
            }
        }
        // OrderOfGazeList needs at least TOTALOBJECTNUM entries, matched to labels by index.
        for (int i = 0; i < StaticVariableField_For_GazeTest.TOTALOBJECTNUM; i++)
        {
            orderOfGaze_txt[i].text = StaticVariableField_For_GazeTest.OrderOfGazeList[i];
        }
        // Detaching and reattaching puts the image at the end of the canvas's child list, so it
        // draws over the labels just added; its local position is then restored.
        RegressionLineImage.transform.parent = null;
        RegressionLineImage.transform.parent = paramCanvas.transform;
        RegressionLineImage.transform.localPosition = regressionLineImagePos;
        if (!onceCreate)
        {
            //結果キャンバスを作成
            GameObject resultCanvas = Instantiate(paramCanvas, Vector3.zero, Quaternion.identity);
            // The clone is made after the labels and image were added, so it carries them; it is
            // shown through pdfCamera in screen space, scaled against a 1000x562 reference.
            resultCanvas.GetComponent<Canvas>().enabled = true;
            resultCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            resultCanvas.GetComponent<Canvas>().worldCamera = pdfCamera;
            resultCanvas.GetComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            resultCanvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1000f, 562f);
            // Only the canvas and its direct children get layer 11; deeper descendants keep their
            // own layer.
            resultCanvas.layer = 11;
            foreach (Transform child in resultCanvas.transform)
            {
                child.gameObject.layer = 11;
                if (child.gameObject.name == "RegressionLineImage")
                {
                    // In the copy, the regression image is placed at a fixed spot instead of the
                    // saved one.
                    child.gameObject.transform.localPosition = new Vector3(250f, -128.84f, 0f);
                }
            }
            canvasScaler = resultCanvas.GetComponent<CanvasScaler>();
            // PDFCreate gets the copy's scaler, which is also the one the D key toggles.
            pDFCreate.GetCanvasData(canvasScaler);
            onceCreate = true;
            StaticVariableField_For_GazeTest.CreatedPDFCanvas = true;
        }
    }

}
