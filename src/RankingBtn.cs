/*
 * Button handlers switch between the main canvas and the ranking or score graph canvas by toggling
 * Canvas.enabled, and each click plays selectSE. Each back handler re-enables the main canvas and
 * hides only its own panel.
 */
using UnityEngine;


public class RankingBtn : MonoBehaviour
{
    [SerializeField] private Canvas mainCanvas, rankingCanvas, scoreGraphCanvas;
    [SerializeField] private AudioSource selectSE;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ClickedRankingBtn()
    {
        mainCanvas.enabled = false;
        rankingCanvas.enabled = true;

        selectSE.Play();


    }

    public void ClickedScoreGraphBtn()
    {
        mainCanvas.enabled = false;
        scoreGraphCanvas.enabled = true;

        selectSE.Play();
    }

    public void ClickedBackBtn()
    {
        mainCanvas.enabled = true;
        rankingCanvas.enabled = false;

        selectSE.Play();
    }

    public void ClickedScoreGraphBackBtn()
    {
        mainCanvas.enabled = true;
        scoreGraphCanvas.enabled = false;

        selectSE.Play();
    }
}
