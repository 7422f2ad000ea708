/*
 * Holds the loading screen's progress bar and exposes the most recently awoken instance through
 * self, so other code can set its progress.
 */
using UnityEngine;

public class MapLoading : MonoBehaviour
{
    public UISlider progressBar;
    public static MapLoading self;
    public UISprite wawaSprite;
    public int wawaNum = 6;
    public int num = 0;
    public float waitTime = 0.04f;
    private float time = 0;
    public string[] names = new string[] { "loading1", "loading2", "loading3", "loading4", "loading5", "loading6" };

    void Awake()
    {
        self = this;
    }
    public void SetProgress(float p)
    {
        // p is written straight to the slider value, which runs from 0 to 1.
        progressBar.value = p;
    }
}
