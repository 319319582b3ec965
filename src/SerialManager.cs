using System.IO.Ports;
using UnityEngine;

/// <summary>
/// バイブレーションデバイスとのシリアル通信を管理するクラス
/// The dwell kana keys call Write to buzz the device. With no port open nothing is sent and the
/// game goes on.
/// </summary>
public class SerialManager : MonoBehaviour
{
    /// <summary> 接続するポート名 </summary>
    [SerializeField] private string portName = "";
    [SerializeField] private int baudRate = 9600;

    private static SerialPort serialPort;

    void Start()
    {
        if (string.IsNullOrEmpty(portName))
        {
            Debug.Log("SerialManager: no port");
            return;
        }
        try
        {
            serialPort = new SerialPort(portName, baudRate);
            serialPort.Open();
        }
        catch (System.Exception e)
        {
            serialPort = null;
            Debug.Log("SerialManager: port " + portName + " did not open: " + e.Message);
        }
    }

    /// <summary>
    /// デバイスに文字列を送る
    /// </summary>
    public static void Write(string message)
    {
        if (serialPort == null || !serialPort.IsOpen)
        {
            return;
        }
        serialPort.Write(message);
    }

    void OnDestroy()
    {
        if (serialPort != null && serialPort.IsOpen)
        {
            serialPort.Close();
        }
        serialPort = null;
    }
}
