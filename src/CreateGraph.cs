/*
 * Animates a five-axis radar chart and two bar images from zero up to given values, and builds
 * line graphs of three or two data series with a marker object at each sample. MakeParamGraph
 * stores five target values, and FixedUpdate scales them by elapsed time until one second has
 * passed, then writes the exact values. MakeGraphLine and MakeGraphLine_GazeFollow instantiate one
 * line object per series and lay the samples across a 950-unit-wide area. They append point
 * positions, marker objects and renderers to shared static lists on
 * StaticVariableField_For_GazeTest, so each call adds entries rather than replacing them.
 * MakeParams builds a triangle-fan polygon into the vertices and triangles fields, which SetParams
 * then turns into a mesh, so MakeParams has to run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CreateGraph : MonoBehaviour
{
    /// <summary>
    /// Polygon data filled by MakeParams and read by SetParams; both are null until MakeParams
    /// runs.
    /// </summary>
    Vector3[] vertices;
    int[] triangles;
    /// <summary>
    /// nPoly is the number of polygon corners and of entries read from the values array; max
    /// divides each value to give a corner's radius. Start sets them to 5 and 10.
    /// </summary>
    int nPoly;
    float max;

    /// <summary>
    /// Seconds since the last MakeParamGraph call, used as the 0-to-1 growth fraction of the radar
    /// chart.
    /// </summary>
    float time;
    /// <summary>
    /// Turns the radar animation in FixedUpdate on and off; MakeParamGraph sets it only after
    /// sumParam has been assigned.
    /// </summary>
    bool createGraph_bool;
    float[] sumParam;

    /// <summary>
    /// Marker prefabs for the middle samples of each colour; their localScale is also copied onto
    /// the start and end markers.
    /// </summary>
    [SerializeField]
    private GameObject dotObject_R;
    [SerializeField]
    private GameObject dotObject_Y;
    [SerializeField]
    private GameObject dotObject_B;
    /// <summary>
    /// Prefabs for the first and last sample of a series.
    /// </summary>
    [SerializeField]
    private GameObject startRObject;
    [SerializeField]
    private GameObject startBObject;
    [SerializeField]
    private GameObject startYObject;
    [SerializeField]
    private GameObject endRObject;
    [SerializeField]
    private GameObject endBObject;
    [SerializeField]
    private GameObject endYObject;
    /// <summary>
    /// Prefab that must carry a LineRenderer; one copy is made per series.
    /// </summary>
    [SerializeField]
    private GameObject gameObject_GraphLine;
    [SerializeField]
    private GameObject paramImage;

    [SerializeField]
    private RadarChart radarChart;

    /// <summary>
    /// Bar images resized by StartParamGraph_Following; indices 0 and 1 are used.
    /// </summary>
    [SerializeField]
    private Image[] ChartImages;

    void Start()
    {
        max = 10;
        nPoly = 5;
        time = 0;

        createGraph_bool = false;

    }
    /// <summary>
    /// In FixedUpdate, Time.deltaTime gives the fixed step. With a step of 0.02, time is 0.5 after
    /// 25 steps, so a value of 8 is shown as 4.
    /// </summary>
    void FixedUpdate()
    {

        if (createGraph_bool)
        {
            time += Time.deltaTime;

            for (int i = 0; i < sumParam.Length; i++)
            {
                radarChart.SetParameter(i, sumParam[i] * time);
            }

            // time can pass 1. With a step of 0.03 it reaches 1.02 after 34 steps, and the loop
            // above has then drawn 102% of each value. Writing the exact values here removes that
            // overshoot and ends the animation.
            if (time >= 1)
            {
                createGraph_bool = false;
                for (int i = 0; i < sumParam.Length; i++)
                {
                    radarChart.SetParameter(i, sumParam[i]);
                }
            }
        }
    }

    /// <summary>
    /// Vertex 0 is the centre, and vertex i+1 sits at angle i*2π/nPoly with radius values[i]/max.
    /// For example, a value of 5 with max 10 gives radius 0.5 at 72° for i = 1. values needs at
    /// least nPoly entries.
    /// </summary>
    void MakeParams(float[] values)
    {
        List<Vector3> vlist = new List<Vector3>();
        List<int> tlist = new List<int>();

        vlist.Add(new Vector3(0, 0, 0));
        for (int i = 0; i < nPoly; i++)
        {
            float x = values[i] / max * Mathf.Cos(i * 2 * 3.1415927f / nPoly);
            float y = values[i] / max * Mathf.Sin(i * 2 * 3.1415927f / nPoly);
            vlist.Add(new Vector3(x, y, 0));
            // Each triangle joins the centre to two neighbouring corners. The last corner has no
            // i+2 vertex, so its triangle wraps back to vertex 1 and closes the fan.
            if (i != nPoly - 1)
            {
                tlist.Add(0);
                tlist.Add(i + 2);
                tlist.Add(i + 1);
            }
            else
            {
                tlist.Add(0);
                tlist.Add(1);
                tlist.Add(i + 1);
            }
        }
        vertices = vlist.ToArray();
        triangles = tlist.ToArray();
    }

    /// <summary>
    /// Creates a new Mesh from the current fields on each call and assigns it to both the
    /// MeshFilter and the MeshCollider of the target. order becomes the z position, which sets
    /// objects apart in depth.
    /// </summary>
    void SetParams(GameObject game, Color color, int order)
    {
        Mesh mesh = new Mesh();

        mesh.vertices = vertices;
        mesh.triangles = triangles;

        // Normals are needed for shading, and bounds are needed so that culling and the collider
        // match the new vertices.
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();

        game.GetComponent<MeshFilter>().sharedMesh = mesh;
        game.GetComponent<MeshCollider>().sharedMesh = mesh;
        game.GetComponent<MeshRenderer>().material.shader = Shader.Find("Sprites/Default");
        game.GetComponent<MeshRenderer>().material.color = color;
        game.transform.localScale = new Vector3(2.8f, 2.8f, 1);
        game.transform.position = new Vector3(0, 0, (float)order);
        // The 90° turn about z moves vertex 1, which was built at angle 0 on the +x axis, to the
        // top.
        game.transform.rotation = Quaternion.Euler(0, 0, 90);

    }

    /// <summary>
    /// Param needs at least five entries; any extra entries are ignored. Calling again restarts
    /// growth from zero toward the new values.
    /// </summary>
    public void MakeParamGraph(float[] Param)
    {
        // Copying into a new array keeps the animation independent of later changes the caller
        // makes to Param.
        sumParam = new float[] { Param[0], Param[1], Param[2], Param[3], Param[4] };
        // Each graph grows from zero again.
        time = 0;
        createGraph_bool = true;
        StaticVariableField_For_GazeTest.CreatedParam = true;
    }

    /// <summary>
    /// The coroutine is started by its name string, so that string must match the method name. The
    /// static flag is set at once, before the bars have finished growing.
    /// </summary>
    public void MakeParamGraph_Following(float[] param)
    {
        StartCoroutine("StartParamGraph_Following", param);
        StaticVariableField_For_GazeTest.CreatedParam_Following = true;
    }

    /// <summary>
    /// The step count comes from the frame time at the moment of the call. With deltaTime 0.02 that
    /// gives 50 steps, each adding Param*0.02, so step 50 shows Param*1.0. The local max and
    /// sumParam hide the fields of the same names.
    /// </summary>
    IEnumerator StartParamGraph(float[] Param)
    {
        int max = (int)(1 / Time.deltaTime);
        int n = 0;
        float[] sumParam = new float[] { Param[0] * Time.deltaTime
                                       , Param[1] * Time.deltaTime
                                       , Param[2] * Time.deltaTime
                                       , Param[3] * Time.deltaTime
                                       , Param[4] * Time.deltaTime };

        // n starts at 0 and rises by one per step. The loop therefore stops at max; if max is 0
        // (deltaTime above 1) it does not run at all.
        while (n != max)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            n++;

            for (int i = 0; i < sumParam.Length; i++)
            {
                radarChart.SetParameter(i, sumParam[i] * n);
            }
        }
    }
    /// <summary>
    /// Grows two bars with a fixed width of 100 and a height of 400 × fraction × value. Because the
    /// step count is truncated, a deltaTime of 0.03 gives 33 steps, and the final height is 400 ×
    /// 0.99 × param. With param[0] = 0.5 and deltaTime 0.02 it ends at 200.
    /// </summary>
    IEnumerator StartParamGraph_Following(float[] param)
    {
        int max = (int)(1 / Time.deltaTime);
        int n = 0;
        // Reused on every step; only y changes, and the same struct value is assigned to each
        // image.
        Vector2 size = new Vector2(100, 0);
        float[] sumParam = new float[] { param[0] * Time.deltaTime
                                       , param[1] * Time.deltaTime };

        while (n != max)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            n++;

            for (int i = 0; i < sumParam.Length; i++)
            {
                size.y = 400 * (sumParam[i] * n);
                ChartImages[i].rectTransform.sizeDelta = size;
            }
        }
    }

    /// <summary>
    /// r, s and p each need at least TOTALOBJECTNUM entries. interval spreads the samples evenly:
    /// with 20 samples, 950/19 = 50, so x runs from 50 to 1000. DotObjectList needs at least three
    /// lists, because the series index i selects the list that receives each marker.
    /// </summary>
    public void MakeGraphLine(List<float> r,List<float> s,List<float> p)
    {
        Vector3 CreatePos = new Vector3(0f, 1000f, 0f);
        float interval=950f / (StaticVariableField_For_GazeTest.TOTALOBJECTNUM - 1);//グラフの表示可能域は950
        for (int i = 0; i < 3; i++) {
            GameObject line = Instantiate(gameObject_GraphLine, CreatePos, Quaternion.identity);

            switch (i)
            {
                case 0:
                    line.name = "Pr_GraphLine";
                    List<Vector3> pointRList = new List<Vector3>();    //グラフを描画するための頂点情報を格納する入れ物
                    List<Vector3> PointRList_Front = new List<Vector3>();    //最前面にドット画像を置くための頂点情報を格納する入れ物
                    LineRenderer PointRRenderer = line.GetComponent<LineRenderer>();
                    for (int j = 0; j < StaticVariableField_For_GazeTest.TOTALOBJECTNUM; j++)
                    {
                        // The height for r uses the absolute value. For example, r = -0.4 gives
                        // 925 + 60 = 985, whereas s and p below keep their sign.
                        pointRList.Add(new Vector3(50f + interval * j //基準点からinterval単位で位置を算出する
                                                       , 925f   //高さの基準点
                                                             + 150f * Mathf.Abs(r[j])    //視線データ数値[r]それぞれの値をグラフの高さに反映
                                                       , 0));
                        StaticVariableField_For_GazeTest.DotRPosList.Add(pointRList[j]);//ドット移動に使えるようリストに格納する
                        // The same point with z = -1 is kept in a separate static list so that
                        // markers can be placed there, apart from the line drawn at z 0.
                        PointRList_Front.Add(new Vector3(50f + interval * j
                                                       , 925f
                                                             + 150f * Mathf.Abs(r[j])
                                                       , -1));
                        StaticVariableField_For_GazeTest.DotR_FrontPosList.Add(PointRList_Front[j]);

                        //各パラメータの初期位置をドット画像の生成位置とし、生成したドット画像をリストに格納する
                        GameObject pointObject;
                        // The first and last samples use the start and end prefabs and take the
                        // middle marker's scale. Middle markers keep their own prefab scale.
                        if (j == 0)
                        {
                            pointObject = Instantiate(startRObject, pointRList[j], Quaternion.identity);
                            pointObject.transform.localScale = dotObject_R.transform.localScale;//ドットのスケールは可変のため変数を参照する記述に変更
                        }
                        else if (j == (StaticVariableField_For_GazeTest.TOTALOBJECTNUM - 1))
                        {
                            pointObject = Instantiate(endRObject, pointRList[j], Quaternion.identity);
                            pointObject.transform.localScale = dotObject_R.transform.localScale;//ドットのスケールは可変のため変数を参照する記述に変更
                        }
                        else
                        {
                            pointObject = Instantiate(dotObject_R, pointRList[j], Quaternion.identity);
                        }
                        // Every marker is turned 90° about x, whichever prefab it came from.
                        pointObject.transform.eulerAngles = new Vector3(90, 0, 0);
                        StaticVariableField_For_GazeTest.DotObjectList[i].Add(pointObject);
                    }
                    // positionCount must be set before SetPositions; otherwise the renderer would
                    // keep its old number of points.
                    PointRRenderer.positionCount = pointRList.Count;
                    PointRRenderer.SetPositions(pointRList.ToArray());
                    PointRRenderer.startColor = Color.red;
                    PointRRenderer.endColor = Color.red;
                    // LineRendererList receives the renderers in the order r, s, p for each call.
                    StaticVariableField_For_GazeTest.LineRendererList.Add(PointRRenderer);

                    break;
                case 1:
                    line.name = "Ps_GraphLine";
                    List<Vector3> pointBList = new List<Vector3>();    //グラフを描画するための頂点情報を格納する入れ物
                    List<Vector3> PointBList_Front = new List<Vector3>();    //最前面にドット画像を置くための頂点情報を格納する入れ物
                    LineRenderer PointBRenderer = line.GetComponent<LineRenderer>();//LineRendererを取得

                    for (int j = 0; j < StaticVariableField_For_GazeTest.TOTALOBJECTNUM; j++)
                    {
                        pointBList.Add(new Vector3(50f + interval * j //基準点からinterval単位で位置を算出する
                                                       , 925f   //高さの基準点
                                                             + 150 * s[j]    //視線データ数値[s]それぞれの値をグラフの高さに反映
                                                       , 0));
                        StaticVariableField_For_GazeTest.DotBPosList.Add(pointBList[j]);//ドット移動に使えるようリストに格納する
                        PointBList_Front.Add(new Vector3(50f + interval * j
                                                       , 925f
                                                             + 150 * s[j]
                                                       , -1));
                        StaticVariableField_For_GazeTest.DotB_FrontPosList.Add(PointBList_Front[j]);

                        //各パラメータの初期位置をドット画像の生成位置とし、生成したドット画像をリストに格納する
                        GameObject pointObject;
                        if (j == 0)
                        {
                            pointObject = Instantiate(startBObject, pointBList[j], Quaternion.identity);
                            pointObject.transform.localScale = dotObject_B.transform.localScale;//ドットのスケールは可変のため変数を参照する記述に変更
                        }
                        else if (j == (StaticVariableField_For_GazeTest.TOTALOBJECTNUM - 1))
                        {
                            pointObject = Instantiate(endBObject, pointBList[j], Quaternion.identity);
                            pointObject.transform.localScale = dotObject_B.transform.localScale;//ドットのスケールは可変のため変数を参照する記述に変更
                        }
                        else
                        {
                            pointObject = Instantiate(dotObject_B, pointBList[j], Quaternion.identity);
                        }

                        pointObject.transform.eulerAngles = new Vector3(90, 0, 0);
                        StaticVariableField_For_GazeTest.DotObjectList[i].Add(pointObject);
                    }

                    PointBRenderer.positionCount = pointBList.Count;
                    PointBRenderer.SetPositions(pointBList.ToArray());
                    // Light blue (red 0, green 0.5, blue 1) for the s series.
                    PointBRenderer.startColor = new Color(0, 0.5f, 1);
                    PointBRenderer.endColor = new Color(0, 0.5f, 1);
                    StaticVariableField_For_GazeTest.LineRendererList.Add(PointBRenderer);
                    break;
                case 2:
                    line.name = "Pp_GraphLine";
                    List<Vector3> pointYList = new List<Vector3>();    //グラフを描画するための頂点情報を格納する入れ物
                    List<Vector3> PointYList_Front = new List<Vector3>();    //最前面にドット画像を置くための頂点情報を格納する入れ物
                    LineRenderer PointYRenderer = line.GetComponent<LineRenderer>();//LineRendererを取得

                    for (int j = 0; j < StaticVariableField_For_GazeTest.TOTALOBJECTNUM; j++)
                    {
                        pointYList.Add(new Vector3(50f + interval * j //基準点からinterval単位で位置を算出する
                                                       , 925f   //高さの基準点
                                                             + 150 * p[j]    //視線データ数値[p]それぞれの値をグラフの高さに反映
                                                       , 0));
                        StaticVariableField_For_GazeTest.DotYPosList.Add(pointYList[j]);//ドット移動に使えるようリストに格納する
                        PointYList_Front.Add(new Vector3(50f + interval * j
                                                       , 925f
                                                             + 150 * p[j]
                                                       , -1));
                        StaticVariableField_For_GazeTest.DotY_FrontPosList.Add(PointYList_Front[j]);
                        GameObject pointObject;
                        //各パラメータの初期位置をドット画像の生成位置とし、生成したドット画像をリストに格納する
                        if (j == 0)
                        {
                            pointObject = Instantiate(startYObject, pointYList[j], Quaternion.identity);
                            pointObject.transform.localScale = dotObject_Y.transform.localScale;//ドットのスケールは可変のため変数を参照する記述に変更
                        }
                        else if (j == (StaticVariableField_For_GazeTest.TOTALOBJECTNUM - 1))
                        {
                            pointObject = Instantiate(endYObject, pointYList[j], Quaternion.identity);
                            pointObject.transform.localScale = dotObject_Y.transform.localScale;//ドットのスケールは可変のため変数を参照する記述に変更
                        }
                        else
                        {
                            pointObject = Instantiate(dotObject_Y, pointYList[j], Quaternion.identity);
                        }

                        pointObject.transform.eulerAngles = new Vector3(90, 0, 0);
                        StaticVariableField_For_GazeTest.DotObjectList[i].Add(pointObject);
                    }
                    PointYRenderer.positionCount = pointYList.Count;
                    PointYRenderer.SetPositions(pointYList.ToArray());
                    PointYRenderer.startColor = Color.yellow;
                    PointYRenderer.endColor = Color.yellow;
                    StaticVariableField_For_GazeTest.LineRendererList.Add(PointYRenderer);
                    break;
            }
        }

    }

    /// <summary>
    /// Same layout as MakeGraphLine, but for two series l and a with TOTALOBJECTNUM_FOLLOWING
    /// samples each, shifted 2000 units to the right. Its markers go into DotObjectList[0] and [1],
    /// the same lists as the r and s markers, and its renderers join the same LineRendererList.
    /// </summary>
    public void MakeGraphLine_GazeFollow(List<float> l, List<float> a)
    {
        Vector3 CreatePos = new Vector3(2000f, 1000f, 0f);//生成位置の設定
        float interval = 950f / (StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING - 1);//グラフの表示可能域は950
        for (int i = 0; i < 2; i++)
        {
            GameObject line = Instantiate(gameObject_GraphLine, CreatePos, Quaternion.identity);

            // Created here and then replaced in case 0; case 1 uses its own lists instead.
            List<Vector3> pointLList = new List<Vector3>();
            List<Vector3> PointLList_Front = new List<Vector3>();
            LineRenderer LineRenderer;
            switch (i)
            {
                case 0:
                    line.name = "Pl_GraphLine_GazeFollow";
                    pointLList = new List<Vector3>();
                    PointLList_Front = new List<Vector3>();
                    LineRenderer = line.GetComponent<LineRenderer>();
                    for (int j = 0; j < StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING; j++)
                    {
                        // With j = 0 and the 2000 shift, the first point's x is 2050. Its height
                        // uses the absolute value of l, as the r series does.
                        pointLList.Add(new Vector3(50f + interval * j
                                                       + 2000f//追従敵実験UIが図のパネルの位置より右に生成したので、それを合わせるためにX座標を加算したものを入れた
                                                       , 925f
                                                             + 150f * Mathf.Abs(l[j])
                                                       , 0));
                        // l uses the red position lists and red markers, even though these lists
                        // carry the GazeFollow suffix.
                        StaticVariableField_For_GazeTest.DotRPosList_GazeFollow.Add(pointLList[j]);//ドット移動に使えるようリストに格納する
                        PointLList_Front.Add(new Vector3(50f + interval * j
                                                       + 2000f
                                                       , 925f
                                                             + 150f * Mathf.Abs(l[j])
                                                       , -1));
                        StaticVariableField_For_GazeTest.DotR_FrontPosList_GazeFollow.Add(PointLList_Front[j]);
                        GameObject pointObject;
                        //各パラメータの初期位置をドット画像の生成位置とし、生成したドット画像をリストに格納する
                        if (j == 0)
                        {
                            pointObject = Instantiate(startRObject, pointLList[j], Quaternion.identity);
                            pointObject.transform.localScale = dotObject_R.transform.localScale;//ドットのスケールは可変のため変数を参照する記述に変更
                        }
                        else if (j == (StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING - 1))
                        {
                            pointObject = Instantiate(endRObject, pointLList[j], Quaternion.identity);
                            pointObject.transform.localScale = dotObject_R.transform.localScale;//ドットのスケールは可変のため変数を参照する記述に変更
                        }
                        else
                        {
                            pointObject = Instantiate(dotObject_R, pointLList[j], Quaternion.identity);
                        }

                        pointObject.transform.eulerAngles = new Vector3(90, 0, 0);
                        StaticVariableField_For_GazeTest.DotObjectList[i].Add(pointObject);
                    }
                    LineRenderer.positionCount = pointLList.Count;
                    LineRenderer.SetPositions(pointLList.ToArray());
                    LineRenderer.startColor = Color.red;
                    LineRenderer.endColor = Color.red;
                    StaticVariableField_For_GazeTest.LineRendererList.Add(LineRenderer);
                    break;

                case 1:
                    line.name = "Pa_GraphLine_GazeFollow";
                    List<Vector3> pointAList = new List<Vector3>();
                    List<Vector3> PointAList_Front = new List<Vector3>();
                    LineRenderer PointARenderer = line.GetComponent<LineRenderer>();
                    for (int j = 0; j < StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING; j++)
                    {
                        // a is not made absolute, so negative values drop below 925. For example,
                        // a = -0.2 gives 895.
                        pointAList.Add(new Vector3(50f + interval * j
                                                       + 2000f//追従敵実験UIが図のパネルの位置より右に生成したので、それを合わせるためにX座標を加算したものを入れた
                                                       , 925f
                                                             + 150f * a[j]
                                                       , 0));
                        // The a series goes into the yellow GazeFollow position lists and uses the
                        // yellow markers.
                        StaticVariableField_For_GazeTest.DotYPosList_GazeFollow.Add(pointAList[j]);//ドット移動に使えるようリストに格納する
                        PointAList_Front.Add(new Vector3(50f + interval * j
                                                       + 2000f
                                                       , 925f
                                                             + 150f * a[j]
                                                       , -1));
                        StaticVariableField_For_GazeTest.DotY_FrontPosList_GazeFollow.Add(PointAList_Front[j]);
                        GameObject pointObject;
                        //各パラメータの初期位置をドット画像の生成位置とし、生成したドット画像をリストに格納する
                        if (j == 0)
                        {
                            pointObject = Instantiate(startYObject, pointAList[j], Quaternion.identity);
                            pointObject.transform.localScale = dotObject_Y.transform.localScale;//ドットのスケールは可変のため変数を参照する記述に変更
                        }
                        else if (j == (StaticVariableField_For_GazeTest.TOTALOBJECTNUM_FOLLOWING - 1))
                        {
                            pointObject = Instantiate(endYObject, pointAList[j], Quaternion.identity);
                            pointObject.transform.localScale = dotObject_Y.transform.localScale;//ドットのスケールは可変のため変数を参照する記述に変更
                        }
                        else
                        {
                            pointObject = Instantiate(dotObject_Y, pointAList[j], Quaternion.identity);
                        }

                        pointObject.transform.eulerAngles = new Vector3(90, 0, 0);
                        StaticVariableField_For_GazeTest.DotObjectList[i].Add(pointObject);
                    }
                    PointARenderer.positionCount = pointAList.Count;
                    PointARenderer.SetPositions(pointAList.ToArray());
                    // Yellow for the a series, matching its yellow markers.
                    PointARenderer.startColor = Color.yellow;
                    PointARenderer.endColor = Color.yellow;
                    StaticVariableField_For_GazeTest.LineRendererList.Add(PointARenderer);
                    break;
            }

        }
    }
}
