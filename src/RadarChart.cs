using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The radar chart of the result screen. It keeps the value of each axis, which is what the chart
/// draws; CreateGraph sets them while the chart grows.
/// </summary>
public class RadarChart : MonoBehaviour
{
    /// <summary> 各軸の値 </summary>
    public List<float> Parameters = new List<float>();

    public void SetParameter(int index, float value)
    {
        while (Parameters.Count <= index)
        {
            Parameters.Add(0f);
        }
        Parameters[index] = value;
    }
}
