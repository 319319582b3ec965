/*
 * Reads RankingData.inf from a YOUR_RECORD folder relative to the working directory as UTF-8. It
 * skips the first two-column line as a header and keeps the name and score columns of every later
 * line. It then passes both lists to LoadRanking and CreateScoreGraph on the same GameObject. If
 * the file is missing, the empty lists are still passed.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// ランキングが記録されたファイルを持ってくるスクリプト
/// </summary>
public class GetRankingData : MonoBehaviour
{    
    private List<string> playerNameList;//プレイヤー名が入っているリスト

    private List<string> playerScoreList;//点数が入っているリスト
        
    private const int MAX = 5;//最大値
        
    private int loadCount;//ロードした個数

    //ファイルパス
    private string filePath = @".\YOUR_RECORD\";

    private bool onceRead;//一度満たした場合に入らないようにするための変数

    //他のスクリプト
    private LoadRanking loadRanking;
    private CreateScoreGraph createScoreGraph;
        
        
    private Encoding utf8Enc;//utf8の文字コードを扱うための変数

    void Start()
    {
        playerNameList = new List<string>();
        playerScoreList = new List<string>();

        loadCount = 0;

        //ファイル読み込み
        onceRead = false;
        // Both components must be on this GameObject, because Start calls them without null
        // checks.
        loadRanking = GetComponent<LoadRanking>();
        createScoreGraph = GetComponent<CreateScoreGraph>();
        utf8Enc = Encoding.GetEncoding("UTF-8");
        if (File.Exists(filePath + "RankingData.inf"))
        {
            // The using block closes the reader even if a read fails.
            using (StreamReader sr = new StreamReader(filePath + "RankingData.inf", utf8Enc))
            {
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    // Columns are name, then score. A line without a comma holds no record.
                    string[] values = line.Split(',');
                    if (values.Length < 2)
                    {
                        continue;
                    }

                    //CSVファイルだから1行目は除く
                    if (onceRead != true)
                    {
                        // The header is the first line with two or more columns; lines without a
                        // comma before it do not count as the header.
                        onceRead = true;
                    }
                    else
                    {
                        // Names and scores are added together, so the same index refers to the
                        // same record in both lists.
                        playerNameList.Add(values[0]);
                        playerScoreList.Add(values[1]);

                        loadCount++;
                    }

                    // The header line is logged too, because this runs for both branches.
                    Debug.Log("reader::" + values[0] + "," + values[1]);
                }
            }
        }
        else
        {
            //ファイルが見つからなかった場合
            Debug.Log("RankingData.inf None");
        }

        // loadCount equals the number of records added, that is, the lines after the header.
        loadRanking.Load(loadCount, playerNameList, playerScoreList);//ロード命令を送る
        createScoreGraph.CreateGraph(playerScoreList);//棒グラフを作る命令を送る
    }

    void Update()
    {

    }
}
