using UnityEngine;

/// <summary>
/// 確認のためのスクリプト
/// </summary>
public class Demo : MonoBehaviour
{
    [SerializeField] private GameObject scoreBarImage;    
    private float createXPos;
    private float createYPos;
    private Vector3 createPos;

    // Start is called before the first frame update
    void Start()
    {
        createPos = new Vector3();
        createXPos = -445f;
        createYPos = -225.2f;
        // 61 bars with the same start and step as CreateScoreGraph, all at unit height.
        for (int i = 0; i < 61; i++)
        {
            GameObject createObj = Instantiate(scoreBarImage, Vector3.zero, Quaternion.identity);
            createObj.transform.parent = this.gameObject.transform;
            createObj.transform.localScale = new Vector3(1, 1, 1);
            createObj.transform.localPosition = new Vector3(createXPos, createYPos, 0);
            createXPos += 14.83f;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
