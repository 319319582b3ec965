/*
 * Plays a voice clip for a given kana. Start pairs each entry of words with the clip at the same
 * index in voice_List, and PlayVoiceSound plays the matching clip on this_AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;

public class VoiceSESet : MonoBehaviour
{
    [SerializeField] AudioSource this_AudioSource;

    [SerializeField] List<AudioClip> voice_List;

    Dictionary<string, AudioClip> voice_Dictionary;

    // Start is called before the first frame update
    void Start()
    {
        voice_Dictionary = new Dictionary<string, AudioClip>();
        // voice_List needs at least words.Length clips in matching order, or the index throws.
        for(int i = 0; i < words.Length; i++){
            voice_Dictionary.Add(words[i], voice_List[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    string[] words = {"あ", "い", "う", "え","お","か","き","く","け","こ","さ","し","す","せ","そ","た","ち","つ","て","と","な","に","ぬ","ね","の","は","ひ","ふ","へ","ほ","ま","み","む","め","も","や","ゆ","よ","ら","り","る","れ","ろ","わ","を","ん"};
    
    public void PlayVoiceSound(string key){
        // Any key not listed in words makes this lookup throw KeyNotFoundException.
        this_AudioSource.clip = voice_Dictionary[key];
        this_AudioSource.Play();
    }
}
