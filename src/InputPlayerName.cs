using UnityEngine;
using BayatGames.SaveGameFree;
using TMPro;

public class InputPlayerName : MonoBehaviour
{
    private const string KEY  = "PlayerName";
    [SerializeField] private TMP_InputField inputfield;

    // Start is called before the first frame update
    void Start()
    {
        // With nothing saved under KEY, the default is used, and the title screen keeps the
        // experiment button off until a name is entered.
        StaticVariableField_For_GazeTest.PlayerName = SaveGame.Load<string>(KEY, "");
        inputfield.text = StaticVariableField_For_GazeTest.PlayerName;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangedInputField()
    {
        // Writes to both the shared field and storage, so the title screen's per-frame check and
        // the next launch see the same name.
        StaticVariableField_For_GazeTest.PlayerName = inputfield.text;
        SaveGame.Save<string>(KEY, StaticVariableField_For_GazeTest.PlayerName);
    }
}
