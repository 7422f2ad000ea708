/*
 * Sends a per-step device log while the current local date falls inside a hard-coded window.
 * Outside that window the call does nothing. Each send creates a new GameObject named after the
 * step and hands the step to an attached NetLoader.
 */
using UnityEngine;

public class DevieceLogManager {
    /// <summary>
    /// Created on first read of instance and reused afterwards.
    /// </summary>
    private static DevieceLogManager _instance = null;
    public static DevieceLogManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DevieceLogManager();
            }
            return _instance;
        }
    }

    public void sendStepLog(int step)
    {
        // All three date parts must match, so the log is sent only inside that fixed window.
        if (System.DateTime.Now.Year == 2014 && System.DateTime.Now.Month == 11 && System.DateTime.Now.Day < 20)
        {
            Debug.Log("sendStepLog:" + step + "|" + SystemInfo.deviceUniqueIdentifier + "|" + SystemInfo.deviceModel + "|" + SystemInfo.systemMemorySize
                + "M");
            GameObject gameObject = new GameObject();
            gameObject.name = "sendLogObj" + step;
            NetLoader netLoader = gameObject.AddComponent<NetLoader>();
            netLoader.startSendLog(step);
        }
    }
    
}
