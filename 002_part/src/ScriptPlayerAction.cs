/*
 * When a collider tagged Player enters, the configured action is sent to PlayerControl.self or to
 * the guide, scene or map managers. param is passed to the actions that take one. There is no
 * latch, so every entry fires again.
 */
using UnityEngine;

public class ScriptPlayerAction : MonoBehaviour {
	public PlayerAction action;
	public int param = 0;
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			switch(action) {
				case PlayerAction.MoveLeft:
					PlayerControl.self.MoveLeft();
					break;
				case PlayerAction.MoveRight:
					PlayerControl.self.MoveRight();
					break;
				case PlayerAction.LockShift:
					PlayerControl.self.LockShift(param);
					break;
				case PlayerAction.DeletePath:
					PlayerControl.self.DeletePath(param);
					break;
				case PlayerAction.UnDeletePath:
					PlayerControl.self.UnDeletePath();
					break;
				case PlayerAction.UnlockShift:
					PlayerControl.self.UnlockShift();
					break;
				case PlayerAction.PlayAnim:

					break;
				case PlayerAction.StartBoss:
					PlayerControl.self.StartBoss(param);
					break;
				case PlayerAction.StartGuide:
					break;
				case PlayerAction.EndGuide:
					// Ending the guide hides its UI and clears its flag. It sets preLocation to
					// the current position before UnLockAction, and stores isGuide as 1 in
					// PlayerPrefs so the flag persists between sessions.
					BearGameManager.getInstance().mInf.SetIsGuideValue(false);
					BearGameManager.getInstance().mInf.GuideUIHide();
					PlayerControl.self.preLocation = PlayerControl.self.transform.position;
					PlayerPrefs.SetInt("isGuide", 1);
					PlayerControl.self.UnLockAction();
					break;
				case PlayerAction.HideStartUI:
					break;
				case PlayerAction.ShowStartUI:
					BearGameManager.getInstance().mInf.ShowStartGameUI();
					break;
				case PlayerAction.PauseGame:
					break;
				case PlayerAction.EndDriverTiger:
					PlayerControl.self.EndDriverTiger();
					break;
				case PlayerAction.LoadMap:
					SceneLoadManager.self.ChangeScene(param);
					break;
				case PlayerAction.AddTranslateMap:
					MapManager.self.AddTranslateMap(param);
					break;
				case PlayerAction.HideGuide:
					BearGameManager.getInstance().mInf.GuideUIHide();
					break;
			}
		}
	}
}
