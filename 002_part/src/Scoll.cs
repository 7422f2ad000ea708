/*
 * Turns player input into gestures for PlayerControl while the game is running outside vs mode, or
 * during the guide. Keys A, W, S and D map to left, up, down and right. A single touch is anchored
 * at its first position; once it moves far enough, its direction picks one gesture, and further
 * movement is ignored until all fingers lift. Two left mouse clicks within half a second and 15
 * pixels stop the helmet hint and use the helmet prop.
 */
using UnityEngine;

public class Scoll : MonoBehaviour
{
    private Vector2 mouse = Vector2.zero;
    private Vector2 mouseUp = Vector2.up;
    private float angleValue = 0.7f;
    private float length = 20;
    private bool active = true;

    private float time = 0.5f;
    private float mDeltime = 0.0f;
    private int mCount = 0;
    private Vector2 beginPos;
    private Vector2 endPos;
    private bool isDoubleState = false;
	// Update is called once per frame
    void Update()
    {
        // Operator precedence makes this (running and not vs mode) or guide.
        if (Master.gameState == GameState.update && Master.gameMode != GameMode.vsmode
            || BearGameManager.getInstance().mInf.IsGuide())
        {
            if (IsDoubleKeyDown())
            {
                Debug.Log("doubleKeyDown true");
                BearGameManager.getInstance().mInf.StopHelmetHint();
                BearGameManager.getInstance().mInf.UseHelmetProp();
            }

            if (Input.GetKeyDown(KeyCode.A))
            {
                PlayerControl.self.SetGestureId(Gesture.Left);
            }//向左滑动
            else if (Input.GetKeyDown(KeyCode.W))
            {
                PlayerControl.self.SetGestureId(Gesture.Up);
            }//向上滑动
            else if (Input.GetKeyDown(KeyCode.S))
            {
                PlayerControl.self.SetGestureId(Gesture.Down);
            }//向下滑动
            else if (Input.GetKeyDown(KeyCode.D))
            {
                PlayerControl.self.SetGestureId(Gesture.Right);
            }
            int Count = Input.touchCount;
            // With no touches the anchor is cleared and detection re-armed for the next swipe.
            if (Count == 0)
            {
                mouse = Vector2.zero;
                active = true;
                return;
            }
            if (Count == 1 && active)
            {
                Touch t = Input.GetTouch(0);
                // A zero mouse value means no anchor yet, so the first frame of a touch only
                // records where it began.
                if (mouse != Vector2.zero)
                {
                    Vector2 currPos = t.position;
                    // Cosine between the up axis and the swipe direction: 0.7 or more (within
                    // about 45 degrees of up) counts as up, -0.7 or less as down, anything between
                    // as horizontal.
                    float lerpX = Vector2.Dot(mouseUp, (currPos - mouse).normalized);
                    if (lerpX >= angleValue)
                    {
                        // The swipe still needs 20 pixels of travel; from (100,100) to (105,130)
                        // the dot is about 0.99 and the rise is 30, so Up fires.
                        if (currPos.y - mouse.y >= length)
                        {
                            PlayerControl.self.SetGestureId(Gesture.Up);
                            // Clearing active makes one swipe produce only one gesture.
                            active = false;
                        }
                    }
                    //向下滑动
                    else if (lerpX <= -angleValue)
                    {
                        if (mouse.y - currPos.y >= length)
                        {
                            PlayerControl.self.SetGestureId(Gesture.Down);
                            active = false;
                        }
                    }
                    //左右滑动
                    else if (lerpX > -angleValue && lerpX < angleValue)
                    {
                        if (mouse.x - currPos.x >= length)
                        {
                            PlayerControl.self.SetGestureId(Gesture.Left);
                            active = false;
                        }
                        else if (currPos.x - mouse.x >= length)
                        {
                            PlayerControl.self.SetGestureId(Gesture.Right);
                            active = false;
                        }
                    }
                }
                else
                {
                    mouse = t.position;
                }
            }
            else { }
        }
	}
    private bool IsDoubleKeyDown()
    {
        // Outside a pending round the counters reset, so every round starts fresh.
        if (!isDoubleState)
        {
            time = 0.5f;
            mDeltime = 0;
            mCount = 0;
            beginPos = Vector2.zero; 
            endPos = Vector2.zero;
        }

        // Counts time since the round began; each frame outside a pending round restarts it from
        // this frame.
        mDeltime += Time.deltaTime;
        if (Input.GetMouseButtonDown(0))
        {
            if (mCount == 0)
            {
                beginPos = Input.mousePosition;
                mCount++;
            }
            else if (mCount == 1)
            {
                endPos = Input.mousePosition;
                mCount++;
            }
        }
        // Two clicks inside 0.5 seconds count as a double only if they lie within 15 pixels of
        // each other on both axes.
        if (mCount == 2 && mDeltime < time)
        {
            if (Mathf.Abs(endPos.x - beginPos.x) < 15 && 
                Mathf.Abs(endPos.y - beginPos.y) < 15)
            {
                isDoubleState = false;
                return true;
            }
            isDoubleState = false;
            return false;
        }
        else if (mCount == 1 && mDeltime < time)
        {
            // One click inside the window keeps the round open into the next frame.
            isDoubleState = true;
            return false;
        }
        else
        {
            // The window has expired or no click came, so the round ends.
            isDoubleState = false;
            return false;
        }
    }
}
