/*
 * Fills two TextMeshPro labels with a five-row ranking. Load takes the number of available entries
 * plus parallel name and score lists. It writes each name with its rank and each score parsed with
 * the invariant culture and shown with two decimals, and pads the rows beyond the count with
 * dashes and "XX.XX". Text is appended, so each call adds rows after whatever the labels already
 * hold.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.Text;
using TMPro;


public class LoadRanking : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI playerName_txt, score_txt;
    private const int MAX = 5;
    private int loadCount = 0;

    string filePath;
    private bool onceRead = false;

    System.Text.Encoding utf8Enc;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {     
        
    }

    public void Load(int l,List<string> playerNameList,List<string> playerScoreList)
    {
        // With no entries all five rows are placeholders, and l itself serves as the loop counter.
        if(l==0){
            for(; l< MAX; ++l){
                if(l<=2){
                    playerName_txt.text += (l+1).ToString() + ". " + "---------------";
                    score_txt.text += "    Score : XX.XX";
                }else{
                    playerName_txt.text += (l+1).ToString() + ". " + "---------------";
                    score_txt.text += "    Score: XX.XX";
                }

                playerName_txt.text += "\n\n";
                score_txt.text += "\n\n";
            }
            return;
        }

        for(int i = 0; i< MAX; ++i){

            // Only the first min(l, MAX) items are read, so both lists need at least that many,
            // and a non-numeric score makes float.Parse throw. Example: l = 2 gives two real rows
            // and three placeholders, and "87.456" displays as "87.46".
            if(l>i){
                if(i <=2 ){
                    playerName_txt.text += (i+1).ToString() + ". " + playerNameList[i];
                    score_txt.text += "    Score : " + float.Parse(playerScoreList[i], CultureInfo.InvariantCulture).ToString("N2");
                }else{
                    playerName_txt.text += (i+1).ToString() + ". " + playerNameList[i];
                    score_txt.text += "   Score : " + float.Parse(playerScoreList[i], CultureInfo.InvariantCulture).ToString("N2");
                }

                playerName_txt.text += "\n\n";
                score_txt.text += "\n\n";

                Debug.Log((int)(float.Parse(playerScoreList[i], CultureInfo.InvariantCulture)));

            }else{
                if(i <=2 ){
                    playerName_txt.text += (i+1).ToString() + ". " + "---------------";
                    score_txt.text += "    Score : XX.XX";
                }else{
                    playerName_txt.text += (i+1).ToString() + ". " + "---------------";
                    score_txt.text += "    Score: XX.XX";
                }

                playerName_txt.text += "\n\n";
                score_txt.text += "\n\n";
            }
        }
        
        
    }
}
