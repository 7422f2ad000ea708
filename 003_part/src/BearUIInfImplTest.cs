/*
 * Implements BearUIInf with constant answers. Score, distance, total score and speed are 100.
 * Life, coins, speed multiplier, distance check and reach items are 1. The map count is 10, and
 * passed maps and red envelopes are 0. Every void member does nothing, and only GetCurMap touches
 * the scene.
 */
using UnityEngine;

public class BearUIInfImplTest : BearUIInf {
    public int GetGameRedEnvelope()
    {
        return 0;
    }

    public float GetGameScore()
    {
        return 100;
    }

    public float GetGameDistance()
    {
        return 100;
    }

    public float GetTotalScore()
    {
        return 100;
    }

    public void SetLife()
    {

    }

    public int GetLife()
    {
        return 1;
    }

    public float GetSpeed()
    {
        return 100;
    }

    public float GetSpeedMulti()
    {
        return 1f;
    }

    public int GetPlayCoin()
    {
        return 1;
    }

    public float GetDisCheck()
    {
        return 1f;
    }

    public void AddDisCheck()
    {

    }

    public void StartVideo()
    {

    }

    public void PlayerControlAddCoin(int value)
    {
        
    }

    public bool IsShowRoadName()
    {
        return true;
    }

    public bool IsAwardMap()
    {
        return true;
    }

    public GameObject GetCurMap()
    {
        // Each call adds a new empty GameObject named "obj" to the scene.
        return new GameObject("obj");
    }

    public void StartMagnet()
    {

    }

    public void StartFly(float speed, float gravity, float time, int type = 1)
    {

    }

    public void StopMagnet()
    {

    }

    public void SurrectionPlayer()
    {

    }

    public int GetTotalMapCount()
    {
        return 10;
    }

    public int GetReachItem(int id)
    {
        return 1;
    }

    public void ChangeLayer(Transform tr, string str)
    {

    }

    public bool IsShowStartScene()
    {
        return true;
    }

    public void StartGame1()
    {

    }

    public void StartGame()
    {

    }

    public void OnMenu()
    {
    }

    public void EndBoss()
    {
        
    }

    public void MapManagerInit()
    {
    }

    public int getPassedMapCount()
    {
        return 0;
    }
}
