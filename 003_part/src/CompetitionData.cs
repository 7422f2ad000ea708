/// <summary>
/// Competition state as received from the server.
/// </summary>
public class CompetitionData
{
    //活动id  服务器上的唯一标示
    public string id = "";

    //活动标题 
    public string title = "";

    //个人排名信息
    public AldeniaUserInfo mRankInfo;

    //其他人的排名信息
    public AldeniaUserInfo[] otherRankInfos;

    //剩余时间
    public int overTime = 0;

    //图片下载地址
    public string imgURL = "";
   
}
