/*
 * Makes this UI element a dwell key for "ほ". One second of pointer hover appends it to
 * Manager.Input_list, plays Select_Se, sends "9" through SerialManager on every selection whatever
 * Manager.Vibe holds, and sets Manager.Input_Words. Update grows time and mirrors it on the
 * slider, and the pointer handlers start and stop the count. The Delay coroutine locks the key for
 * one second afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class HO : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    bool on_point_enter;
    float time;


    [SerializeField] public Slider slider;
    public AudioClip Select_Se;

    float out_time;
    bool time_count;
    bool inputed_word;

    /// <summary>
    /// Starts false by default; while it is true, Update skips both the dwell count and the
    /// selection check.
    /// </summary>
    bool Delay_flag;
    // Start is called before the first frame update
    void Start()
    {
        on_point_enter = false; //初期化
        time = 0; //初期化
        inputed_word = false;
        time_count = false;
        out_time = 0;
    }

    void Update()
    {
        slider.value = time;//時間をスライダーに表示

        //もし遅延が行われてない時なら
        if (!Delay_flag)
        {
            //もしポインタが上に入っていたら
            if (on_point_enter)
            {
                //時間を測る
                time += Time.deltaTime;
            }
            //もしポインタが上に入っていなかったら
            else if (!on_point_enter)
            {
                //時間をリセット
                time = 0;
            }
            //もし時間が一秒以上だったら
            if (time >= 1)
            {
                GetComponent<AudioSource>().PlayOneShot(Select_Se);//SE
                //入力したワードのリストに"ほ"を追加
                Manager.Input_list.Add("ほ");

                //こちらはバイブならせれないので
                SerialManager.Write("9");

                // With the pointer held still, the key selects again every 2 seconds: 1 second of
                // lock, then time climbs from 0 to 1 again.
                Delay_flag = true; //遅延を行ってるフラグをtrue
                StartCoroutine("Delay");//遅延を開始
                Manager.Input_Words = true; //単語が入力されたことを表す
                inputed_word = true; //単語が入力されたかどうか
                time_count = true; //時間を測る
            }

        }

        if (time_count)
        {
            //時間を測る
            out_time += Time.deltaTime;
        }
    }


    //ポインタが上に入ったら
    public void OnPointerEnter(PointerEventData eventData)
    {
        //ポインターが上に入ったかどうか
        on_point_enter = true;
    }

    //ポインタが上から外れたら
    public void OnPointerExit(PointerEventData eventData)
    {
        //ポインターが上に入ってない
        on_point_enter = false;
        //遅延を止める
        StopCoroutine("Delay");
        // Needed because the stopped coroutine never reaches its own reset; without this line the
        // key would stay locked.
        Delay_flag = false; //遅延を行ってるか調べる


        time_count = false; //ワードの中で時間を測りはじめたフラグをfalse

        //もし文字が入力されたなら
        if (inputed_word)
        {
            //ワードごとの時間にリストに追加
            Manager.Out_Time.Add(out_time);
            // out_time runs from the first selection until exit, across repeated selections:
            // select, stay 2.5 seconds, leave, and about 2.5 is added.
            out_time = 0;
            inputed_word = false; //文字が入力されてない
        }

    }


    /// <summary>
    /// 遅延をオンにして、音が連続に鳴らないように
    /// </summary>
    /// <returns></returns>
    private IEnumerator Delay()
    {

        time = 0; //タイム
        on_point_enter = false;//連続で文字が入らないように

        //1秒まつ
        yield return new WaitForSeconds(1.0f);

        //1秒たったら遅延をオフにする
        Delay_flag = false;
        //そして文字の連続入力をなくす
        on_point_enter = true;
        //コルーチンを終わらせる
    }

}
