/*
 * Reward data for one charge package, built by RewardManager; itemIDs and rewardValues are
 * parallel arrays.
 */
using UnityEngine;

public class RewardItem
{
    public int id;
    public int rewardCount;
    public float price;
    public string Dec;
    public int[] itemIDs;
    public int[] rewardValues;
    public string rewardIDs;
    public string confirmDec;
}
