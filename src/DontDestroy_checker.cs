using UnityEngine;


public class DontDestroy_Checker : MonoBehaviour
{
    public GameObject Name_Holder;


    private void Awake()
    {
        // Instantiate appends "(Clone)" to the name. Searching for that name stops a second holder
        // being created when this scene loads again.
        if(GameObject.Find("Name_Holder(Clone)") == null)
        {
            Instantiate(Name_Holder, new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0));
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
