using UnityEngine;

/// <summary>
/// The step grows with elapsed time, so speed keeps rising until the object destroys itself after 3
/// seconds.
/// </summary>
public class FlyBullet : MonoBehaviour
{
    public float speed = 80.0f;
    public float acc = 20.0f;
    private float time;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        time += Time.deltaTime;
        transform.Translate(new Vector3(0, 0, speed * Time.deltaTime + time * acc), Space.Self);
        if (time > 3.0f)
            Destroy(this.gameObject);
	}
}
