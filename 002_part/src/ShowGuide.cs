/*
 * Runs a tutorial step. When the player enters the trigger, it shows or hides a guide prompt based
 * on type and on how curPath compares with targetPath, and records a respawn point. After that, on
 * each frame where the state is update and the pause UI is hidden, it waits for the expected
 * gesture (or the helmet, for PuHu), then unlocks the player's actions and hides the guide.
 */
using UnityEngine;

public class ShowGuide : MonoBehaviour
{
    public Gesture gestrue;
    public int targetPath = 0;
    public int type = 0;
    private bool isActive = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Checks only after the trigger fired, while the pause UI is hidden and the game state is
        // update.
        if (isActive && !BearGameManager.getInstance().mInf.PauseUIActiveSelf() && Master.gameState == GameState.update)
        {
            // For PuHu, wearing the helmet completes the step instead of a gesture.
            if (gestrue == Gesture.PuHu && BearGameManager.getInstance().mInf.IsHelmet())
            {
                PlayerControl.self.UnLockAction();
                Master.gameState = GameState.update;
                BearGameManager.getInstance().mInf.GuideUIHide();
                isActive = false;
            }
            else if (PlayerControl.self.GetGestureId() == gestrue)
            {
                PlayerControl.self.UnLockAction();
                Master.gameState = GameState.update;
                BearGameManager.getInstance().mInf.GuideUIHide();
                isActive = false;
            }
        }
        
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            isActive = true;
            // Type 1 steers the player toward targetPath: a higher curPath shows Left and a lower
            // one shows Right; for example, curPath 2 with targetPath 1 shows Left.
            if (type == 1)
            {
                if (PlayerControl.self.curPath > targetPath)
                {
                    BearGameManager.getInstance().mInf.GuideUIShow(Gesture.Left);
                }
                else if (PlayerControl.self.curPath < targetPath)
                {
                    BearGameManager.getInstance().mInf.GuideUIShow(Gesture.Right);
                }
                else
                {
                    BearGameManager.getInstance().mInf.GuideUIHide();
                }

                 BearGameManager.getInstance().mInf.GuideUISetData(type, targetPath);
            }
            else if (type == 2)
            {
                // Type 2 shows the gesture only on targetPath; type 3 does the same without
                // GuideUISetData, and type 4 shows it on every other path.
                if (PlayerControl.self.curPath == targetPath)
                    BearGameManager.getInstance().mInf.GuideUIShow(gestrue);
                else
                    BearGameManager.getInstance().mInf.GuideUIHide();

                BearGameManager.getInstance().mInf.GuideUISetData(type, targetPath);
            }
            else if (type == 3)
            {
                if (PlayerControl.self.curPath == targetPath)
                    BearGameManager.getInstance().mInf.GuideUIShow(gestrue);
                else
                    BearGameManager.getInstance().mInf.GuideUIHide();
                //窗子引导条件 下方窗子
            }
            else if (type == 4)
            {
                if (PlayerControl.self.curPath != targetPath)
                    BearGameManager.getInstance().mInf.GuideUIShow(gestrue);
                else
                    BearGameManager.getInstance().mInf.GuideUIHide();
                //窗子引导条件 上方窗子
            }
            else
                BearGameManager.getInstance().mInf.GuideUIShow(gestrue);

            //设置复活点
            PlayerControl.self.surrectionPoint = PlayerControl.self.transform.position - new Vector3(0, 0, 10f);
            // The respawn point is 10 units back along world z from the current position, on the
            // current path.
            PlayerControl.self.surrectionPath = PlayerControl.self.curPath;
        }
    }
}
