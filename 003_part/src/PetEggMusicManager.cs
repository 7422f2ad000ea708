/*
 * Plays the hatch-success clip once, only when the player's music setting is on; self is set in
 * Start.
 */
using UnityEngine;

public class PetEggMusicManager : MonoBehaviour {

    public static PetEggMusicManager self;
    public AudioClip hatchSuccess;
    void Start()
    {
        self = this;
    }

    public void PlayHatchMusic()
    {
        if (PlayerData.self.isMusic)
            audio.PlayOneShot(hatchSuccess);
    }
}
