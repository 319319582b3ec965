using System.Collections.Generic;
using UnityEngine;

public class DontDestroy_object : MonoBehaviour
{
    //被験者番号
    public static string Name;

    //メイン以外でも使うための変数とその値のロード
    public static bool Load_Name;

    //バイブメンのリセットの必要不可欠フラグ
    public static bool Reset_Use_VIbeMan;

    //ゲーム毎に使うバイブメンを保存
    public static List<int> Use_VibeMan;

    //ゲームの回数を数えるためのカウンター
    public static int Game_Counter;

    // Start is called before the first frame update
    void Start()
    {
        //名前のリセット
        Name = "not";

        //消されることがないように
        DontDestroyOnLoad(gameObject);

        //falseにして
        Load_Name = false;

        //6種類のバイブメンを指定
        Use_VibeMan = new List<int>();
        // Six entries, 0 to 5, and Game_Counter starts at the same count of 6.
        for (int i = 0; i < 6; i++)
        {
            Use_VibeMan.Add(i);
        }
        Reset_Use_VIbeMan = false;
        Game_Counter = 6;
    }

    // Update is called once per frame
    void Update()
    {
        // Another script sets this flag. The refill appends 0 to 5 to whatever the list already
        // holds, then clears the flag so it runs only once.
        if (Reset_Use_VIbeMan)
        {
            for (int i = 0; i < 6; i++)
            {
                Use_VibeMan.Add(i);
            }
            Game_Counter = 6;
            Reset_Use_VIbeMan = false;
        }
    }

    public void Reset()
    {

    }
}
