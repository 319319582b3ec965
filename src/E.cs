/*
 * Dwell key that enters "え". Hovering grows time by the frame time, and slider mirrors it.
 * Reaching one second plays Select_Se, adds "え" to Manager.Input_list, sends "9" through
 * SerialManager when Manager.Vibe is on, and sets Manager.Input_Words. Selection starts Delay,
 * which zeroes time and pauses counting for a second, then marks the pointer as still inside so
 * dwelling continues. Leaving cancels Delay and, if a character was entered during this hover,
 * appends the accumulated out_time to Manager.Out_Time once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

 
public class E : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    #region 変数
    public Slider slider;
    private bool on_point_enter = false;
    private float time = 0f;

    public AudioClip Select_Se;

    private float out_time = 0f;
    private bool time_count = false;
    private bool inputed_word = false;


    private bool Delay_flag = false;
    #endregion

    // Use this for initialization
    void Start ()
    {
        on_point_enter = false;

        time = 0f;

        inputed_word = false;
        time_count = false;
        out_time = 0f;
    }
    
    // Update is called once per frame
    void Update ()
    {
        slider.value = time;
        


        if(Delay_flag == false)
        {
            if(on_point_enter == true)
            {
                time += Time.deltaTime;

            }
            else if(on_point_enter == false)
            {
                time = 0;   
            }       

            if(time >= 1)
            {
                GetComponent<AudioSource>().PlayOneShot(Select_Se);


                Manager.Input_list.Add("え");

                //振動
                if(Manager.Vibe == true)
                {
                    SerialManager.Write("9");

                }
                

                Delay_flag = true;
                StartCoroutine("Delay"); 
                
                Manager.Input_Words = true;
                inputed_word = true;

                time_count = true;
                
            }
        }

        if(time_count == true)
        {            
            out_time += Time.deltaTime;
        }       
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        on_point_enter = true;        
    }    
    public void OnPointerExit(PointerEventData eventData)
    {
        on_point_enter = false;
        // Stopping Delay here keeps it from setting on_point_enter back to true after the pointer
        // has gone, which would restart counting with nothing hovering.
        StopCoroutine("Delay"); 
        Delay_flag = false;

        time_count = false;
        if(inputed_word == true)
        {
            Manager.Out_Time.Add(out_time);
            out_time = 0;
            inputed_word = false;
        }
    }


    

    private System.Collections.IEnumerator Delay()
    {
         time = 0f;
        on_point_enter = false; 
              
        yield return new WaitForSeconds(1);       
        Delay_flag = false;
        on_point_enter = true;
    }
}
