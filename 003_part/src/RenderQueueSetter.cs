/*
 * Sets renderQueue on the renderer's material at Awake and again whenever the value changes. Spine
 * objects use the shared material, so every user of it changes; others get their own material
 * copy.
 */
using UnityEngine;

public class RenderQueueSetter : MonoBehaviour {
    public bool isSpine = false;
    public int renderQueue = 3100;
    //上一次的渲染队列层
    private int PrerenderQueue;

    //设置材质球的RenderQueue值
    public void Awake()
    {

        PrerenderQueue = renderQueue;

        if (isSpine)
            gameObject.renderer.sharedMaterial.renderQueue = renderQueue;
        else
            gameObject.renderer.material.renderQueue = renderQueue;


    }

    private void Update()
    {
        if (PrerenderQueue == renderQueue) return;
        PrerenderQueue = renderQueue;

        if (isSpine)
            gameObject.renderer.sharedMaterial.renderQueue = renderQueue;
        else
            gameObject.renderer.material.renderQueue = renderQueue;
    }
}
