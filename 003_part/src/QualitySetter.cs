/*
 * Chooses a quality level from system memory: 512 MB or less gives 0, otherwise memory / 512
 * (integer division) minus 1, and logs the level before and after.
 */
using UnityEngine;

public class QualitySetter : MonoBehaviour
{
    public static void SetGameQuality()
    {
        int qualityLevel = 0; //会不会特殊机型无法赋值给0;
        Debug.Log("QualityLevel:" + QualitySettings.GetQualityLevel());
        if (SystemInfo.systemMemorySize <= 512)
        {
            qualityLevel = 0;
        }
        else
        {
            // Integer division happens before flooring: 2048 MB → 4 − 1 = 3; 1000 MB → 1 − 1 = 0.
            qualityLevel = Mathf.FloorToInt(SystemInfo.systemMemorySize / 512) - 1;
        }
        QualitySettings.SetQualityLevel(qualityLevel);
        Debug.Log("QualityLevel:" + QualitySettings.GetQualityLevel());
    }
}
