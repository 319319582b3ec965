/*
 * Writes the shared GameTime into a TextMeshPro label once, on the first frame in which all five
 * gaze parameters are nonzero; for example, 12.345 shows as 12.35s.
 */
using UnityEngine.UI;
using TMPro;
using UnityEngine;

public class TotalTime : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI TM_thisText;
    Text thisText;
    private bool textUpdate;
    // Start is called before the first frame update
    void Start()
    {
        thisText = GetComponent<Text>();
        textUpdate = false;
    }

    // Update is called once per frame
    void Update()
    {
        //テキストにクリア時間を表示
        if (StaticVariableField_For_GazeTest.Pl != 0 && StaticVariableField_For_GazeTest.Ps != 0 && StaticVariableField_For_GazeTest.Pa != 0 && StaticVariableField_For_GazeTest.Pt != 0 && StaticVariableField_For_GazeTest.Pd != 0 && textUpdate == false)
        {
            TM_thisText.text = "タイム : " + StaticVariableField_For_GazeTest.GameTime.ToString("N2") + "s";
            textUpdate = true;
        }
    }
}
