/*
 * Loops idle animations by cross-fading to ani1 with a 30% chance or to ani2 otherwise, waiting
 * out the clip's length before the next pick. isPlayAnim stops Update from starting another
 * coroutine in the meantime.
 */
using UnityEngine;
using System.Collections;

public class RandomAniControl : MonoBehaviour {
	
	public string ani1="Idle1";
	public string ani2="Idle2";
	
	private bool isPlayAnim;
	
	void Update(){
		
		if(!isPlayAnim){
			isPlayAnim=true;
			StartCoroutine("PlayAnim");
		}
	}
	
	IEnumerator PlayAnim(){
		if(Random.Range(0,100) < 30){
				animation.CrossFade(ani1);
				
				yield return new WaitForSeconds(animation[ani1].length);
				isPlayAnim=false;
		}else{
				animation.CrossFade(ani2);
				yield return new WaitForSeconds(animation[ani2].length);
				
				isPlayAnim=false;
		}
	}
}
