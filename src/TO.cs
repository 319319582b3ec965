/*
 * Turns the element into a dwell key for と. Pointer time fills the slider, and reaching one second
 * plays a sound, appends と to Manager.Input_list, sets Manager.Input_Words and, under
 * Manager.Vibe, writes "9" to SerialManager. Delay then stops counting for one second before
 * re-arming, so continued hovering types roughly every two seconds. Leaving the key cancels the
 * pause and, for a visit that typed, stores in Manager.Out_Time how long the pointer lingered
 * after that input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


using UnityEngine.SceneManagement;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

using UnityEngine.EventSystems;

public class TO : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{
    bool on_point_enter;
    float time;

    public Slider slider;

    public AudioClip Select_Se;
    float out_time;
    bool time_count;
    bool inputed_word;
    bool Delay_flag;

    // Start is called before the first frame update
    void Start()
    {
        on_point_enter = false;
        time = 0;
        inputed_word = false;
        time_count = false;
        out_time = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // This is assigned before time grows, so the slider lags by a frame.
        slider.value = time;
        if(Delay_flag==false){
            if(on_point_enter == true){
                time += Time.deltaTime;
            }
            else if(on_point_enter == false){
                time = 0;
            }

            if(time>=1){//カーソルが一定時間乗ったら入力
                GetComponent<AudioSource>().PlayOneShot(Select_Se);
                Manager.Input_list.Add("と");
                if(Manager.Vibe){
                    SerialManager.Write("9");
                }
                Delay_flag = true;
                StartCoroutine("Delay");
                Manager.Input_Words = true;
                inputed_word = true;
                time_count = true;
            }
        }
        // This accumulates from the visit's first input through any repeats; for example, input at
        // 1 s and exit at 1.4 s logs about 0.4.
        if(time_count){
            out_time += Time.deltaTime;
        }
    }


    public void OnPointerEnter(PointerEventData eventData){//カーソルが上に乗った
         on_point_enter = true;
    }
    
    public void OnPointerExit(PointerEventData eventData){//カーソルが離れた
         on_point_enter = false;
         StopCoroutine("Delay");
         Delay_flag = false;
         time_count = false;
         if(inputed_word){
             Manager.Out_Time.Add(out_time);
             out_time = 0;
             inputed_word = false;
         }
    }

    private IEnumerator Delay(){
        time = 0;
        on_point_enter = false;
        yield return new WaitForSeconds(1);//入力後少し時間を開けてから再び入力を受け付ける
        Delay_flag = false;
        on_point_enter = true;
    }
}
