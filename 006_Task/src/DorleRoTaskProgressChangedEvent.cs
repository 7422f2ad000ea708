/*
 * Event sent under TAG carrying finished-step and ended flags; the exchange manager rechecks task
 * progress whenever one arrives.
 */
using DorleRo;
using UnityEngine;

public class DorleRoTaskProgressChangedEvent : DorleRoGameEvent
{
	public const string TAG = "DorleRoTaskProgressChangedEvent";
    public bool isFinishStep = false;
    public bool isEnd = false;
    public DorleRoTaskProgressChangedEvent(bool isFinishStep, bool isEnd):base(TAG)
	{
        this.isFinishStep = isFinishStep;
        this.isEnd = isEnd;
	}
}
