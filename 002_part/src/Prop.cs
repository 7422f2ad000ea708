/*
 * A pickup that, when a collider tagged Player enters its trigger, reports its PropType to the
 * game manager and destroys itself.
 */
using GameUtil;
using UnityEngine;

/**
 * 关卡中可捡取的道具，比如能量星、强化罐等
 */
public class Prop : MonoBehaviour
{

    public PropType type;

    void Start()
    {

    }

    void Update()
    {

    }

    /**
     * 被小熊撞了之后的效果，销毁道具，给小熊加属性
     */
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            BearGameManager.getInstance().mInf.GetProp(type);
            Destroy(gameObject);
        }
    }
}
