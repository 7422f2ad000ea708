/*
 * Three boss states, EnterScene, BossFly and BossBehind, numbered from zero.
 */
using UnityEngine;
using JewelSystem;
using BearCommon;
public enum BossState
{
    EnterScene,
    BossFly,
    BossBehind
}
