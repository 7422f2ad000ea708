/*
 * A leaderboard row that finds its rank, name and score labels and its avatar among its children
 * in Awake, fills in placeholders, and shows the rank number passed to init; a coroutine can load
 * the avatar texture from a URL.
 */
using UnityEngine; 
using System.Collections; 

public class ListView360Item : MonoBehaviour {
    
    GameObject avatar; 
    UILabel nameLabel; 
    UILabel scoreLabel; 
    UILabel rankLabel; 
    UISprite bg; 

    public int id = -1;
    public bool userRank = false;

    public void refesh()
    {
    }
    /// <summary>
    /// Run as a coroutine: it waits for the download to finish before putting the downloaded
    /// texture on the avatar's material.
    /// </summary>
    IEnumerator loadAvatar(string avatarURL)
    {
        WWW www = new WWW(avatarURL);
        yield return www;
        avatar.renderer.material.mainTexture = www.texture;
    }

    public void init(int _id)
    {
        id = _id;

        // If Awake has not run yet the label is still null, and Awake writes the rank from id
        // instead.
        if (rankLabel != null)
            rankLabel.text = ""+id;

    }
    void Awake() {

        rankLabel = ((GameObject)transform.FindChild("rankLabel").gameObject).GetComponent<UILabel>();
        nameLabel = ((GameObject)transform.FindChild("nameLabel").gameObject).GetComponent<UILabel>();
        scoreLabel = ((GameObject)transform.FindChild("scoreLabel").gameObject).GetComponent<UILabel>();
        avatar = (GameObject)transform.FindChild("avatar").gameObject;
        //字体清晰化
        //处理断层
        rankLabel.effectStyle = UILabel.Effect.None;
        nameLabel.effectStyle = UILabel.Effect.None;
        scoreLabel.effectStyle = UILabel.Effect.None;
        nameLabel.transform.localScale = new Vector3(22, 22, 1);
        scoreLabel.transform.localScale = new Vector3(22, 22, 1);
        nameLabel.text = "--";
        scoreLabel.text = "--";

        if (id != -1)
            rankLabel.text = "" + id;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
