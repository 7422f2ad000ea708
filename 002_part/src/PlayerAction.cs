/*
 * Declares OnEndCallback, a void delegate with no parameters, and PlayerAction, whose eighteen
 * values start with None at zero.
 */
using UnityEngine;

public delegate void OnEndCallback();

public enum PlayerAction
{
    None,
    MoveLeft,
    MoveRight,
    LockShift,
    UnlockShift,
    PlayAnim,
    DeletePath,
    UnDeletePath,
    StartBoss,
    StartGuide,
    EndGuide,
    ShowStartUI,
    HideStartUI,
    PauseGame,
    EndDriverTiger,
    LoadMap, 
    AddTranslateMap,//加载转场景
    HideGuide, 
}
