/*
 * Inspector-set row for one daily reward: its object, count label and icon sprite.
 */
using UnityEngine;

[System.Serializable]
public class VIPRewardItem
{
	public GameObject item;
	public UILabel number;
	public UISprite sprite;
}
