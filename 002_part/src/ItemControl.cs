/*
 * Base for items that move along their forward axis near the player. Awake stores the spawn pose;
 * OnEnable and Reset restore it and mark the item active. UpdateItem, called from Update or from
 * subclasses, moves the item during START.
 */
using UnityEngine;

public class ItemControl : MonoBehaviour
{
    public int distance = 300;
    public float speed = 20;
    private Vector3 initLocation;
    private Quaternion initRot;
    protected bool active = false;
    // Use this for initialization
    void Awake()
    {
        initLocation = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        initRot = Quaternion.Euler(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z);
    }
    void Start()
    {

    }
    void OnEnable()
    {
        Reset();
    }
    public void Reset()
    {
        transform.localPosition = initLocation;
        transform.localRotation = initRot;
        active = true;
    }
    // Update is called once per frame
    void Update()
    {
        UpdateItem();
    }

    public void UpdateItem()
    {
        // Movement needs both the START state and the active flag, and only happens within
        // distance of the player.
        if ((Master.gameState == GameState.START) && active)
        {
            float dist = Vector3.Distance(transform.position, PlayerControl.self.transform.position);
            if (dist < distance)
            {
                // Translate works in world space along the local forward vector, so speed 20 moves
                // 20 units per second whatever the frame rate.
                transform.Translate(speed * transform.forward * Time.deltaTime, Space.World);
                // A positive dot product means the item is already past the player along its own
                // forward axis. When distance is above 300, this clears active and stops movement
                // until Reset.
                if (Vector3.Dot(transform.position - PlayerControl.self.transform.position, transform.forward) > 0 && distance > 300)
                {
                    active = false;
                }
            }
        }
    }

}
