using UnityEngine;

public class CountDownSE : MonoBehaviour
{
    [SerializeField]
    AudioClip countUpSE;
    [SerializeField]
    AudioClip countEndSE;
    AudioSource thisAudioSource;
    // Start is called before the first frame update
    void Start()
    {
        thisAudioSource = this.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Reassigns the shared AudioSource clip before playing, so calling CountEnd while this sound
    /// plays cuts it off.
    /// </summary>
    public void countUp()
    {
        this.thisAudioSource.clip = this.countUpSE;
        this.thisAudioSource.Play();
    }

    public void CountEnd()
    {
        this.thisAudioSource.clip = this.countEndSE;
        this.thisAudioSource.Play();
    }
}
