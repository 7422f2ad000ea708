/*
 * Data holder for one leaderboard row. The score is kept as text, defaulting to "0", next to an
 * integer rank.
 */
using UnityEngine;

public class UserInfo360
{
    public string nickName = "";
    public string userName = "";
    public string userId = "";
    public string userAvatar = "";
    public string score = "0";
    public int rank = 0;
    public bool mySelf = false;
}
