using UnityEngine;

public class TurnTargetMarker : MonoBehaviour
{
    float addAngle;
    Vector3 thisRot;
    Transform thisTransform;

    // Start is called before the first frame update
    private void Start()
    {
        addAngle = 1.0f;
        thisTransform = this.GetComponent<Transform>();
        thisRot = thisTransform.localEulerAngles;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Adds 1 degree per fixed step, so the turning speed depends on the fixed timestep and not
        // the frame rate.
        thisRot.z += addAngle;
        thisTransform.localEulerAngles = thisRot;
    }
}
