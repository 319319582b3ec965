using UnityEngine;

/// <summary>
/// Removes a particle effect object once its system has stopped playing.
/// </summary>
public class ParticleAutoDestroy : MonoBehaviour
{
    private ParticleSystem particleSystem;

    // Start is called before the first frame update
    void Start()
    {
        particleSystem = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // 再生されていない時に削除
        if (!particleSystem.isPlaying)
        {
            Destroy(this.gameObject);
        }
    }
}
