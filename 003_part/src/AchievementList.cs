/*
 * Scrolls a list vertically by dragging. OnDrag moves a target height, and Update eases the
 * transform a tenth of the remaining gap toward it each frame. Update also calls OnPress(false)
 * every frame, which pulls the target back inside 0 to maxHeight minus 325. generalCollider must
 * run first, because it adds the collider and sets maxHeight.
 */
using UnityEngine;

public class AchievementList : MonoBehaviour
{
  
    private Transform _trans;
    float maxHeight = 0;
    private bool isFixed = false;
    Vector3 targetPos = new Vector3(1,1,-50 );
    void Awake()
    {
        _trans = transform;
    }

    public void generalCollider(float height)
    {
        maxHeight = height;
        gameObject.AddComponent<BoxCollider>();
        gameObject.GetComponent<BoxCollider>().size = new Vector3(720, maxHeight, 1);
        gameObject.GetComponent<BoxCollider>().center = new Vector3(0, -maxHeight * 0.5f, 0);
    }
    void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
            if (_trans.localPosition.y < 0)
            {
                targetPos.y = 0;
            }
            else if(_trans.localPosition.y >maxHeight-325)
            {
                // Example: with maxHeight 1000 the upper bound is 675, so a list dragged to y 800
                // is eased back to 675.
                targetPos.y = maxHeight-325;
            }
          }
    }
    void Update()
    {
        _trans.localPosition = _trans.localPosition + (targetPos - _trans.localPosition) * 0.1f;
        OnPress(false);
    }
    void OnDrag(Vector2 delta)
    {
        Vector3 targetPos = this.targetPos;
        targetPos.y += delta.y;
        this.targetPos = targetPos;
    }
}
