/*
 * Fills a dropdown with a Random entry followed by each .txt file found under the resource folder,
 * and keeps the chosen entry in static fields and in saved game data. Choosing a file reads it and
 * splits it into one entry per line. Each entry has spaces, full-width spaces and commas removed
 * and is cut to ten characters. The entry count then goes to the slider manager as its maximum.
 * Choosing Random sets that maximum to ten instead.
 */
using System.Collections.Generic;
using System.IO;
using BayatGames.SaveGameFree;
using TMPro;
using UnityEngine;
/// <summary>
/// 文字入力データを管理するクラス
/// </summary>
public class TextInputDataManager : MonoBehaviour
{
    /// <summary> 現在の入力データを保持する文字列 </summary>
    public static string TextInputDataStr;
    /// <summary> 現在の入力データを保持する文字列配列 </summary>
    public static string[] TextInputDataArray;
    /// <summary> ランダム日本語文字列 </summary>
    public const string RandomDataStr = "Random";
    /// <summary> 取得するフォルダのパス </summary>
    private const string DirectoryPath = @".\YOUR_RESOURCES\文字入力\";
    /// <summary> データを保持するキー </summary>
    private const string DataSetKey = "TextInputDataSet";
    /// <summary> スライダーの最大値のデフォルト値 </summary>
    private const int SetSliderMaxValue = 10;
    // 単語リストの文字配列
    private static List<string> TextInputData_List;
    [SerializeField]
    private TMP_Dropdown TextInputData_Dropdown;
    [SerializeField]
    private SetSliderManager ssm;

    private void Start()
    {
        TextInputData_Dropdown.ClearOptions();
        // The list is static, so it is built only on the first Start and is reused afterwards,
        // even if the folder's files change.
        if (TextInputData_List == null)
        {
            //単語リストのファイルを取得して配列に格納
            TextInputData_List = new List<string>();
            TextInputData_List.Add(RandomDataStr);
            if (Directory.Exists(DirectoryPath))
                foreach (var file in new DirectoryInfo(DirectoryPath).EnumerateFiles("*", SearchOption.AllDirectories))
                    if (file.Extension == ".txt")
                        // The path below the folder, so that a list in a subfolder opens from there.
                        TextInputData_List.Add(file.FullName.Substring(new DirectoryInfo(DirectoryPath).FullName.Length));
        }

        //ドロップダウンに値を格納
        TextInputData_Dropdown.AddOptions(TextInputData_List);
        //ドロップダウンに値を変更した時の処理
        TextInputData_Dropdown.onValueChanged.AddListener((a) =>
        {
            // The caption holds the selected entry, which for a file is its path below the folder
            // that LoadTextData appends to DirectoryPath.
            TextInputDataStr = TextInputData_Dropdown.captionText.text;

            // Saved so that the next Start can select the same entry again.
            SaveGame.Save(DataSetKey, TextInputData_Dropdown.captionText.text);
            if (TextInputData_Dropdown.captionText.text != RandomDataStr)
                LoadTextData();
            else
                ssm.ChangeSliderMaxValue(SetSliderMaxValue);

            Debug.Log("TextInputDataStr::" + TextInputDataStr);
        });
        // Falls back to Random when nothing was saved.
        var setStr = SaveGame.Load(DataSetKey, RandomDataStr);
        TextInputDataStr = setStr;
        // A saved entry that is not in the list selects index 0, which is Random.
        if (TextInputData_List.Contains(setStr))
            TextInputData_Dropdown.value = TextInputData_List.IndexOf(setStr);
        else
            TextInputData_Dropdown.value = 0;
        // Index 0 is the value the dropdown already has, which raises no event: Random is applied here.
        if (TextInputData_Dropdown.value == 0)
            TextInputData_Dropdown.onValueChanged.Invoke(0);
    }

    /// <summary>
    /// ファイルの文章を取得して配列にするメソッド
    /// </summary>
    private void LoadTextData()
    {
        //取得
        var all = "";
        //テキストファイルを読み込み
        using (var str = new StreamReader(DirectoryPath + TextInputData_Dropdown.captionText.text))
        {
            while (!str.EndOfStream)
            {
                // Every line gets a trailing "|", so "ab" and "cd" become "ab|cd|" and split into
                // three entries, the last one empty.
                all += str.ReadLine() + "|";
            }
        }

        //スペースとカンマを取る
        var removal = new string[] { " ", "　", "," };
        foreach (var sp in removal)
        {
            // Removal also applies inside words, so "a b" becomes "ab".
            all = all.Replace(sp, "");
        }

        //改行で区切って配列にする
        var split = all.Split('|');
        //最大値以上文字があったらカット
        for (var i = 0; i < split.Length; i++)
            if (split[i].Length > SetSliderMaxValue)
                split[i] = split[i].Substring(0, SetSliderMaxValue);

        //配列にする
        TextInputDataArray = split;
        // The count includes the trailing empty entry, so a two-line file gives a maximum of 3.
        ssm.ChangeSliderMaxValue(TextInputDataArray.Length);
    }
}
