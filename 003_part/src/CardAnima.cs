using System;
using UnityEngine;

/// <summary>
/// The flip of one card (next to CardItemUI). startIntro waits timeToShow seconds, then turns the
/// card edge-on (half 1: the face is swapped there) and back flat (half 2: the flip is done),
/// telling each half to the event set with SetHalfEvent. startOutro turns it over the same way
/// without telling anyone. It runs only while enabled.
/// </summary>
public class CardAnima : MonoBehaviour
{
    /// <summary>
    /// Seconds to wait after startIntro before the flip begins.
    /// </summary>
    public float timeToShow = 0;
    /// <summary>
    /// Seconds each half of the flip takes.
    /// </summary>
    public float halfTime = 0.2f;

    private Action<int> onHalf = null;
    private float waitLeft = 0;
    private float timer = 0;
    private int halves = 0;
    private bool isIntro = false;
    private bool running = false;

    public void SetHalfEvent(Action<int> callback)
    {
        onHalf = callback;
    }

    /// <summary>
    /// Stops the flip and lays the card flat.
    /// </summary>
    public void reset()
    {
        waitLeft = 0;
        timer = 0;
        halves = 0;
        running = false;
        transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Starts the flip that shows the face; noWait skips the timeToShow wait.
    /// </summary>
    public void startIntro(bool noWait)
    {
        Begin(true, noWait ? 0 : timeToShow);
    }

    /// <summary>
    /// Turns the card over again, with no half events.
    /// </summary>
    public void startOutro()
    {
        Begin(false, 0);
    }

    void Begin(bool intro, float wait)
    {
        reset();
        isIntro = intro;
        waitLeft = wait;
        running = true;
        enabled = true;
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        if (waitLeft > 0)
        {
            waitLeft -= Time.deltaTime;
            return;
        }
        timer += Time.deltaTime;
        float t = Mathf.Clamp01(timer / halfTime);
        // Half 1 turns 0 -> 90 degrees, half 2 turns 90 -> 0.
        float angle = halves == 0 ? 90f * t : 90f * (1f - t);
        transform.localEulerAngles = new Vector3(0, angle, 0);
        if (t < 1f)
        {
            return;
        }
        halves++;
        timer = 0;
        if (halves >= 2)
        {
            running = false;
            enabled = false;
        }
        if (isIntro && onHalf != null)
        {
            onHalf(halves);
        }
    }
}
