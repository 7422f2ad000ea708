/*
 * Chest panel that resets on enable: it clears the opened flag, shows the light, places the chest
 * at a fixed position playing "piaofu", and hides every drop item and the text. OpenBox passes
 * this object to ItemDropMgr as the IOpenBox, and SendCardToServer reports false to
 * ItemDropMgr.ServerCallback.
 */
using UnityEngine;
using BearGame;
using LitJson;

public class DropBoxUI : MonoBehaviour, IOpenBox
{
	//打开开后的掉落展示
	public GameObject[] itemList;

	public GameObject baoxiang; 
	public Animation baoxiangAni;
    public UILabel awardInfo;	//游戏中奖励信息
	public GameObject light;
	public TextMesh textMesh;
	
	bool isOpen = false;
	
	void OnEnable()
	{
		isOpen = false;
		light.SetActive(true);

		baoxiang.SetActive(true);
		baoxiang.transform.localPosition = new Vector3(0, -34.99848f, 0);
		baoxiangAni.Play("piaofu");

		for(int i=0; i<itemList.Length; i++)
		{
			itemList[i].SetActiveRecursively(false);

		}
		textMesh.text = "";
	}
	
	void Update()
	{
	}
	
	void OpenBox()
	{
		isOpen = true;
		ItemDropMgr.OpenBox(this);
	}

	//==========IOpenBox==========
	public void SendCardToServer()
	{
        ItemDropMgr.ServerCallback(false);
	}

    public void ShowAnim(int[][] iconArr, string[] tipArr)
    {
    }
	//==========IOpenBox==========	
}
