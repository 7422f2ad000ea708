/*
 * Plain data holders: an item ID with its count, and one user's score and rank entry.
 */
using UnityEngine;

public class GameItem{
	public int itemID;
	public int itemCount;
	public GameItem(int id=-1,int count=0){
		itemID = id;
		itemCount = count;
	}
}

public class AldeniaUserInfo{
    public string nickName = "--";
    public string userId = "";
    /// <summary>
    /// Score is stored as text rather than a number.
    /// </summary>
    public string score = "0";
    public int rank = 0;
    public bool mySelf = false;
}
