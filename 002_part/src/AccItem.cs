/*
 * Passes accSpeed and accTime to PlayerControl.self.StartAcc when a collider tagged Player enters
 * this trigger.
 */
using UnityEngine;

public class AccItem : MonoBehaviour
{
    public float accTime = 2;
    public float accSpeed = 3;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
                PlayerControl.self.StartAcc(accSpeed, accTime);
        }

    }

}
