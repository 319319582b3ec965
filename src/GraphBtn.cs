using UnityEngine;
using UnityEngine.UI;

public class GraphBtn : MonoBehaviour
{
    [SerializeField] private AudioSource selectSEObject;
    /// <summary>
    /// Index 0 belongs to the arrow that decrements GraphLineCount and index 1 to the one that
    /// increments it, so both arrays need at least two entries.
    /// </summary>
    [SerializeField] private Image[] btnImage;
    [SerializeField] private Button[] button;
    [SerializeField] private Text graphTitle_txt;
    [SerializeField] private Image lineImage;
    /// <summary>
    /// Indexed by GraphLineCount, so it needs an entry for each value from 0 to 2.
    /// </summary>
    string[] graphTitle;

    /// <summary>
    /// offColor greys a disabled arrow and onColor restores it; the three-argument Color
    /// constructor sets alpha to 1.
    /// </summary>
    private Color offColor;
    private Color onColor;

    // Start is called before the first frame update
    void Start()
    {
        offColor = new Color(0.5f, 0.5f, 0.5f);
        onColor = new Color(1, 1, 1);
        // Only the decrement arrow is disabled here; the increment arrow keeps the state set in
        // the scene.
        button[0].enabled = false;
        btnImage[0].color = offColor;
        graphTitle = new string[] { "Linearity", "Stability", "Accuraty" };
    }

    // Update is called once per frame
    void Update()
    {

    }

    // -------------------------- graph btn -----------------------------------
    public void ClickedLeftBtn()
    {
        if (StaticVariableField_For_GazeTest.GraphLineCount > 0)
        {
            // GraphLineCount is shared static state, so other scripts see the new index at once.
            StaticVariableField_For_GazeTest.LineRendererList[StaticVariableField_For_GazeTest.GraphLineCount].enabled = false;
            for (int i = 0; i < StaticVariableField_For_GazeTest.DotObjectList[StaticVariableField_For_GazeTest.GraphLineCount].Count; i++)
            {
                StaticVariableField_For_GazeTest.DotObjectList[StaticVariableField_For_GazeTest.GraphLineCount][i].SetActive(false);
            }
            StaticVariableField_For_GazeTest.GraphLineCount--;
            StaticVariableField_For_GazeTest.LineRendererList[StaticVariableField_For_GazeTest.GraphLineCount].enabled = true;
            graphTitle_txt.text =  graphTitle[StaticVariableField_For_GazeTest.GraphLineCount];
            for (int i = 0; i < StaticVariableField_For_GazeTest.DotObjectList[StaticVariableField_For_GazeTest.GraphLineCount].Count; i++)
            {
                StaticVariableField_For_GazeTest.DotObjectList[StaticVariableField_For_GazeTest.GraphLineCount][i].SetActive(true);
            }
            // Played only when the index actually moved.
            selectSEObject.Play();
        }
        // Arrow states are set after the move: reaching 1 from 2 re-enables the increment arrow,
        // and reaching 0 disables the decrement arrow. This also runs when the guard skipped the
        // move, which at 0 just reapplies the disabled state.
        if (StaticVariableField_For_GazeTest.GraphLineCount == 1)
        {
            button[1].enabled = true;
            btnImage[1].color = onColor;
        }
        else if (StaticVariableField_For_GazeTest.GraphLineCount == 0)
        {
            button[0].enabled = false;
            btnImage[0].color = offColor;
        }
    }

    public void ClickedRightBtn()
    {
        if (StaticVariableField_For_GazeTest.GraphLineCount < 2)
        {
            StaticVariableField_For_GazeTest.LineRendererList[StaticVariableField_For_GazeTest.GraphLineCount].enabled = false;
            for (int i = 0; i < StaticVariableField_For_GazeTest.DotObjectList[StaticVariableField_For_GazeTest.GraphLineCount].Count; i++)
            {
                StaticVariableField_For_GazeTest.DotObjectList[StaticVariableField_For_GazeTest.GraphLineCount][i].SetActive(false);
            }
            // Moving the index between hiding and showing keeps the old and new sets distinct.
            StaticVariableField_For_GazeTest.GraphLineCount++;
            StaticVariableField_For_GazeTest.LineRendererList[StaticVariableField_For_GazeTest.GraphLineCount].enabled = true;
            graphTitle_txt.text = graphTitle[StaticVariableField_For_GazeTest.GraphLineCount];
            for (int i = 0; i < StaticVariableField_For_GazeTest.DotObjectList[StaticVariableField_For_GazeTest.GraphLineCount].Count; i++)
            {
                StaticVariableField_For_GazeTest.DotObjectList[StaticVariableField_For_GazeTest.GraphLineCount][i].SetActive(true);
            }
            selectSEObject.Play();
        }
        // Reaching 2 disables the increment arrow; reaching 1 from 0 re-enables the decrement
        // arrow.
        if (StaticVariableField_For_GazeTest.GraphLineCount == 2)
        {
            button[1].enabled = false;
            btnImage[1].color = offColor;
        }
        else if (StaticVariableField_For_GazeTest.GraphLineCount == 1)
        {
            button[0].enabled = true;
            btnImage[0].color = onColor;
        }
    }

    public void ClickedLinearityBtn()
    {
        // The loop visits every LineRenderer, but only indices 0 to 2 have a case, so any further
        // renderers stay unchanged.
        for (int i = 0; i<StaticVariableField_For_GazeTest.LineRendererList.Count; i++)
        {
                switch (i)
                {
                        case 0:
                            // The line takes the list's contents at the moment of the click; later
                            // edits to the list show only after another click.
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotR_FrontPosList.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                // Dot j sits on vertex j, keeping each dot paired with its line
                                // point.
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotR_FrontPosList[j];
                            }
                            break;
                        case 1:
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotBPosList.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotBPosList[j];
                            }
                            break;
                        case 2:
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotYPosList.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotYPosList[j];
                            }
                            break;
                }
        }
        selectSEObject.Play();
    }

    public void ClickedStabilityBtn()
    {
        for (int i = 0; i<StaticVariableField_For_GazeTest.LineRendererList.Count; i++)
        {
                switch (i)
                {
                        case 0:
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotRPosList.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotRPosList[j];
                            }
                            break;
                        case 1:
                            // This is the only series Stability takes from a _Front list.
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotB_FrontPosList.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotB_FrontPosList[j];
                            }
                            break;
                        case 2:
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotYPosList.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotYPosList[j];
                            }
                            break;
                }
        }
        selectSEObject.Play();
    }

    public void ClickedAccuratyBtn()
    {
        for (int i = 0; i < StaticVariableField_For_GazeTest.LineRendererList.Count; i++)
        {
                switch (i)
                {
                         case 0:
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotRPosList.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotRPosList[j];
                            }
                            break;
                        case 1:
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotBPosList.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotBPosList[j];
                            }
                            break;
                        case 2:
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotY_FrontPosList.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotY_FrontPosList[j];
                            }
                            break;
                }
        }
        selectSEObject.Play();
    }
    // -------------------------------------------------------------------------


    // -------------------------- 視線追跡　グラフボタン -----------------------
    public void ClickedLinearityBtn_GazeFollow()
    {
        for (int i = 0; i < StaticVariableField_For_GazeTest.LineRendererList.Count; i++)
        {
                switch (i)
                {
                        case 0:
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotR_FrontPosList_GazeFollow.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotR_FrontPosList_GazeFollow[j];
                            }
                            break;
                        case 1:
                            // Here index 1 carries the Y series, whereas in the non-gaze handlers
                            // index 1 carries B.
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotYPosList_GazeFollow.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotYPosList_GazeFollow[j];
                            }
                            break;
                        case 2:
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotBPosList.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotBPosList[j];
                            }
                            break;
                }
        }
        selectSEObject.Play();
    }

    public void ClickedAccuracyBtn_GazeFollow()
    {
        for (int i = 0; i<StaticVariableField_For_GazeTest.LineRendererList.Count; i++)
        {
                switch (i)
                {
                        case 0:
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotRPosList_GazeFollow.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotRPosList_GazeFollow[j];
                            }
                            break;
                        case 1:
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotY_FrontPosList_GazeFollow.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotY_FrontPosList_GazeFollow[j];
                            }
                            break;
                        case 2:
                            StaticVariableField_For_GazeTest.LineRendererList[i].SetPositions(StaticVariableField_For_GazeTest.DotBPosList.ToArray());
                            for (int j = 0; j < StaticVariableField_For_GazeTest.DotObjectList[i].Count; j++)
                            {
                                StaticVariableField_For_GazeTest.DotObjectList[i][j].GetComponent<Transform>().position = StaticVariableField_For_GazeTest.DotBPosList[j];
                            }
                            break;
                }
        }
        selectSEObject.Play();
    }
    // -------------------------------------------------------------------------

    // -------------------------- Toggle ---------------------------------------
    public void ClickedLineToggle()
    {
        // Flips the line image on each click; only the Image component is switched, and its
        // GameObject stays active.
        if (lineImage.enabled)
        {
            lineImage.enabled = false;
        }
        else
        {
            lineImage.enabled = true;
        }
        selectSEObject.Play();
    }
    // -------------------------------------------------------------------------
}
