/*
 * Focuses the name input field and, when DontDestroy_object.Load_Name is set, fills it with
 * DontDestroy_object.Name; Name_log copies the current text back into that shared field.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_Name : MonoBehaviour
{
    public static string Name;
    InputField inputField;

    void Start()
    {
        gameObject.name = "not";
        inputField = GetComponent<InputField>();
        InitInputField();
        if(DontDestroy_object.Load_Name){
            inputField.text = DontDestroy_object.Name;
        }
    }

    public void Name_log(){
        DontDestroy_object.Name = inputField.text;
    }

    void InitInputField ()
    {
        // InputFieldにフォーカスをあてる
        inputField.ActivateInputField();
    }
}
