/*
 * Draws a bar chart of how many scores fall on each whole number from 40 to 100. CreateGraph
 * truncates the score strings to integers and counts each of the 61 values. It keeps the five
 * largest counts to choose bar tints, picks a y-axis range from the highest count, and writes 11
 * axis labels. It then instantiates one bar per score, left to right under the parent.
 * GetRankingData calls CreateGraph from its Start, after Awake here has built the lists, colours
 * and starting position. Scores outside 40–100 are counted nowhere.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 棒グラフを作成するスクリプト
/// </summary>
public class CreateScoreGraph : MonoBehaviour
{    
    [SerializeField] private GameObject parent_scoreBarImageObject;//棒グラフの親オブジェクト
    
    [SerializeField] private GameObject scoreBarImageObject;//棒グラフ各棒のオブジェクト

    [SerializeField] private TextMeshProUGUI numOfPeopleText;//縦軸のゲーム数を表示するためのテキスト

    /// <summary>
    /// This is the score of the leftmost bar; MINVALUE through MAXVALUE gives 61 bars.
    /// </summary>
    const int MINVALUE = 40;//40点の場合のエリア番号
    
    const int MAXVALUE = 100;//100点の場合のエリア番号

    /// <summary>
    /// Besides being the smallest axis top, VALUE_1 is the divisor that gives 10 label steps.
    /// </summary>
    const int VALUE_1 = 10;//最大値10のための値

    const int VALUE_2 = 20;//最大値20のための値

    const int VALUE_3 = 30;//最大値30のための値

    const int VALUE_4 = 50;//最大値50のための値

    const int VALUE_5 = 100;//最大値100のための値

    const int VALUE_6 = 200;//最大値200のための値

    /// <summary>
    /// A bar whose count equals the axis top always gets y scale 45. For example, 20 people on a
    /// 20-top axis gives 20 * 4.5 / 2.
    /// </summary>
    const float ONE_SCALE = 4.5f;//棒のYスケールの大きさ 1つで4.5の値

    private List<int> distributionList;//点数ごとの人数が入るリスト

    /// <summary>
    /// These are the five largest per-score counts in descending order; equal counts can fill
    /// several slots.
    /// </summary>
    private int[] orderDistribution;//データの大きい順番に格納

    /// <summary>
    /// orderColor[j] is the tint for bars whose count equals orderDistribution[j]. Awake fills it
    /// by rank, and the loop in CreateGraph may lighten a slot.
    /// </summary>
    Color[] orderColor;//大きな値の数を順番に色に格納
        
    /// <summary>
    /// The five colours run from pure red to pale pink.
    /// </summary>
    private Color FIRST_COLOR = new Color(1.0f, 0, 0);//1番多い生成数の色

    private Color SECOND_COLOR = new Color(1.0f, .2f, .2f);//2番目に多い生成数の色

    private Color THIRD_COLOR = new Color(1.0f, .4f, .4f);//3番目に多い生成数の色

    private Color FOURTH_COLOR = new Color(1.0f, .6f, .6f);//4番目に多い生成数の色

    private Color FIFTH_COLOR = new Color(1.0f, .8f, .8f);//5番目に多い生成数の色

    private int maxDistribution;//最大値を入れるための変数

    private float createYPos;//棒グラフのY位置

    private float createXPos;//棒グラフのX位置

    private float scaleRatio;//棒グラフの大きさ比

    private void Awake()
    {
        distributionList = new List<int>();
        orderDistribution = new int[5];
        orderColor = new Color[] { FIRST_COLOR, SECOND_COLOR, THIRD_COLOR, FOURTH_COLOR, FIFTH_COLOR };
        createXPos = -445f;//最初の生成位置はX = -445 Y = -225.2 
        createYPos = -225.2f;
        // The ratio stays 1 when the highest count is 10 or less, and also when it is above 200,
        // because no branch below matches then.
        scaleRatio = 1f;//スケールは1
    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    /// <summary>
    /// 受け取ったデータを使って棒グラフを作る
    /// </summary>
    /// <param name="playerScoreList"></param>
    public void CreateGraph(List<string> playerScoreList)
    {
        List<int> playerScore_list = new List<int>();
        for (int i = 0; i < playerScoreList.Count; i++)
        {
            // The file holds invariant-culture numbers; float.Parse throws on text it cannot read.
            // The cast truncates, so "87.9" counts as 87.
            playerScore_list.Add((int)float.Parse(playerScoreList[i], CultureInfo.InvariantCulture));
        }

        //40から100までの点数ごとの人数を確認し、一番大きな値を調べる
        for (int i = MINVALUE; i <= MAXVALUE; i++)
        {
            // This matches the truncated integer exactly, so each score counts in at most one of
            // the 61 slots.
            int ans = playerScore_list.Where(x => x == i).Count();
            distributionList.Add(ans);

            //値が大きいものを格納していく
            if (orderDistribution[0] < ans)
            {
                orderDistribution[4] = orderDistribution[3];
                orderDistribution[3] = orderDistribution[2];
                orderDistribution[2] = orderDistribution[1];
                orderDistribution[1] = orderDistribution[0];
                orderDistribution[0] = ans;
            }
            else if (orderDistribution[1] < ans)
            {
                orderDistribution[4] = orderDistribution[3];
                orderDistribution[3] = orderDistribution[2];
                orderDistribution[2] = orderDistribution[1];
                orderDistribution[1] = ans;
            }
            else if (orderDistribution[2] < ans)
            {
                orderDistribution[4] = orderDistribution[3];
                orderDistribution[3] = orderDistribution[2];
                orderDistribution[2] = ans;
            }
            else if (orderDistribution[3] < ans)
            {
                orderDistribution[4] = orderDistribution[3];
                orderDistribution[3] = ans;
            }
            else if (orderDistribution[4] < ans)
            {
                orderDistribution[4] = ans;
            }
        }
        
        // Each slot's shade depends on its own count, and it can only be lighter than its rank
        // colour. Counts [6,4,4,1,0] give FIRST, SECOND, THIRD and FIFTH, while slot 4 keeps FIFTH
        // from Awake because a count of 0 matches no case.
        for (int i = 0; i < orderDistribution.Length; i++)
        {
            switch (i)
            {
                case 0:

                    // Counts of 5 or more keep FIRST. The switch below then overrides counts from
                    // 1 to 4 with the matching lighter shade.
                    if (orderDistribution[i] >= 5)
                    {
                        orderColor[i] = FIRST_COLOR;
                    }

                    switch (orderDistribution[i])
                    {
                        case 4:
                            orderColor[i] = SECOND_COLOR;
                            break;

                        case 3:
                            orderColor[i] = THIRD_COLOR;
                            break;

                        case 2:
                            orderColor[i] = FOURTH_COLOR;
                            break;

                        case 1:
                            orderColor[i] = FIFTH_COLOR;
                            break;
                    }

                    break;

                case 1:

                    // Slot 1 can be at most SECOND, which it gets for 4 or more; smaller counts
                    // are lightened below.
                    if (orderDistribution[i] >= 4)
                    {
                        orderColor[i] = SECOND_COLOR;
                    }

                    switch (orderDistribution[i])
                    {
                        case 3:
                            orderColor[i] = THIRD_COLOR;
                            break;

                        case 2:
                            orderColor[i] = FOURTH_COLOR;
                            break;

                        case 1:
                            orderColor[i] = FIFTH_COLOR;
                            break;
                    }
                    break;

                case 2:
                    // Slot 2 gets THIRD for 3 or more. The switch handles 2 and 1 explicitly.
                    if (orderDistribution[i] >= 3)
                    {
                        orderColor[i] = THIRD_COLOR;
                    }

                    switch (orderDistribution[i])
                    {
                        case 1:
                            orderColor[i] = FIFTH_COLOR;
                            break;

                        case 2:
                            orderColor[i] = FOURTH_COLOR;
                            break;
                    }
                    break;

                case 3:
                    if (orderDistribution[i] >= 2)
                    {
                        orderColor[i] = FOURTH_COLOR;
                    }

                    else if (orderDistribution[i] == 1)
                    {
                        orderColor[i] = FIFTH_COLOR;
                    }

                    break;

                case 4:
                    if (orderDistribution[i] >= 1)
                    {
                        orderColor[i] = FIFTH_COLOR;
                    }
                    break;
            }     
            
        }

        // distributionList always has 61 entries, so Max has values to read. If no score is in
        // range, the result is 0 and the 10-top axis is used.
        maxDistribution = distributionList.Max();

        //最大値を参考に縦の数値を決める
        if (maxDistribution <= VALUE_1)
        {
            // The axis top is the first of 10, 20, 30, 50, 100 or 200 that is not below the
            // highest count, and scaleRatio is that top divided by 10. For example, a highest
            // count of 17 gives labels 20, 18, …, 0 and a ratio of 2.
            for (int i = 0; i <= VALUE_1; i++)
            {
                // Because i * 10 / 10 is i, this writes 10 down to 0, one label per line from the
                // top.
                numOfPeopleText.text += (VALUE_1 - i * VALUE_1 / VALUE_1).ToString() + "\n";
            }
        }
        else if (maxDistribution <= VALUE_2)
        {
            for (int i = 0; i <= VALUE_1; i++)
            {
                // Integer arithmetic gives i * 20 / 10 = 2i, so every label is a whole number.
                numOfPeopleText.text += (VALUE_2 - i * VALUE_2 / VALUE_1).ToString() + "\n";
            }

            scaleRatio = 2f;
        }
        else if (maxDistribution <= VALUE_3)
        {
            for (int i = 0; i <= VALUE_1; i++)
            {
                numOfPeopleText.text += (VALUE_3 - i * VALUE_3 / VALUE_1).ToString() + "\n";
            }
            scaleRatio = 3f;
        }
        else if (maxDistribution <= VALUE_4)
        {
            for (int i = 0; i <= VALUE_1; i++)
            {
                numOfPeopleText.text += (VALUE_4 - i * VALUE_4 / VALUE_1).ToString() + "\n";
            }
            scaleRatio = 5f;
        }
        else if (maxDistribution <= MAXVALUE)
        {
            for (int i = 0; i <= VALUE_1; i++)
            {
                // MAXVALUE is 100 here, the same as VALUE_5, so this axis reads 100 down to 0 in
                // steps of 10.
                numOfPeopleText.text += (MAXVALUE - i * MAXVALUE / VALUE_1).ToString() + "\n";
            }
            scaleRatio = 10f;
        }
        else if (maxDistribution <= VALUE_6)
        {
            for (int i = 0; i <= VALUE_1; i++)
            {
                numOfPeopleText.text += (VALUE_6 - i * VALUE_6 / VALUE_1).ToString() + "\n";
            }
            scaleRatio = 20f;
        }

        //棒の生成
        for (int i = 0; i < distributionList.Count; i++)
        {
            GameObject createObj = Instantiate(scoreBarImageObject, Vector3.zero, Quaternion.identity);
            // The parent is set before localScale and localPosition, so both are relative to the
            // graph parent.
            createObj.transform.parent = parent_scoreBarImageObject.transform;
            // Bar height is count * 4.5 / scaleRatio. For example, 7 people on a 10-top axis gives
            // a y scale of 31.5.
            createObj.transform.localScale = new Vector3(1, distributionList[i] * ONE_SCALE / scaleRatio, 1);
            createObj.transform.localPosition = new Vector3(createXPos, createYPos, 0);//棒を生成
            // The 61 bars start at x = -445 and step 14.83, so the last one sits at 444.8.
            createXPos += 14.83f;//生成位置ずらしていく

            //一番多い値に一番濃い赤色に指定して対応する
            for (int j = 0; j < orderDistribution.Length; j++)
            {
                // When a count matches several slots, the last matching slot's tint wins. Bars
                // whose count matches no slot keep the prefab's colour.
                if (orderDistribution[j] == distributionList[i])
                {
                    createObj.GetComponent<Image>().color = orderColor[j];
                }
            }
        }
    }
}
