using UnityEngine;

public class NewFruitProps : MonoBehaviour {

	/// <summary>
	/// Numbering starts at 1, so the default value 0 matches no named fruit.
	/// </summary>
	public enum newFruitType{
		PineappleNew=1,//菠萝
		StrawBerryNew,//草莓
		OrangeNew,//橘子
	}
	
	public newFruitType type;
	public int getscore;
	
	void Enable (){
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnTriggerEnter(Collider other){
		
	}
}
