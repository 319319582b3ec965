/*
 * Collects one set of object-position and gaze lists per trial through GetData. On the first frame
 * that holds exactly five trials, Update starts a coroutine and writes every sample to a
 * timestamped CSV. The coroutine logs two scores per trial: linearity, which is the correlation of
 * gaze X against gaze Y, and accuracy, which compares gaze distance from the object with a maximum
 * distance. The four outer lists share trial indices, and within a trial the inner lists must
 * match in length, because every loop indexes all four by one list's counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using UnityEngine;

/// <summary>
/// 計算結果を出力するテスト用のスクリプト
/// </summary>
public class CalcTest : MonoBehaviour
{
    /// <summary>
    /// GetData adds the caller's list references, so index i in all four lists is the same trial.
    /// </summary>
    private List<List<float>> objectPosX_list, objectPosY_list, objectGazeX_list, objectGazeY_list;//大量のリストを必要とするため、基本的に1次配列は試験回数、2次配列は試験回数ごとのオブジェクトの数
    private bool calc_bool;
   
    void Start()
    {
        objectPosX_list = new List<List<float>>();
        objectPosY_list = new List<List<float>>();
        objectGazeX_list = new List<List<float>>();
        objectGazeY_list = new List<List<float>>();

        calc_bool = false;
    }

    void Update()
    {
        //終了時に計算を行っていない、なおかつ試験の数が規定数と一致した場合
        if (!calc_bool && objectGazeX_list.Count == 5)
        {
            // The results of the linearity and accuracy calculations exist only as Debug.Log
            // output; the CSV written by Log holds the raw samples.
            StartCoroutine("CalcStart");            

            Log();

            // The check above is an equality on Count, so it can fire only on a frame that holds
            // exactly five trials; this flag stops it from firing again on later frames.
            calc_bool = true;
        }
    }

    /// <summary>
    /// ポジションと視線の位置のデータを受け取る関数
    /// </summary>
    /// <param name="posX"></param>
    /// <param name="posY"></param>
    /// <param name="gazeX"></param>
    /// <param name="gazeY"></param>
    public void GetData(List<float> posX,List<float> posY,List<float> gazeX,List<float> gazeY)
    {
        // All four lists grow together on each call, which keeps their trial indices aligned.
        objectPosX_list.Add(posX);
        objectPosY_list.Add(posY);
        objectGazeX_list.Add(gazeX);
        objectGazeY_list.Add(gazeY);
    }
    
    /// <summary>
    /// 取得したデータをCSV形式で出力する関数
    /// </summary>
    private void Log()
    {
        Encoding utf8Enc = Encoding.GetEncoding("UTF-8");
        string fileTime = DateTime.Now.ToString("yyyyMMdd_HHmmss");
        // The file name carries the time to the second, so append mode only adds to an existing
        // file when two runs start within the same second.
        StreamWriter sw = new StreamWriter(Application.dataPath + "/TestData_" + fileTime + ".csv", true, utf8Enc);

        //試験の数だけ繰り返す
        for (int i = 0; i < objectGazeX_list.Count; i++)
        {
            //オブジェクトの数だけ繰り返す
            for (int n = 0; n < objectGazeX_list[i].Count; n++)
            {                
                // Each row is gaze X, gaze Y, position X, position Y for one object. For example,
                // gaze (1.5, 2) on an object at (1, 2) writes 1.5,2,1,2.
                sw.Write(objectGazeX_list[i][n].ToString());
                sw.Write(",");
                sw.Write(objectGazeY_list[i][n].ToString());
                sw.Write(",");
                sw.Write(objectPosX_list[i][n].ToString());
                sw.Write(",");
                sw.WriteLine(objectPosY_list[i][n].ToString());                
            }
            //試験目ごとに改行を2つ加える
            sw.WriteLine("");
            // The two blank lines after each trial separate the trials as blocks in the file.
            sw.WriteLine("");
        }
        // Close flushes the buffered rows to disk.
        sw.Close();
    }

    /// <summary>
    /// 精度と直線性を計算し、デバッグするコルーチン
    /// </summary>
    /// <returns></returns>
    private IEnumerator CalcStart()
    {
        // CalcAccuracy starts only after CalcLineariy has finished, so its log lines appear one
        // frame later because of that method's closing yield null.
        yield return CalcLineariy();
        yield return CalcAccuracy();
    }  

    /// <summary>
    /// 直線性を計算する式は以下に添付します　$r_{c}=\frac{\sum^{n}_{i=1}(x_{s_{i}}-\overline{x_{s}})(y_{s_{i}}-\overline{y_{s}})}{\sqrt{\sum^{n}_{i=1}(x_{s_{i}}-\overline{x_{s}})^{2}}\sqrt{\sum^{n}_{i=1}(y_{s_{i}}-\overline{y_{s}})^{2}}}$
    /// Xの標準偏差、Yの標準偏差、共分散を順に計算する
    /// </summary>
    private IEnumerator CalcLineariy()
    {
        float gazeX_ave_flo = 0, gazeY_ave_flo = 0;//視線座標の平均
        float gazeX_pow_flo = 0, gazeY_pow_flo = 0;//視線座標から平均を引いた値の二乗       
        List<float> gazeX_ave_list = new List<float>();//視線座標の平均をリストに
        List<float> gazeY_ave_list = new List<float>();
        List<float> gazeX_sqrt_list = new List<float>();//計算した分散をルートしたもの
        List<float> gazeY_sqrt_list = new List<float>();
        List<float> r_cAns_list = new List<float>();

        float r_cAns_flo = 0;

        //試験回数分処理したら終了
        for (int i = 0; i < objectGazeX_list.Count; i++)
        {
            // All sums restart for each trial, so the trials never mix.
            gazeX_ave_flo = 0;//視線座標の平均
            gazeY_ave_flo = 0;//視線座標の平均
            gazeX_pow_flo = 0;//視線座標から平均を引いた値の二乗
            gazeY_pow_flo = 0;//視線座標から平均を引いた値の二乗
            r_cAns_flo = 0;//直線性計算の値

            //値の数だけ繰り返し平均を求める
            for (int n = 0; n < objectGazeX_list[i].Count; n++)
            {
                gazeX_ave_flo += objectGazeX_list[i][n];
                gazeY_ave_flo += objectGazeY_list[i][n];
            }

            // One average is added per trial, so gazeX_ave_list[i] in the next loop is this
            // trial's mean.
            gazeX_ave_list.Add(((float)gazeX_ave_flo / objectGazeX_list[i].Count) * 1.0f);
            gazeY_ave_list.Add(((float)gazeY_ave_flo / objectGazeY_list[i].Count) * 1.0f);

            //値の数だけ繰り返す
            for (int n = 0; n < objectGazeX_list[i].Count; n++)
            {
                gazeX_pow_flo += Mathf.Pow(objectGazeX_list[i][n] - gazeX_ave_list[i], 2);//平均から引いた値の二乗を足していく
                gazeY_pow_flo += Mathf.Pow(objectGazeY_list[i][n] - gazeY_ave_list[i], 2);//平均から引いた値の二乗を足していく

                // This sums the cross-products of the deviations, which becomes the covariance
                // once divided by n.
                r_cAns_flo += (objectGazeX_list[i][n] - gazeX_ave_list[i])*(objectGazeY_list[i][n] - gazeY_ave_list[i]) * 1.0f;
            }

            //計算上分母が0になった場合の処理
            if (gazeX_pow_flo != 0.0f && gazeY_pow_flo != 0.0f)
            {
                // This is the population standard deviation, dividing by n rather than n-1.
                // Example: gaze points (0,0), (1,2), (2,4) give means 1 and 2, squared sums 2 and
                // 8, and a cross sum of 4.
                gazeX_sqrt_list.Add(Mathf.Sqrt((1.0f / objectGazeX_list[i].Count) * gazeX_pow_flo));
                gazeY_sqrt_list.Add(Mathf.Sqrt((1.0f / objectGazeY_list[i].Count) * gazeY_pow_flo));

                // Covariance for the example is 4/3. An empty trial also takes the else branch
                // below, because both squared sums stay 0.
                r_cAns_list.Add((1.0f / objectGazeX_list[i].Count) * r_cAns_flo);
            }
            else
            {
                // A gaze that holds one x or one y stores 1/(1*1), so that trial logs a linearity
                // of 1. Both axes varying with a zero cross-product sum give 0.
                gazeX_sqrt_list.Add(1);
                gazeY_sqrt_list.Add(1);

                r_cAns_list.Add(1 * 1 * 1.0f);
            }
        }

        //試験回数分の値を割って算出した直線性をデバッグする
        for (int i = 0; i < objectGazeX_list.Count; i++)
        {
            // This gives r = covariance / (sdX * sdY), which lies between -1 and 1. The example
            // gives (4/3) / (sqrt(2/3) * sqrt(8/3)) = 1.
            r_cAns_list[i] = (r_cAns_list[i] / (gazeX_sqrt_list[i] * gazeY_sqrt_list[i])) * 1.0f;
            Debug.Log("Linearity : " + r_cAns_list[i]);
        }      

        yield return null;
    }
    
    /// <summary>
    /// 正確性を計算する
    /// 視線の位置と対象物の位置の差を取り計算後で最大値を算出するように掛けて全体の値を割る
    /// </summary>
    private IEnumerator CalcAccuracy()
    {       
        List<float> accuracyAns_list = new List<float>();
        List<float> distanceAns_list = new List<float>();
        List<float> maxDistance_list = new List<float>();
        
        //試験の数だけ繰り返す
        for (int i = 0; i < objectPosX_list.Count; i++)
        {
            // Both totals restart for each trial.
            float distance_flo = 0;
            float distanceAns_flo = 0;

            //対象物の数だけ繰り返す
            for (int n = 0; n < objectPosX_list[i].Count; n++)
            {
                //視線の位置と対象物の位置の差を求める
                distance_flo 
                    = Mathf.Sqrt(Mathf.Pow(objectGazeX_list[i][n] - objectPosX_list[i][n], 2) 
                    + Mathf.Pow(objectGazeY_list[i][n] - objectPosY_list[i][n], 2));

                //値がマイナスの場合に処理
                if (distance_flo <= 0)
                {
                    distance_flo = 0;
                }
                distanceAns_flo += distance_flo;//対象物ごとの距離の総和
            }

            // This is the summed distance over every sample in the trial.
            distanceAns_list.Add(distanceAns_flo);
            // The per-sample ceiling MaxDistanceFollowing_flo is set in
            // GazeFollowingObjectCreate.Start as half the target's width times the parent's x
            // scale. The trial's ceiling is that value times the sample count.
            maxDistance_list.Add(objectPosX_list[i].Count * StaticVariableField_For_GazeTest.MaxDistanceFollowing_flo);//最大値

            Debug.Log("Distance : " + distanceAns_list[i]);
            Debug.Log("maxDistance : " + maxDistance_list[i]);
            Debug.Log("maxDistance_flo : " + StaticVariableField_For_GazeTest.MaxDistanceFollowing_flo);
        }

        //試験の数だけ繰り返し、精度を求める
        for (int i = 0; i < objectGazeX_list.Count; i++)
        {
            // Accuracy is 1 minus the share of the ceiling used. Example: 4 samples with a ceiling
            // of 50 give a maximum of 200, so a summed distance of 50 gives 0.75. An average
            // distance above the ceiling gives a negative value.
            accuracyAns_list.Add((1 - (distanceAns_list[i] / maxDistance_list[i])));
            Debug.Log("Accuracy : " + accuracyAns_list[i]);
        }

        yield return null;
    }
}
