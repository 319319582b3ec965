/*
 * Fades the background music out, switches to the result clip and fades back in. In "Both" play
 * mode the source starts muted and BGMChange does nothing; when IsBGMPlayed is false the source is
 * stopped at start and no switch happens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGMController : MonoBehaviour
{
    [SerializeField] AudioClip resultBGM;
    AudioSource thisAudioSource;
    // Start is called before the first frame update
    void Start()
    {
        thisAudioSource = GetComponent<AudioSource>();
        if(StaticVariableField_For_GazeTest.PlayMode == "Both") thisAudioSource.volume = 0f;
        if(StaticVariableField_For_GazeTest.IsBGMPlayed == false)   thisAudioSource.Stop();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BGMChange()
    {

        if(StaticVariableField_For_GazeTest.PlayMode != "Both" && StaticVariableField_For_GazeTest.IsBGMPlayed == true)  StartCoroutine("Delay");
    }

    IEnumerator Delay()
    {
        // Step count comes from the frame time at the start; at 60 fps max is 60, so with steps of
        // 3 each fade takes about 20 frame-length waits.
        int max = (int)(1 / Time.deltaTime);
        int n = 0;
        while (n <= max)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            n += 3;
            thisAudioSource.volume = 1f - (n * 1f) / max;
        }
        thisAudioSource.clip = resultBGM;
        thisAudioSource.Play();

        while (n > 0)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            n -= 3;
            thisAudioSource.volume = 1f - (n * 1f) / max;
        }
        // The second loop can end with n below zero, so the volume is set exactly to full here.
        thisAudioSource.volume = 1f;
    }
}
