/*
 * Fills a result panel with two ratio parameters for the following test and computes their
 * weighted score into the shared static score. On the first call it also clones that panel into a
 * camera-rendered canvas and hands the clone's scaler to PDFCreate. The clone is made once per
 * component; later calls only refresh the sliders, texts and score.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AssignParamState_GazeFollow : MonoBehaviour
{
    [SerializeField] private Slider[] paramSlider;
    [SerializeField] private TMP_Text[] paramText;
    [SerializeField] private TMP_Text scoreText;
    [SerializeField] private GameObject paramCanvas;
    [SerializeField] private Camera pdfCamera;
    [SerializeField] private PDFCreate pDFCreate;
    private CanvasScaler canvasScaler;
    bool onceCreate;

    void Start()
    {
        onceCreate = false;
    }

    void Update()
    {

    }

    //パラメーターとスコアを表示
    public void AssignParam(float pl, float pa)
    {
        // Slider 0 shows pl and slider 1 shows pa, and each text uses the same index as its
        // slider; for example, a pl of 0.456 is shown as 45.6%.
        for (int i = 0; i < paramSlider.Length; i++)
        {
            if (i == 0)
            {
                paramSlider[i].value = pl;
                paramText[i].text = (pl * 100.0f).ToString("N1") + "%";
            }

            if (i == 1)
            {
                paramSlider[i].value = pa;
                paramText[i].text = (pa * 100.0f).ToString("N1") + "%";
            }
        }

        // Both weights are 50, so ratios of 0.8 and 0.6 give 40 + 30 = 70.00. The value is also
        // stored in TotalScore_Following, which TotalScore counts up to.
        float calcScore = pl * StaticVariableField_For_GazeTest.WGF_Pl + pa * StaticVariableField_For_GazeTest.WGF_Pa;
        scoreText.text = "スコア : " + calcScore.ToString("N2");
        StaticVariableField_For_GazeTest.TotalScore_Following = calcScore;

        //PDFに保存するキャンバスを作成
        if (!onceCreate)
        {
            GameObject PDFCanvas = Instantiate(paramCanvas, Vector3.zero, Quaternion.identity);
            PDFCanvas.GetComponent<Canvas>().enabled = true;
            PDFCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            PDFCanvas.GetComponent<Canvas>().worldCamera = pdfCamera;
            PDFCanvas.GetComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            PDFCanvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1000f, 562f); //本来は1080,1920
            PDFCanvas.layer = 11;

            //子オブジェクトも同様に11にする
            foreach (Transform child in PDFCanvas.transform)
            {
                child.gameObject.layer = 11;
            }

            canvasScaler = PDFCanvas.GetComponent<CanvasScaler>();
            // PDFCreate receives the clone's scaler, not the one on paramCanvas.
            pDFCreate.GetCanvasData(canvasScaler);
            onceCreate = true;
            StaticVariableField_For_GazeTest.CreatedPDFCanvas = true;
        }
    }
}
