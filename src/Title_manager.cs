using UnityEngine;
using UnityEngine.SceneManagement;

public class Title_manager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Button 1 is the right mouse button.
        if(Input.GetMouseButtonDown(1)){
            SceneManager.LoadScene("MainScene");
        }
        if(Input.GetKeyDown(KeyCode.Escape)){
            // Ignored when running inside the Unity editor.
            Application.Quit();
        }
    }
}
