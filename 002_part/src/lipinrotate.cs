/*
 * Spins the object around world up at 360 degrees per second from starttime to endtime seconds
 * after it is enabled.
 */
using UnityEngine;

public class lipinrotate : MonoBehaviour
{
    public float[] endtimes = new float[10];
    public int[] speed = new int[10];
    private float mTime;

    public float starttime;
    public float endtime;
    void OnEnable()
    {
        mTime = Time.time;
    }
    void Update()
    {
        // Both bounds are strict; with starttime 1 and endtime 3 it turns for the two seconds
        // between them, two full turns.
        if (Time.time - mTime > starttime && Time.time - mTime < endtime)
            transform.Rotate(Vector3.up * Time.deltaTime * 360, Space.World);
    }
}
