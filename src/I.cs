/*
 * Lets the pointer pick the letter "い" by hovering over it for one second, showing the hover time
 * on a slider. Update adds up hover time while the pointer is over the element. When that time
 * reaches one second, Update plays a sound and adds the letter to Manager.Input_list. It may also
 * send "9" over the serial link, then starts Delay, which pauses the timer for one second.
 * OnPointerExit stops Delay, clears the flags and saves the time since the first pick to
 * Manager.Out_Time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 文字選択時の挙動を制御するクラス
/// </summary>
public class I : MonoBehaviour ,IPointerEnterHandler, IPointerExitHandler
{
    // フラグ
    // カーソルが乗っているかどうか
    bool on_point_enter;
    private float time;//カーソルが乗っている時間
    public Slider slider;
    //サウンド
    public AudioClip Select_Se;

    private float out_time;
    private bool time_count;
    private bool inputed_word;
    bool Delay_flag;


    void Start()
    {
        on_point_enter = false;
        time = 0;

        inputed_word = false;
        time_count = false;
        out_time = 0;
    }

    void Update()
    {
        // The slider is set before this frame's increment, so it lags the timer by one frame.
        slider.value = time;

        //スライダー判定用のフラグがfalseなら
        if (Delay_flag == false)
        {
            //マウスカーソルが乗っていたら
            if (on_point_enter == true)
            {
                time += Time.deltaTime;
            }
            //マウスカーソルが乗っていなかったら
            else if (on_point_enter == false)
            {
                time = 0;

            }

            //時間が1秒以上になったら
            if (time >= 1)
            {
                // This runs once per dwell, because Delay sets time back to zero.
                GetComponent<AudioSource>().PlayOneShot(Select_Se);
                //文字をリストに追加
                Manager.Input_list.Add("い");
                if(Manager.Vibe == true){
                    SerialManager.Write("9");
                }
                //スライダー判定を有効化
                Delay_flag = true;
                StartCoroutine("Delay");
                Manager.Input_Words = true;
                inputed_word = true;
                time_count = true;
            }
        }

        // out_time is not reset by later picks, so it counts from the first pick until the pointer
        // leaves.
        if(time_count == true)
        {
            out_time += Time.deltaTime;
        }
    }
    //カーソルが乗っていたら
    public void OnPointerEnter(PointerEventData eventData)
    {
        on_point_enter = true;
    }
    //カーソルが外れていたら
    public void OnPointerExit(PointerEventData eventData)
    {
        on_point_enter = false;

        // Stopping Delay here keeps it from setting on_point_enter back to true after the pointer
        // has left.
        StopCoroutine("Delay");
        Delay_flag = false;
        time_count = false;

        if (inputed_word == true)
        {
            // Logs once per selection the seconds the pointer stayed after the letter was taken.
            Manager.Out_Time.Add(out_time);
            out_time = 0;
            inputed_word = false;
        }
    }

    IEnumerator Delay()
    {
        time = 0;
        on_point_enter = false;
        yield return new WaitForSeconds(1.0f);
        Delay_flag = false;
        on_point_enter = true;
    }
}
