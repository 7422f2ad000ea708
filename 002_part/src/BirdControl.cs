/*
 * Moves a bird along its forward with an up-and-down bob once the player is within activeDis, and
 * puts it back at its starting local position whenever it is enabled again.
 */
using UnityEngine;

public class BirdControl : MonoBehaviour
{
    public float speed = 100;
    public float activeDis = 500;
    private float time;
    private Vector3 initLocation;
    void Awake()
    {
        // Captured once in Awake so that each OnEnable can restore the position the bird was
        // placed at.
        initLocation = new Vector3(transform.localPosition.x, 
            transform.localPosition.y, transform.localPosition.z);
    }
    void OnEnable()
    {
        transform.localPosition = initLocation;
    }
	// Use this for initialization
	void Start () 
    {
        // A random phase in 0 to 10 keeps birds from bobbing in step.
        time = UnityEngine.Random.Range(0, 10);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (PlayerControl.self == null)
            return;

        if (transform == null)
            return;
        if (Vector3.Distance(transform.position, PlayerControl.self.transform.position)
            < activeDis)
        {

            time += Time.deltaTime;
            //跟着鸟的前方移动和上下振动
            transform.Translate(transform.forward * Time.deltaTime * speed, Space.World);
            // The per-frame offset along up is sin(time * 4) and is not scaled by deltaTime, so
            // each frame moves between -1 and 1 unit; time only advances while the player is near.
            transform.Translate(transform.up * Mathf.Sin(time * 4f), Space.World);
        }

	}
}
