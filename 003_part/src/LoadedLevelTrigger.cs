using UnityEngine;

/// <summary>
/// Defines the <see cref="LoadedLevelTrigger" />
/// </summary>
public class LoadedLevelTrigger : MonoBehaviour
{
    /// <summary>
    /// The Start
    /// </summary>
    void Start()
    {
        // Covers the first scene, where the level-loaded callback does not run for the scene that
        // starts the game.
        GameManager.self.StartGame();
    }

    /// <summary>
    /// The Update
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// The OnLevelWasLoaded
    /// </summary>
    void OnLevelWasLoaded()
    {
        // Every later scene load starts the game again; StartGame's flags pick menu or restart.
        GameManager.self.StartGame();
    }
}
