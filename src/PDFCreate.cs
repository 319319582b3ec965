/*
 * Builds a two-page A4 PDF report of gaze-test results with iTextSharp. The first page holds a
 * header, a total score and a table of per-object percentages; the second holds two camera
 * snapshots. A caller passes score lists to GeneratePDF or GeneratePDF_forFollowing, which pick a
 * timestamped path and start the matching coroutine. That coroutine writes the text page, then
 * polls until other code reports a ready canvas through GetCanvasData or GetTraceCanvasData. It
 * then renders a camera into capturedTex with TakeScreenshot, pastes the image, and repeats for
 * the heat-map camera. The getCanvas_bool flag and the capturedTex field carry state between these
 * steps, so two reports running at once would share them.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity calls Start once and Update every frame on this component; the report work runs as
/// coroutines on the same object.
/// </summary>
public class PDFCreate : MonoBehaviour
{
    /// <summary>
    /// Canvases hidden while the heat-map camera is brought to the front with the C key, and shown
    /// again when it is sent back.
    /// </summary>
    [SerializeField] private Canvas[] debugCanvas;

    public Camera paramCam;//パラメータが映るカメラ
    public Camera heatMapCam;//ヒートマップがうつるカメラ
    /// <summary>
    /// Latest capture, written by TakeScreenshot and read by the report coroutines as soon as it
    /// finishes; each new capture destroys the previous texture.
    /// </summary>
    private Texture2D capturedTex;

    /// <summary>
    /// Per-object gaze-test scores held as fractions, which the report multiplies by 100;
    /// GeneratePDF replaces these with the caller's lists.
    /// </summary>
    private List<float> lList;
    private List<float> sList;
    private List<float> aList;
    /// <summary>
    /// Per-object scores for the following mode, set by GeneratePDF_forFollowing.
    /// </summary>
    private List<float> gf_lList;
    private List<float> gf_aList;

    /// <summary>
    /// Set by GetCanvasData or GetTraceCanvasData and cleared by the report coroutines after each
    /// capture, so each wait needs a fresh notification as well as the matching static ready flag.
    /// </summary>
    private bool getCanvas_bool;
    CanvasScaler canvasScaler;
    CanvasScaler canvasScaler_HeatMap;


    public void Start()
    {
        lList = new List<float>();
        sList = new List<float>();
        aList = new List<float>();
        gf_lList = new List<float>();
        gf_aList = new List<float>();

        getCanvas_bool = false;
    }

    private void Update()
    {
        // The key toggle works only after GetTraceCanvasData has stored the heat-map scaler.
        if (canvasScaler_HeatMap != null)
        {
            Debug.Log("UI : " + canvasScaler_HeatMap.uiScaleMode.ToString());

            if (Input.GetKeyDown(KeyCode.C))
            {
                // Camera depth sets draw order, so depth 1 draws the heat-map camera over
                // lower-depth cameras and -2 draws it behind them; at any other depth the key does
                // nothing.
                if (heatMapCam.depth == -2f)
                {
                    heatMapCam.depth = 1f;

                    for (int i = 0; i < debugCanvas.Length; i++)
                    {
                        debugCanvas[i].enabled = false;
                    }
                    
                }
                else if (heatMapCam.depth == 1f)
                {
                    heatMapCam.depth = -2f;

                    for (int i = 0; i < debugCanvas.Length; i++)
                    {
                        debugCanvas[i].enabled = true;
                    }
                }
            }
        }
    }
    public void GetCanvasData(CanvasScaler cs) {
        canvasScaler = cs;
        // Forces the passed scaler to scale its UI with screen size before the parameter capture.
        canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;

        // Lets WaitforPDFCanvasCreate finish early once the static ready flag is also set.
        getCanvas_bool = true;
    }
    public void GetTraceCanvasData(CanvasScaler cs)
    {
        // Unlike GetCanvasData, this leaves the scaler's mode unchanged; storing the scaler also
        // enables the C-key toggle in Update.
        canvasScaler_HeatMap = cs;
        getCanvas_bool = true;
    }

    public void GeneratePDF(List<float> l, List<float> s, List<float> a)
    {
        // The lists are kept by reference, and CreatePDF reads indexes 0 to TOTALOBJECTNUM - 1
        // from each one, so each list needs at least that many entries or indexing throws
        // ArgumentOutOfRangeException.
        lList = l;
        sList = s;
        aList = a;

        //作成するPDFのパス
        string pdfPath = @".\YOUR_RECORD\GazeTest/Result-" + DateTime.Now.ToString("yyy-MM-dd_HH-mm-ss") + ".pdf";
        // The path is relative to the working directory, and the folder must already exist or the
        // FileStream in CreatePDF throws; the file is finished only when the coroutine reaches
        // doc.Close.
        StartCoroutine(CreatePDF(pdfPath));
        
    }
    public void GeneratePDF_forFollowing(List<float> l, List<float> a)
    {
        gf_lList = l;
        gf_aList = a;

        Debug.Log("count : " + gf_aList.Count.ToString());

        //作成するPDFのパス
        string pdfPath = @".\YOUR_RECORD\GazeFollowing/Result-" + DateTime.Now.ToString("yyy-MM-dd_HH-mm-ss") + ".pdf";
        // Uses the same flow as GeneratePDF, but the report has two score columns and a separate
        // folder.
        StartCoroutine(CreatePDF_forFollowing(pdfPath));
    }

    //PDFを作成
    public IEnumerator CreatePDF(string path)
    {
        //PDFを作成する
        Document doc = new Document(PageSize.A4);
        // iTextSharpのPdfWriterクラスのインスタンスを作成
        PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(
            path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));
        doc.Open();

        doc.NewPage();

        // フォントファイルから、BaseFontを作成
        BaseFont baseFont = BaseFont.CreateFont("c:\\windows\\fonts\\msgothic.ttc,0", BaseFont.IDENTITY_H, false);

        // PdfContentByteオブジェクトを作成
        PdfContentByte pdfContentByte = writer.DirectContent;

        // テキストの開始
        pdfContentByte.BeginText();
        // PDF coordinates are points measured from the bottom-left corner, and an A4 page is about
        // 595 by 842 points, so y 800 places the title near the top.
        pdfContentByte.MoveText(5f, 800f);
        pdfContentByte.SetFontAndSize(baseFont, 24f);  // フォントとサイズを設定する

        pdfContentByte.ShowText(new PdfTextArray("- Result -"));


        pdfContentByte.SetFontAndSize(baseFont, 12f);  // フォントとサイズを設定する
        // The helper's default alignment 0 is left alignment, so x is where each label begins.
        ShowTextAligned(pdfContentByte, 150, 800, "Mode : ");

        var mode = "注視";
        ShowTextAligned(pdfContentByte, 200, 800, mode + ",");

        ShowTextAligned(pdfContentByte, 250, 800, "Name : ");
        var name = StaticVariableField_For_GazeTest.PlayerName;
        // A null or an empty name both print as No Name.
        if (name == "" || name == null) name = "No Name";
        ShowTextAligned(pdfContentByte, 300, 800, name + ",");

        ShowTextAligned(pdfContentByte, 400, 800, "Date : ");
        ShowTextAligned(pdfContentByte, 450, 800, DateTime.Now.ToString("yyy/MM/dd HH:mm:ss"));

        //PDFにスコアを書き込む
        pdfContentByte.SetFontAndSize(baseFont, 24f);  // フォントとサイズを設定する
        // DrawLine ends and restarts the text object, and starting a text object resets the text
        // position, so the MoveText below places the score at absolute 5,760 rather than relative
        // to the title.
        DrawLine(pdfContentByte, 2, 790, 840, 790);
        pdfContentByte.MoveText(5f, 760f);
        pdfContentByte.ShowText(
                new PdfTextArray("Score : " + StaticVariableField_For_GazeTest.TotalScore.ToString("N2")));


        pdfContentByte.SetFontAndSize(baseFont, 12f);  // フォントとサイズを設定する
        ShowTextAligned(pdfContentByte, 10, 730,
                        "Linearity : " + StaticVariableField_For_GazeTest.Pl.ToString("N2") + ", Stability : " +
                        StaticVariableField_For_GazeTest.Ps.ToString("N2") + ", Accuracy : " +
                        StaticVariableField_For_GazeTest.Pa.ToString("N2") + ", Time : " + StaticVariableField_For_GazeTest.Pt.ToString("N2") + ", Distance : " + StaticVariableField_For_GazeTest.Pd.ToString("N2") );

        ShowTextAligned(pdfContentByte, 94, 700, "Linearity(%)");
        ShowTextAligned(pdfContentByte, 194, 700, "Stability(%)");
        ShowTextAligned(pdfContentByte, 294, 700, "Accuracy(%)");
        DrawLine(pdfContentByte, 5, 695, 425, 695);

        // Each vertical separator runs down from y 710 by 20 points per object plus two rows for
        // the heading and the All row; with 5 objects it ends at 710 - 140 = 570.
        DrawLine(pdfContentByte, 75, 710, 75, 710 - 20 * (StaticVariableField_For_GazeTest.TOTALOBJECTNUM + 2));
        DrawLine(pdfContentByte, 175, 710, 175, 710 - 20 * (StaticVariableField_For_GazeTest.TOTALOBJECTNUM + 2));
        DrawLine(pdfContentByte, 275, 710, 275, 710 - 20 * (StaticVariableField_For_GazeTest.TOTALOBJECTNUM + 2));
        DrawLine(pdfContentByte, 375, 710, 375, 710 - 20 * (StaticVariableField_For_GazeTest.TOTALOBJECTNUM + 2));

        // This rule sits above the All row: with 5 objects it lies at 710 - 120 = 590, just above
        // the All text at 680 - 100 - 6 = 574.
        DrawLine(pdfContentByte, 5, 710 - 20 * (StaticVariableField_For_GazeTest.TOTALOBJECTNUM + 1), 425, 710 - 20 * (StaticVariableField_For_GazeTest.TOTALOBJECTNUM + 1));

        float lAll = 0;
        float sAll = 0;
        float aAll = 0;

        for (int i = 0; i < StaticVariableField_For_GazeTest.TOTALOBJECTNUM; i++)
        {
            UnityEngine.Random.Range(-1f, 1f);

            // Each row sits 20 points below the one before it, so object 1 is at y 680 and object
            // 3 is at y 640.
            ShowTextAligned(pdfContentByte, 10, 680 - i * 20, "Object" + (i + 1).ToString());
            // Alignment 2 right-aligns the text, so every value ends at x 136 and the column lines
            // up; 0.456 prints as 45.6.
            ShowTextAligned(pdfContentByte, 136, 680 - i * 20, (lList[i] * 100).ToString("N1"), 2);
            ShowTextAligned(pdfContentByte, 236, 680 - i * 20, (sList[i] * 100).ToString("N1"), 2);
            ShowTextAligned(pdfContentByte, 336, 680 - i * 20, (aList[i] * 100).ToString("N1"), 2);
            // Linearity is summed as an absolute value, while stability and accuracy keep their
            // sign, so only those two averages can come out negative.
            lAll += Mathf.Abs(lList[i]) * 100;
            sAll += sList[i] * 100;
            aAll += aList[i] * 100;
        }
        ShowTextAligned(pdfContentByte, 10, 680 - StaticVariableField_For_GazeTest.TOTALOBJECTNUM * 20 - 6, "All");

        // Each average is its sum divided by the object count; for linearity values 0.5 and -0.3
        // over two objects, lAll is 50 + 30 = 80 and lP is 40. With a count of zero, the float
        // division gives NaN.
        var lP = 1f * lAll / StaticVariableField_For_GazeTest.TOTALOBJECTNUM;
        var sP = 1f * sAll / StaticVariableField_For_GazeTest.TOTALOBJECTNUM;
        var aP = 1f * aAll / StaticVariableField_For_GazeTest.TOTALOBJECTNUM;

        //一の位が三桁（-100.0)の場合
        if (lP < 0) ShowTextAligned(pdfContentByte, 106, 680 - StaticVariableField_For_GazeTest.TOTALOBJECTNUM * 20 - 6, lP.ToString("N1"));
        //二桁の場合
        else ShowTextAligned(pdfContentByte, 112, 680 - StaticVariableField_For_GazeTest.TOTALOBJECTNUM * 20 - 6, lP.ToString("N1"));
        //一の位が三桁（-100.0)の場合
        if (sP < 0) ShowTextAligned(pdfContentByte, 206, 680 - StaticVariableField_For_GazeTest.TOTALOBJECTNUM * 20 - 6, sP.ToString("N1"));
        //二桁の場合
        else ShowTextAligned(pdfContentByte, 212, 680 - StaticVariableField_For_GazeTest.TOTALOBJECTNUM * 20 - 6, sP.ToString("N1"));
        //一の位が三桁（-100.0)の場合
        if (aP < 0) ShowTextAligned(pdfContentByte, 306, 680 - StaticVariableField_For_GazeTest.TOTALOBJECTNUM * 20 - 6, aP.ToString("N1"));
        //二桁の場合
        else ShowTextAligned(pdfContentByte, 312, 680 - StaticVariableField_For_GazeTest.TOTALOBJECTNUM * 20 - 6, aP.ToString("N1"));

        //テキストの終了
        pdfContentByte.EndText();


        //新しいページを作る
        doc.NewPage();


        // The wait returns as soon as both ready conditions are seen, or after about two seconds
        // of polling, so the capture goes ahead either way.
        yield return StartCoroutine("WaitforPDFCanvasCreate");

        //撮影する
        
        yield return StartCoroutine(TakeScreenshot(paramCam, Screen.width, Screen.height));

        //撮影が終わったら画像をPDFに書き込む
        AddImageToPDF(writer, capturedTex, 5, 435);

        // Cleared so the heat-map wait cannot succeed on the earlier notification;
        // GetTraceCanvasData has to set it again.
        getCanvas_bool = false;

        //HeatMapの取得を開始する
        yield return StartCoroutine("WaitforHeatMapCanvasCreate");

        //撮影する

        yield return StartCoroutine(TakeScreenshot(heatMapCam, Screen.width, Screen.height));

        //撮影が終わったら画像をPDFに書き込む
        AddImageToPDF(writer, capturedTex, 5, 40);


        // Closing the document writes out the second page with both pictures and completes the
        // file.
        doc.Close();
        getCanvas_bool = false;
    }

    //PDFを作成
    public IEnumerator CreatePDF_forFollowing(string path)
    {
        //PDFを作成する
        Document doc = new Document(PageSize.A4);
        // iTextSharpのPdfWriterクラスのインスタンスを作成
        PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(
            path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None));

        doc.Open();

        doc.NewPage();

        // フォントファイルから、BaseFontを作成
        BaseFont baseFont = BaseFont.CreateFont("c:\\windows\\fonts\\msgothic.ttc,0", BaseFont.IDENTITY_H, false);

        // PdfContentByteオブジェクトを作成
        PdfContentByte pdfContentByte = writer.DirectContent;

        // テキストの開始
        pdfContentByte.BeginText();
        pdfContentByte.MoveText(5f, 800f);
        pdfContentByte.SetFontAndSize(baseFont, 24f);  // フォントとサイズを設定する

        pdfContentByte.ShowText(new PdfTextArray("- Result -"));

        pdfContentByte.SetFontAndSize(baseFont, 12f);  // フォントとサイズを設定する
        ShowTextAligned(pdfContentByte, 150, 800, "Mode : ");

        // Only the mode label, score source and column set differ from CreatePDF; the page layout
        // otherwise follows the same coordinates.
        var mode = "追視";
        ShowTextAligned(pdfContentByte, 200, 800, mode + ",");

        ShowTextAligned(pdfContentByte, 250, 800, "Name : ");
        var name = StaticVariableField_For_GazeTest.PlayerName;
        if (name == "" || name == null) name = "No Name";
        ShowTextAligned(pdfContentByte, 300, 800, name + ",");

        ShowTextAligned(pdfContentByte, 400, 800, "Date : ");
        ShowTextAligned(pdfContentByte, 450, 800, DateTime.Now.ToString("yyy/MM/dd HH:mm:ss"));

        //PDFにスコアを書き込む
        pdfContentByte.SetFontAndSize(baseFont, 24f);  // フォントとサイズを設定する
        DrawLine(pdfContentByte, 2, 790, 840, 790);

        pdfContentByte.MoveText(5f, 760f);
        pdfContentByte.ShowText(
                new PdfTextArray("Score : " + StaticVariableField_For_GazeTest.TotalScore_Following.ToString("N2")));

        pdfContentByte.SetFontAndSize(baseFont, 12f);  // フォントとサイズを設定する
        ShowTextAligned(pdfContentByte, 10, 730,
                "Linearity : " + StaticVariableField_For_GazeTest.GF_Pl.ToString("N2") + ", Accuracy : " +
                StaticVariableField_For_GazeTest.GF_Pa.ToString("N2"));

        ShowTextAligned(pdfContentByte, 94, 700, "Linearity(%)");
        ShowTextAligned(pdfContentByte, 194, 700, "Accuracy(%)");
        // The rule is shorter than in CreatePDF because this table has two data columns, ending at
        // the separator at x 275.
        DrawLine(pdfContentByte, 5, 695, 300, 695);

        // With 4 following objects, each separator runs from 710 down to 710 - 120 = 590.
        DrawLine(pdfContentByte, 75, 710, 75, 710 - 20 * (StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING + 2));
        DrawLine(pdfContentByte, 175, 710, 175, 710 - 20 * (StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING + 2));
        DrawLine(pdfContentByte, 275, 710, 275, 710 - 20 * (StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING + 2));

        DrawLine(pdfContentByte, 5, 710 - 20 * (StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING + 1), 300, 710 - 20 * (StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING + 1));

        float lAll = 0;
        float aAll = 0;

        // Needs gf_lList and gf_aList to hold at least TOTALOBJECTNUM_FOLLOWING entries each.
        for (int i = 0; i < StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING; i++)
        {
            UnityEngine.Random.Range(-1f, 1f);

            ShowTextAligned(pdfContentByte, 10, 680 - i * 20, "Object" + (i + 1).ToString());
            ShowTextAligned(pdfContentByte, 136, 680 - i * 20, (gf_lList[i] * 100).ToString("N1"), 2);
            ShowTextAligned(pdfContentByte, 236, 680 - i * 20, (gf_aList[i] * 100).ToString("N1"), 2);
            lAll += Mathf.Abs(gf_lList[i]) * 100;
            aAll += gf_aList[i] * 100;
        }
        ShowTextAligned(pdfContentByte, 10, 680 - StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING * 20 - 6, "All");

        // Same averaging as CreatePDF: the linearity sum uses absolute values, so lP is never
        // below zero.
        var lP = 1f * lAll / StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING;
        var aP = 1f * aAll / StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING;

        //一の位が三桁（-100.0)の場合
        if (lP < 0) ShowTextAligned(pdfContentByte, 106, 680 - StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING * 20 - 6, lP.ToString("N1"));
        //二桁の場合
        else ShowTextAligned(pdfContentByte, 112, 680 - StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING * 20 - 6, lP.ToString("N1"));
        //一の位が三桁（-100.0)の場合
        if (aP < 0) ShowTextAligned(pdfContentByte, 206, 680 - StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING * 20 - 6, aP.ToString("N1"));
        //二桁の場合
        else ShowTextAligned(pdfContentByte, 212, 680 - StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING * 20 - 6, aP.ToString("N1"));

        //テキストの終了
        pdfContentByte.EndText();

        //新しいページを作る
        doc.NewPage();

        // The same two-stage wait, capture and paste as in CreatePDF, with images placed at y 435
        // and y 40 on the second page.
        yield return StartCoroutine("WaitforPDFCanvasCreate");

        //撮影する

        yield return StartCoroutine(TakeScreenshot(paramCam, Screen.width, Screen.height));

        //撮影が終わったら画像をPDFに書き込む
        AddImageToPDF(writer, capturedTex, 5, 435);

        getCanvas_bool = false;

        //HeatMapの取得を開始する
        yield return StartCoroutine("WaitforHeatMapCanvasCreate");

        //撮影する

        yield return StartCoroutine(TakeScreenshot(heatMapCam, Screen.width, Screen.height));

        //撮影が終わったら画像をPDFに書き込む
        AddImageToPDF(writer, capturedTex, 5, 40);


        doc.Close();
        getCanvas_bool = false;
    }

    /// <summary>
    /// Polls every 0.25 seconds and adds to time only on a miss, so it gives up after eight failed
    /// checks, about two seconds; it ends silently in both cases, and the caller cannot tell which
    /// one happened.
    /// </summary>
    IEnumerator WaitforPDFCanvasCreate() {
        var time = 0f;

        do
        {
            yield return new WaitForSeconds(0.25f);
            if (StaticVariableField_For_GazeTest.CreatedPDFCanvas && getCanvas_bool)
            {
                Debug.Log("PDFCanvasCreate!");
                break;
            }
            else time += 0.25f;
            
        } while (time < 2f);
        
        
    }
    /// <summary>
    /// Same polling as WaitforPDFCanvasCreate, but it checks the heat-map ready flag.
    /// </summary>
    IEnumerator WaitforHeatMapCanvasCreate()
    {
        var time = 0f;

        do
        {
            yield return new WaitForSeconds(0.25f);
            if (StaticVariableField_For_GazeTest.CreatedPDF_HeatMapCanvas && getCanvas_bool)
            {
                Debug.Log("PDFCanvasCreate!");
                break;
            }
            else time += 0.25f;

        } while (time < 2f);


    }

    /// <summary>
    /// 　指定したカメラの映像をスクリーンキャプチャする
    /// </summary>
    /// <param name="cam">対象のカメラ</param>
    /// <param name="width">キャプチャの画像の横幅</param>
    /// <param name="height">キャプチャの画像の縦幅</param>
    public IEnumerator TakeScreenshot(Camera cam, int width, int height)
    {
        // The texture matches the requested size and has a 24-bit depth buffer; 8x antialiasing
        // smooths edges in the capture.
        RenderTexture rt = new RenderTexture(width, height, 24, RenderTextureFormat.ARGB32);
        rt.antiAliasing = 8;

        // Cameraのターゲットとしてセット
        cam.targetTexture = rt;
        // 手動でレンダー
        cam.Render();

        // レンダリング画像描写（OnRenderImageとか）が終わるまで待つ
        yield return new WaitForEndOfFrame();

        //RenderTexture.activeでRenderTextureの情報を読み込む
        RenderTexture.active = rt;

        //スクリーンショットを作る
        // The previous capture was already added to the PDF.
        if (capturedTex != null)
        {
            Destroy(capturedTex);
        }
        // ReadPixels copies from RenderTexture.active, which is why rt was made active first;
        // RGB24 drops the alpha channel.
        capturedTex = new Texture2D(width, height, TextureFormat.RGB24, false);
        capturedTex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        // Apply uploads the read pixels so the texture is complete before resizing and PNG
        // encoding.
        capturedTex.Apply();

        //スクリーンショットのサイズを直す
        TextureScale.Bilinear(capturedTex, 585, 329);

        // カメラの設定を解除
        cam.targetTexture = null;
        // Resetting targetTexture above lets the camera draw to the screen again; clearing active
        // and destroying rt releases the render texture created for this capture.
        RenderTexture.active = null;
        Destroy(rt);
    }

    /// <summary>
    /// PDFに文字を書きこむ関数
    /// </summary>
    private static void ShowTextAligned(PdfContentByte pdfContentByte, float x, float y, string text, int alignment = 0, float rotaion = 0.0f)
    {
        // テキストを座標にアライメントして表示する
        pdfContentByte.ShowTextAligned(alignment, text, x, y, rotaion);
    }

    /// <summary>
    /// PDFに線を描く関数
    /// </summary>
    /// <param name="pdfContentByte">PdfContentByteインスタンス</param>
    /// <param name="fromX">始点のX座標</param>
    /// <param name="fromY">始点のY座標</param>
    /// <param name="toX">終点のX座標</param>
    /// <param name="toY">終点のY座標</param>
    private static void DrawLine(iTextSharp.text.pdf.PdfContentByte pdfContentByte, float fromX, float fromY, float toX, float toY)
    {
        // 線を描く
        pdfContentByte.EndText();       // テキストを終了させる
        // Path operators are not allowed inside a text object, which is why the text is ended
        // first and begun again afterward, leaving callers still in text mode.
        pdfContentByte.MoveTo(fromX, fromY);
        pdfContentByte.LineTo(toX, toY);
        // ClosePathStroke closes the two-point path back to its start and strokes it, which for
        // one segment draws only the line.
        pdfContentByte.ClosePathStroke();

        pdfContentByte.BeginText();     // テキストを開始させる
    }

    /// <summary>
    ///　PDFにテクスチャを追加する
    /// </summary>
    /// <param name="pdfWriter">PDFのインスタンス</param>
    /// <param name="img">PDFに追加する画像のTexture2D</param>
    /// <param name="posX">画像の左下端のX座標</param>
    /// <param name="posY">画像の左下端のY座標</param>
    public void AddImageToPDF(PdfWriter pdfWriter, Texture2D img, float posX, float posY)
    {
        //PDFのpdfWriterに画像を貼るために、PNGからiTextに書き込む画像情報を作る
        iTextSharp.text.Image itext_img = iTextSharp.text.Image.GetInstance(img.EncodeToPNG());

        //描画先座標の指定
        itext_img.SetAbsolutePosition(posX, posY);

        //ドキュメントに貼り付け
        pdfWriter.DirectContent.AddImage(itext_img);
    }

}
