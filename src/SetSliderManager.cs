/*
 * Keeps a slider and a text field in step with StaticVariableField_For_GazeTest.WORD_LOOPCOUNT.
 * Slider changes truncate to an integer and rewrite the text. Text edits are parsed and clamped to
 * the slider's integer range before they update the value and the slider. Start both syncs the
 * controls and caches the bounds, so ChangeSliderMaxValue reruns it after changing the maximum.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SetSliderManager : MonoBehaviour
{
    // Start is called before the first frame update

    [SerializeField] private Slider setSlider;
    [SerializeField] private TMP_InputField setCountText;

    private int minScale, maxScale;

    void Start()
    {
        setSlider.value = StaticVariableField_For_GazeTest.WORD_LOOPCOUNT;

        setCountText.text = StaticVariableField_For_GazeTest.WORD_LOOPCOUNT.ToString("N0");

        minScale = (int)(setSlider.minValue);
        maxScale = (int)(setSlider.maxValue);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangedSldierValue()
    {
        //                                    SliderのValue   整数になるようにキャスト        
        StaticVariableField_For_GazeTest.WORD_LOOPCOUNT  = (int)(setSlider.value);
        // "N0" formats with group separators and no decimals; e.g. 1500 becomes "1,500" under an
        // en-US culture.
        setCountText.text = StaticVariableField_For_GazeTest.WORD_LOOPCOUNT.ToString("N0");

        while(setCountText.text != StaticVariableField_For_GazeTest.WORD_LOOPCOUNT.ToString("N0"))
        {
            setCountText.text = StaticVariableField_For_GazeTest.WORD_LOOPCOUNT.ToString("N0");
            Debug.Log("入った");
        }
    }

    public void ChangedTextValue()
    {
        int num;

        if(int.TryParse(setCountText.text, out num))
        {
            // Clamp example: with a range of 1 to 10, typing 25 rewrites the field to "10" and
            // stores 10. Text that is not an integer leaves everything unchanged and is only
            // logged.
            if(num > maxScale)
            {
                setCountText.text = maxScale.ToString();
                num = maxScale;
            }
            else if(num < minScale)
            {
                setCountText.text = minScale.ToString();
                num = minScale;
            }

            StaticVariableField_For_GazeTest.WORD_LOOPCOUNT = num;
            setSlider.value = StaticVariableField_For_GazeTest.WORD_LOOPCOUNT;

            while(setCountText.text != StaticVariableField_For_GazeTest.WORD_LOOPCOUNT.ToString("N0"))
            {
                setCountText.text = StaticVariableField_For_GazeTest.WORD_LOOPCOUNT.ToString("N0");
                Debug.Log("入った");
            }
            return;
        }

        Debug.Log("Errrorrr");
    }

    public void InputText()
    {

        // Unlike ChangedTextValue, this uses int.Parse, so non-integer text throws a
        // FormatException. It only clamps the text and leaves WORD_LOOPCOUNT and the slider
        // untouched.
        if(int.Parse(setCountText.text) > maxScale)
        {
            setCountText.text = maxScale.ToString();
            return;
        }
        else if(int.Parse(setCountText.text) < minScale)
        {
            setCountText.text = minScale.ToString();
            return;
        }
    }

    public void ChangeSliderMaxValue(int nextMaxValue)
    {
        setSlider.maxValue = nextMaxValue;
        Start();
    }

}
