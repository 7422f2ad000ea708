/*
 * One leaderboard row. Null name or score is shown as empty text. Ranks 1 to 3 show a medal sprite
 * and hide the rank number; other ranks show the number on the "TNMlittleRound" sprite.
 */
using UnityEngine;

public class CompetitionItem : MonoBehaviour {
    public UILabel rankLabel;
    public UILabel nameLabel;
    public UILabel scoreLabel;
    public UISprite rankSP;
    public void setData(AldeniaUserInfo data)
    {
        rankLabel.text = data.rank+"";
        nameLabel.text = data.nickName == null ? "" : data.nickName;
        scoreLabel.text = data.score == null ? "" : data.score;
        rankSP.spriteName = getRankSprite(data.rank);
    }

    /// <summary>
    /// Also sets the rank label's visibility: it is hidden first and shown again only when the rank
    /// is not 1, 2 or 3.
    /// </summary>
    private string getRankSprite(int rank)
    {
        rankLabel.gameObject.SetActive(false);

        if (rank == 1)
            return "gold";
        else if (rank == 2)
            return "silver";
        else if (rank == 3)
            return "bronze";
        else
            rankLabel.gameObject.SetActive(true);

        return "TNMlittleRound";


    }
}
