/*
 * Holds one reward entry: an id string and a count. A fixed table of known ids fills the sprite
 * name and display name; any other id leaves both null.
 */
using UnityEngine;

public class Item
{
	public string id;
	public int count;
	public string spriteName;
	public string name;
	public Item (string id,int count)
	{
		this.id = id;
		this.count = count;
		switch (id) {
		case "2":
			spriteName = "201406191623";
			name = "金币";
			break;
		case "3":
			spriteName = "201406191621";
			name = "钻石";
			break;
		case "1_1":
			spriteName = "201406191640";
			name = "安全帽";
			break;
		case "1_2":
			spriteName = "201406191634";
			name = "吸铁石";
			break;
		case "1_4":
			spriteName = "DD";
			name = "双倍金币";
			break;
		}
	}

}
