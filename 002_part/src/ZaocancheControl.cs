/*
 * Moving obstacle that saves its local pose on Awake and restores it on every enable. While the
 * game is playing and the player is within distance, it drives itself along its negative forward
 * axis at speed units per second. Its collider is a trigger while the player is invincible.
 */
using UnityEngine;

public class ZaocancheControl : MonoBehaviour {
	public int distance = 300;
	public float speed = 20f;
	Vector3 initLocation;
	Quaternion initRot;
	bool active = false;
	void Awake()
	{
		initLocation = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		initRot = Quaternion.Euler(transform.localEulerAngles.x,transform.localEulerAngles.y,transform.localEulerAngles.z);
	}
	void Start () {
		
	}
	void OnEnable()
	{
		// Awake runs before the first OnEnable, so the saved pose already exists when Reset
		// applies it.
		Reset();
	}
	public void Reset()
	{
		transform.localPosition = initLocation;
		transform.localRotation = initRot;
		active = true;
	}
	void Update () {
		UpdateItem();
		if(PlayerControl.self.invincible)
			collider.isTrigger = true;
		else
			collider.isTrigger = false;
	}
	public void UpdateItem()
	{
		if(Master.gameState == GameState.playing && active)
		{
			float dis = Vector3.Distance(transform.position, PlayerControl.self.transform.position);
			if(dis < distance)
			{
				transform.Translate(speed * -transform.forward*Time.deltaTime, Space.World);
				// The dot product turns positive once the object lies further along -forward than
				// the player, meaning it has passed them. Movement then stops, but only when
				// distance exceeds 300, so with the default of 300 it keeps moving.
				if(Vector3.Dot(transform.position - PlayerControl.self.transform.position, -transform.forward) > 0 && distance > 300)
				{
					active = false;
				}
			}
		}
	}
}
