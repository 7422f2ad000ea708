/*
 * Helmet purchase panel shown during play: each offer spends diamonds for helmets, then closes the
 * panel and sets the game state back to playing. If the player lacks the diamonds, the panel stays
 * open and nothing changes. The diamond label is refreshed every frame.
 */
using UnityEngine;

public class BuyHelmetUI : MonoBehaviour {
    public UILabel diamondNum;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        diamondNum.text = PlayerData.Diamond.ToString();
	}

    /// <summary>
    /// Three offers: 20 diamonds for 1 helmet, 80 for 6, and 300 for 35. Only the largest also
    /// calls PropManager.BuyHelmet.
    /// </summary>
    void OnBuy1()
    {
        if (PlayerData.Diamond >= 20)
        {
            PlayerData.self.AddDiamond(-20);
            PlayerData.self.AddItem(ItemType.HELMET, 1);
            UIManager.self.ShowPanel(gameObject, false);
            Master.gameState = GameState.GAME_PLAYING;
        }
        
    }

    void OnBuy5()
    {
        if (PlayerData.Diamond >= 80)
        {
            PlayerData.self.AddDiamond(-80);
            PlayerData.self.AddItem(ItemType.HELMET, 6);
            UIManager.self.ShowPanel(gameObject, false);
            Master.gameState = GameState.GAME_PLAYING;
        }
        
    }

    void OnBuy25()
    {
        if (PlayerData.Diamond >= 300)
        {
            PlayerData.self.AddDiamond(-300);
            PlayerData.self.AddItem(ItemType.HELMET, 35);
            PropManager.self.BuyHelmet();
            UIManager.self.ShowPanel(gameObject, false);
            Master.gameState = GameState.GAME_PLAYING;
        }
        
    }

    /// <summary>
    /// Cancelling also resumes play, so each way out of the panel restores GAME_PLAYING.
    /// </summary>
    void OnCancel()
    {
        UIManager.self.ShowPanel(gameObject, false);
        Master.gameState = GameState.GAME_PLAYING;
    }

    void OnAddDiamond()
    {
        

    }
}
