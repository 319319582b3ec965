using UnityEngine;

/// <summary>
/// Matches this element's size to the parent canvas once, at start.
/// </summary>
public class ImageResized : MonoBehaviour
{
    [SerializeField] private Canvas parentCanvas;

    // Start is called before the first frame update
    void Start()
    {
        // sizeDelta is the size only when anchors do not stretch, so both need matching anchor
        // setups.
        GetComponent<RectTransform>().sizeDelta 
            = parentCanvas.GetComponent<RectTransform>().sizeDelta;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
