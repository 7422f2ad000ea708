using UnityEngine;

/// <summary>
/// Gives out the pet that runs beside the player: the one chosen in the pet screen.
/// </summary>
public class PetManager : MonoBehaviour
{
	public static PetManager self;

	// One model per pet id, set in the scene.
	public GameObject[] petPrefabs;

	/// <summary>
	/// The chosen pet, as the pet screen saved it.
	/// </summary>
	public int PetId
	{
		get { return FairyManager.self.getCurPet(); }
	}

	void Awake()
	{
		self = this;
	}

	/// <summary>
	/// A new copy of the chosen pet's model.
	/// </summary>
	public GameObject CreatePet()
	{
		return Instantiate(petPrefabs[PetId]) as GameObject;
	}
}
