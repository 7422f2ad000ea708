using UnityEngine;
using BearCommon;

/// <summary>
/// Which banner the head-to-head match shows. NO hides it, and R_Win and R_Lose are the
/// revenge-match results.
/// </summary>
public enum VSState
{
    NO, // 不显示
	Match, //匹配中
    Win, // 获胜
    Lose, // 失败
    Wait, //等待
    R_Win, // 复仇战获胜
    R_Lose, // 复仇战失败
    Draw = Wait, // the rival is still running: the result waits for settlement (VsUI's Wait view)
}
