using UnityEngine;

public class CityBossObs1 : MonoBehaviour {
	public string animationName = "";
	bool isMorph = false;

    /// <summary>
    /// The morph state is reset each time the object is enabled.
    /// </summary>
    void OnEnable()
    {
        isMorph = false;
    }
	void OnTriggerEnter(Collider other)
	{
		if(isMorph)
			return;

		if(other.tag == "BossFly")
		{
			animation.Play(animationName);
			isMorph = true;
		}
	}

    /// <summary>
    /// Leaving play mode while disabled destroys the object, so none are left over between runs.
    /// </summary>
    void OnDisable()
    {
        if (Master.gameState == GameState.Run)
            return;
        Destroy(gameObject);
    }
}
