/*
 * Shows a licence prompt until a text file in StreamingAssets starts with "OK". The yes button
 * writes "OK" with the time, user, machine and hardware details, then hides the canvas; the no
 * button writes "No" and quits. Awake reads the file's first line: "OK" hides the canvas, while
 * any other line or a missing file shows it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class LicenceAcseptManager : MonoBehaviour
{
    const string LicenceAcceptName = "LicenceAccept";
    /// <summary>
    /// Built once when the class loads, joined with a backslash.
    /// </summary>
    static string LicencePath = Application.streamingAssetsPath + "\\" + LicenceAcceptName + ".txt";

    [SerializeField] private Canvas LicenceCanvas;
    [SerializeField] private Button Y_Btn;
    [SerializeField] private Button N_Btn;
    [SerializeField] private AudioSource selectSE;

    void Awake()
    {
        Y_Btn.onClick.AddListener(() =>
        {
            // Passing false overwrites any earlier answer instead of appending to it.
            StreamWriter st = new StreamWriter(LicencePath, false);
            st.WriteLine("OK");
            st.WriteLine("Date:" + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
            st.WriteLine("UserName:" + System.Environment.UserName);
            st.WriteLine("Host:" + System.Environment.MachineName);
            st.WriteLine("OS:" + SystemInfo.operatingSystem.ToString());
            st.WriteLine("CPU:" + SystemInfo.processorType.ToString());
            st.WriteLine("GPU:" + SystemInfo.graphicsDeviceName.ToString());
            st.WriteLine("GPU_API:" + SystemInfo.graphicsDeviceType.ToString());
            st.WriteLine("Memory:" + SystemInfo.systemMemorySize.ToString() + "MB");
            st.Close();
            LicenceCanvas.enabled = false;
            selectSE.Play();
        });
        N_Btn.onClick.AddListener(() =>
        {
            StreamWriter st = new StreamWriter(LicencePath, false);
            st.WriteLine("No");
            st.Close();
            Application.Quit();
            selectSE.Play();
        });
        // Listeners are attached before this check, so the buttons work whichever way the canvas
        // starts.
        if (File.Exists(LicencePath))
        {
            using (StreamReader sr = new StreamReader(LicencePath))
            {
                if (sr.ReadLine() == "OK") LicenceCanvas.enabled = false;
                else LicenceCanvas.enabled = true;
            }
        }
        else LicenceCanvas.enabled = true;
    }
}
