/*
 * Holds two effect prefabs and returns fresh instances of them through a static self that is set
 * in Start, so callers must wait until Start has run.
 */
using UnityEngine;

public class PetEggParticleManager : MonoBehaviour {

    public static PetEggParticleManager self;

    public GameObject DaShanGuang;
    public GameObject FeedEffect1;
    // Use this for initialization
    void Start()
    {
        self = this;
    }
    public GameObject CreateDaShanGuang()
    {
        return (GameObject)GameObject.Instantiate(DaShanGuang);
    }

    public GameObject CreateFeedEffect1()
    {
        return (GameObject)GameObject.Instantiate(FeedEffect1);
    }
}
