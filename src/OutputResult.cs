/*
 * Keeps a ranking of player scores in a comma-separated file under a YOUR_RECORD folder relative
 * to the working directory. Start reads the file's records into three parallel lists in file order
 * and notes the time the scene started. Output inserts a new record into those lists by score and
 * rewrites the whole file, header first. Because the file is rebuilt from the lists, what survives
 * is the records read at Start plus those added by earlier Output calls.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OutputResult : MonoBehaviour
{
    private StreamWriter sw;
    private string path;
    private Encoding utf8Enc;

    /// <summary>
    /// Parallel lists: index i of each holds one record, kept in descending score order by Output.
    /// </summary>
    private List<string> playerName;
    private List<string> playerPlayTime;
    private List<float> playerScore;
    private bool onceRead;
    /// <summary>
    /// Taken once in Start, so every record this component writes carries the scene's start time.
    /// </summary>
    private string playTime;

    // Start is called before the first frame update
    void Start()
    {
        path = ".\\YOUR_RECORD\\";
        playTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm");
        utf8Enc = Encoding.GetEncoding("UTF-8");
        playerName = new List<string>();
        playerPlayTime = new List<string>();
        playerScore = new List<float>();
        onceRead = false;
        if (File.Exists(path + "RankingData.inf"))
        {
            using (StreamReader streamReader = new StreamReader(path + "RankingData.inf", utf8Enc))
            {
                while (streamReader.Peek() >= 0)
                {
                    string[] data = streamReader.ReadLine().Split(',');
                    // The first line read is the header row and is skipped.
                    if (!onceRead)
                    {
                        onceRead = true;
                        continue;
                    }
                    // A blank or short line holds no record.
                    if (data.Length < 3)
                    {
                        continue;
                    }
                    playerName.Add(data[0]);
                    // Scores are written and read with the invariant culture, so a decimal comma
                    // never splits a field.
                    playerScore.Add(float.Parse(data[1], CultureInfo.InvariantCulture));
                    playerPlayTime.Add(data[2]);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// プレイヤーの記録を出力
    /// </summary>
    public void Output(string playername, float playerscore)
    {
        if (playername == "" || playername == null)
        {
            playername = "No Name";
        }
        // A comma would split the name into two fields of the file.
        playername = playername.Replace(",", "");

        // Both branches open a StreamWriter that needs the YOUR_RECORD folder to exist; otherwise
        // the constructor throws DirectoryNotFoundException.
        if (!File.Exists(path + "RankingData.inf"))
        {
            //ファイルがなかったら新規作成
            sw = new StreamWriter(path + "RankingData.inf", false, utf8Enc);
            sw.Write("PlayerName");
            sw.Write(",");
            sw.Write("Score");
            sw.Write(",");
            sw.WriteLine("PlayTime");
            sw.Write(playername);
            sw.Write(",");
            sw.Write(playerscore.ToString(CultureInfo.InvariantCulture));
            sw.Write(",");
            sw.WriteLine(playTime);
            // Kept in the lists too, so that a later output in this scene rewrites this record.
            playerName.Add(playername);
            playerScore.Add(playerscore);
            playerPlayTime.Add(playTime);
        }
        else
        {
            bool iterate = false;
            // Opened with append set to false, so the file is replaced by the header and the rows
            // written below.
            sw = new StreamWriter(path + "RankingData.inf", false, utf8Enc);
            sw.Write("PlayerName");
            sw.Write(",");
            sw.Write("Score");
            sw.Write(",");
            sw.WriteLine("PlayTime");
            for (int i = 0; i < playerScore.Count; i++)
            {
                // Inserts before the first lower score, so the list stays in descending order and
                // a tie goes after the existing equal scores. For example, with scores 90 and 70,
                // a new 80 passes 90 at i=0 and is inserted at i=1, giving 90, 80, 70.
                if (playerScore[i] < playerscore)
                {
                    playerName.Insert(i, playername);
                    playerScore.Insert(i, playerscore);
                    playerPlayTime.Insert(i, playTime);
                    break;
                }
                else if (playerScore[i] >= playerscore)
                {
                    if (i < playerScore.Count - 1)
                    {
                        if (playerScore[i] < playerscore)
                        {
                            playerName.Insert(i, playername);
                            playerScore.Insert(i, playerscore);
                            playerPlayTime.Insert(i, playTime);
                            iterate = true;

                        }
                    }
                    else
                    {
                        // Reached only at the last index when no lower score was found, so the
                        // record is appended at the end; a new 50 after 90 and 70 lands here.
                        playerName.Add(playername);
                        playerScore.Add(playerscore);
                        playerPlayTime.Add(playTime);
                        iterate = true;
                    }
                }
                if (iterate)
                {
                    break;
                }
            }
            // A file with no rows yet gets the score as its first row.
            if (playerScore.Count == 0)
            {
                playerName.Add(playername);
                playerScore.Add(playerscore);
                playerPlayTime.Add(playTime);
            }
            for (int i = 0; i < playerScore.Count; i++)
            {
                sw.Write(playerName[i]);
                sw.Write(",");
                sw.Write(playerScore[i].ToString(CultureInfo.InvariantCulture));
                sw.Write(",");
                sw.WriteLine(playerPlayTime[i]);
            }
        }
        // Closing releases the file, so the next Output can reopen it.
        sw.Flush();
        sw.Close();
    }
}
