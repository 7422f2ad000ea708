/*
 * Loading screen that starts an async load of scene index 1 on Start and shows its progress on the
 * slider each frame.
 */
using UnityEngine;
using System.Collections;

public class LoadingUI : MonoBehaviour
{
    public UISlider progressBar;

    public static LoadingUI self = null;
    private AsyncOperation async = null;

    private float uptime;

    private void Awake()
    {
        self = this;
    }

    //Use this for initialization
    private void Start()
    {
        SetProgress( 0.01f );
        uptime = 0;
        StartCoroutine( loadScene() );
    }

    IEnumerator loadScene()
    {
        async = UnityEngine.Application.LoadLevelAsync( 1 );
        
        yield return async;
    }

    //Update is called once per frame
    void Update()
    {
        uptime += Time.deltaTime * 0.1f;
        // async is set before the first Update because StartCoroutine runs loadScene up to its
        // first yield; the 0.3 factor caps the bar at 0.3 while loading.
        SetProgress( async.progress * 0.3f );
    }

    public void SetProgress( float p )
    {
        progressBar.value = p;
    }
}
