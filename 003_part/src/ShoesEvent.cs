/*
 * Game event carrying a shoe's id, unlock flag and level (zero unless passed) under one fixed
 * event name.
 */
using UnityEngine;

public class ShoesEvent : GameEvent    
{
    public const string Name = "SHOES_UPGRADE_EVENT";

    public bool isUnlock;
    public int id;
    public int level;

    public ShoesEvent(int id, bool isUnlock, int level = 0)
        : base(Name)
    {
        this.isUnlock = isUnlock;
        this.id = id;
        this.level = level;
    }
}
