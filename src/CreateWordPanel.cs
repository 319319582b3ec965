using UnityEngine;
using UnityEngine.UI;


public class CreateWordPanel : MonoBehaviour
{

    /// <summary>
    /// 46 basic kana in syllabary order. The ya and wa rows have only three entries each.
    /// </summary>
    string[] words =
    {
        "あ","い","う","え","お",
        "か","き","く","け","こ",
        "さ","し","す","せ","そ",
        "た","ち","つ","て","と",
        "な","に","ぬ","ね","の",
        "は","ひ","ふ","へ","ほ",
        "ま","み","む","め","も",
        "や","ゆ","よ",
        "ら","り","る","れ","ろ",
        "わ","を","ん",
    };




    void Awake()
    {
    }


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
