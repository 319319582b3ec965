/*
 * Makes one letter panel selectable by click or by hover. Hovering is accepted only while
 * Manager.EndCountDown is set. It runs a timer in FixedUpdate that shows a shrinking circle from
 * 0.2 s and, at 1.2 s, appends thisWord to Manager.Input_list, plays its voice through VoiceSESet
 * and raises Manager.Input_Words. Either path then starts a coroutine that zeroes the timer and
 * holds delayFlag for one second in total, so the panel cannot fire again at once. Leaving the
 * panel restores the circle and clears the timer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.EventSystems;

public class WordPanelController : MonoBehaviour, IPointerEnterHandler,IPointerExitHandler
{
    public string thisWord;

    [SerializeField] Image gazeCircle;

    [SerializeField] TMP_Text thisWordText;

    bool mouseOver, delayFlag;

    float circleScale;

    float time;

    float gazeDelayTime;

    Vector3 gazeCircleScale;

    AudioSource selectSE;

    VoiceSESet voiceSESet;

    Button thisBtn;

    Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        time = 0f;
        gazeDelayTime = 0.1f;
        circleScale = 0f;
        delayFlag = false;
        mouseOver = false;

        // The starting scale is kept so the circle shrinks from it and is restored on exit.
        gazeCircleScale = gazeCircle.transform.localScale;

        thisWordText.text = thisWord;

        selectSE = GameObject.Find("SoundObjects/SelectSEObject").GetComponent<AudioSource>();

        voiceSESet = GameObject.Find("SoundObjects/VoiceSEObject").GetComponent<VoiceSESet>();

        thisBtn = GetComponent<Button>();

        thisBtn.onClick.AddListener(Clicked);

        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if(mouseOver && !delayFlag){
            time += Time.deltaTime;

            if(time >= 0.2f){
                if(gazeCircle.enabled == false){
                    gazeCircle.enabled = true;
                }
                // This shrinks linearly over one second after the 0.2 s lead-in: with x = 1, time
                // 0.7 gives 0.5 and time 1.2 gives 0.
                circleScale = gazeCircleScale.x - (time - 0.2f) * gazeCircleScale.x;
                gazeCircle.transform.localScale = new Vector3(circleScale, circleScale);
            
            if(time >= 1.2f){
                anim.SetTrigger("Pressed");

                Manager.Input_list.Add(thisWord);
                voiceSESet.PlayVoiceSound(thisWord);

                Manager.Input_Words = true;
                // The coroutine sets time to 0 and delayFlag to true before its first yield, so
                // this branch does not fire again on the next step.
                StartCoroutine("Delay_AnimClecked");
            }
            }
        }
    }

    public void Clicked(){
        Manager.Input_list.Add(thisWord);
                voiceSESet.PlayVoiceSound(thisWord);

                Manager.Input_Words = true;
                StartCoroutine("Delay");
                // Clicks made while Exe_Awake.DetectingEyes_bool is false are counted in
                // StaticVariableField_For_GazeTest.NotDetectingEyes_int.
                if(!Exe_Awake.DetectingEyes_bool)
                StaticVariableField_For_GazeTest.NotDetectingEyes_int += 1;
    }

    //マウスが上に乗っているか
    public void OnPointerEnter(PointerEventData eventData) {
        if(Manager.EndCountDown){
            mouseOver = true;
        }
    }

    public void OnPointerExit(PointerEventData eventData) {
        mouseOver = false;

        gazeCircle.transform.localScale = gazeCircleScale;
        gazeCircle.enabled = false;

        if(gazeCircle.enabled == true){
            gazeCircle.enabled = false;
        }

        time = 0f;
    }

    private IEnumerator Delay(){
        time = 0;
        delayFlag = true;
        yield return new WaitForSeconds(1); //入力後少し時間を開けてから再び入力を受け付ける
        delayFlag = false;
    }

    private IEnumerator Delay_AnimClecked(){
        time = 0;
        delayFlag = true;

        // The Highlighted trigger fires 0.2 s after Pressed, and input reopens 0.8 s later, for
        // one second in total.
        yield return new WaitForSeconds(0.2f);
        anim.SetTrigger("Highlighted");

        yield return new WaitForSeconds(0.8f);

        delayFlag = false;
    }
}
