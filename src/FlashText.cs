/*
 * Fades the red text in and out by driving its alpha with a sine of elapsed time. Start destroys
 * the object when the agreement flag in StaticVariableField_For_GazeTest is already true.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// 「同意」というTextを明滅させるスクリプト
/// </summary>
public class FlashText : MonoBehaviour
{
    [SerializeField] private TMP_Text thisText;//テキストコンポーネント

    //変化に使うための変数
    private float time;//時間をはかるため
    private float alfa = 1f;//アルファ値
    private const float RAD = 3.14f;//pi

    void Start()
    {
        time = 0;//0秒から始める
        alfa = 1;//アルファを１から

        //ボタン使用に同意しているなら削除
        if (StaticVariableField_For_GazeTest.Agree_bool == true)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        time += Time.deltaTime;
        alfa = Mathf.Sin(time);//-1~1を出力
        // Wrapping time at 3.14 keeps the sine between about 0 and 1. The text therefore goes from
        // clear to opaque and back roughly every 3.14 seconds, instead of the -1 to 1 range noted
        // above.
        if (time >= RAD)
        {
            time = 0;
        }
        //赤色でアルファを徐々に濃く、薄くする
        thisText.color = new Color(1f, 0f, 0f, alfa);
    }
}
