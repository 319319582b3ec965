/*
 * Runs the start-of-game countdown once the caution canvas is hidden. It shows a shrinking number
 * with a tick sound each second, then plays the end sound, sets Manager.EndCountDown, and destroys
 * both the text object and itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownScript : MonoBehaviour
{

    private float gameStartTime;

    [SerializeField] private GameObject parentStartText;
    [SerializeField] private Text startText;
    [SerializeField] private GameObject cautionCanvas;
    [SerializeField] private Manager manager;
    [SerializeField] private CountDownSE countSE;

    private float countUp;
    private float ram;


    // Start is called before the first frame update
    void Start(){

        // Starting from 5.5, the rounded value goes 5, 4, 3, 2, 1, each lasting about one second,
        // before the time drops below 0.6.
        gameStartTime = 5.5f;
        ram = 0f;

    }

    // Update is called once per frame
    void Update(){
        
        if (!cautionCanvas.activeSelf) {
            CountDown();
        }


    }

    /// <summary>
    /// 開始時のカウントダウンの表示
    /// </summary>
    void CountDown() {
        if (gameStartTime >= 0.6f) {
            if (!parentStartText.activeSelf) {
                parentStartText.SetActive(true);
            }
            gameStartTime -= Time.deltaTime;
            countUp = Mathf.Round(gameStartTime);
            if (ram != countUp) {
                startText.text = gameStartTime.ToString("N0");
                // Skips the tick if a long frame takes the time straight to a rounded 0.
                if (countUp != 0) {
                countSE.countUp();
                }
                ram = countUp;
            }

        }else {
            countSE.CountEnd();
            Manager.EndCountDown = true;
            startText.text = "";
            Destroy(parentStartText);
            Destroy(gameObject);
        }
        
    }
}
