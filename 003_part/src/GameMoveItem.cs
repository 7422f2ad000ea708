/*
 * Sets the sprite from a 1-based id and tweens the object from the origin to a fixed target, and
 * onFinishedMove destroys the object.
 */
using UnityEngine;

public class GameMoveItem : MonoBehaviour {
	
	private string[] itemSpriteNames = {"caomei","putao","muer","hongbao"};
	public Vector3 start;
	public Vector3 end;
	public void StatMove(int id){
		
		Debug.Log("moveitem id ----------:"+id);
		
		UISprite item_sprite = this.gameObject.GetComponent<UISprite>();//设置图标
		// Id 1 gives "caomei" and id 4 gives "hongbao"; any id outside 1–4 throws.
		item_sprite.spriteName = itemSpriteNames[id-1];
		
		tPos.enabled = true;

		tPos.ResetToBeginning();
		// Id 4 moves to a different target from the other ids.
		if(id == 4){
						tPos.from = new Vector3 (0, 0, 0);
						tPos.to = new Vector3 (300, 450, 0);
				} else {
						tPos.from = new Vector3 (0, 0, 0);
						tPos.to = new Vector3 (200, 580, 0);
				}
		tPos.PlayForward ();
			
	}
	
	public TweenPosition tPos;
	
	public void onFinishedMove(){
		
		DestroyImmediate(this.gameObject);
	}
}
