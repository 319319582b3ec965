/*
 * Instantiates the dontDestroyObject prefab at the origin, but only when no object named
 * "DontDestroyObject(Clone)" exists yet.
 */
using UnityEngine;

/// <summary>
/// DontDestroyObjectを生成するスクリプト
/// </summary>
public class CreateDontDestroyObject : MonoBehaviour
{
    [SerializeField] private GameObject dontDestroyObject;
    
    private void Start()
    {
        //DontDestroyObject(Clone)が見つからなければ生成する
        if (!GameObject.Find("DontDestroyObject(Clone)"))
        {
            // Instantiate names the copy after the prefab plus "(Clone)", and that is the name the
            // check above looks for.
            GameObject createObj = Instantiate(dontDestroyObject, Vector3.zero, Quaternion.identity);            
        }
    }

    private void Update()
    {

    }
}
