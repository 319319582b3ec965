/*
 * Turns a pointer resting over this UI element into a timed selection: Update accumulates dwell
 * time while the pointer is over it and mirrors it on the slider. After one second it plays a
 * sound, appends its character to Manager.Input_list, optionally writes "9" through SerialManager,
 * and starts the Delay lockout. Leaving the element cancels the lockout and records, in
 * Manager.Out_Time, how long the pointer stayed after selecting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MO : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private bool on_point_enter;

    private float time;

    public Slider slider;

    public AudioClip Select_Se;

    float out_time;

    bool time_count;

    bool inputed_word;

    bool Delay_flag;

    void Start()
    {
        on_point_enter = false;
        time = 0.0f;
        inputed_word = false;
        time_count = false;
        out_time = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Assigned before time is advanced, so the slider shows the previous frame's value.
        slider.value = time;

        // While the lockout runs, time neither grows nor resets, so only one selection fires per
        // lockout.
        if (Delay_flag == false)
        {
            if (on_point_enter == true)
            {
                time += Time.deltaTime;
            }
            else if (on_point_enter == false)
            {
                time = 0.0f;
            }

            // At 60 frames per second time gains about 0.0167 per frame, so it reaches 1.0 after
            // roughly 60 frames.
            if (time >= 1.0f)
            {
                GetComponent<AudioSource>().PlayOneShot(Select_Se);
                Manager.Input_list.Add("も");

                if (Manager.Vibe == true)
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


        if (time_count == true)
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

        // Stopping Delay keeps it from setting on_point_enter back to true after the pointer has
        // left.
        StopCoroutine("Delay");

        Delay_flag = false;

        time_count = false;

        // Adds one entry per exit, and only if a selection happened during this stay.
        if (inputed_word == true)
        {
            Manager.Out_Time.Add(out_time);
            out_time = 0;
            inputed_word = false;
        }
    }

    private IEnumerator Delay()
    {
        time = 0.0f;

        on_point_enter = false;

        yield return new WaitForSeconds(1.0f);

        Delay_flag = false;

        // A pointer that stays restarts the dwell, so holding still selects again about every two
        // seconds: one second of lockout plus one second of dwell.
        on_point_enter = true;
    }

}
