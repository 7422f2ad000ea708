/*
 * Two boss kinds, ForestBoss and CityBoss, numbered zero and one by default.
 */
using UnityEngine;
using BearCommon;
public enum BossType
{
    ForestBoss,
    CityBoss
}
