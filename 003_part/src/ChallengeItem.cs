/*
 * Fills one row of the challenge leaderboard from a ChallengeUserInfo and the local player's own
 * entry. Awake caches the rank, name and score labels by child name. refresh then picks a
 * portrait, shows a medal for ranks 1–3 or the numeric rank otherwise, and highlights the player's
 * own row.
 */
using UnityEngine;

public class ChallengeItem : MonoBehaviour
{

    Transform _trans;
    UILabel rankLabel;
    public GameObject rank1;
    public GameObject rank2;
    public GameObject rank3;
    public GameObject rankBack;
    public UISprite backGround;
    UILabel nameLabel;
    UILabel numLabel;

    // Use this for initialization
    void Awake()
    {
        _trans = this.transform;
        // FindChild matches these exact child names, so renaming a child in the prefab breaks
        // Awake.
        rankLabel = _trans.FindChild("RankLabel").GetComponent<UILabel>();
        nameLabel = _trans.FindChild("NameLabel").GetComponent<UILabel>();
        numLabel = _trans.FindChild("NumLabel").GetComponent<UILabel>();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void refresh(ChallengeUserInfo challengeInfo, ChallengeUserInfo mchallengeInfo)
    {
        if (challengeInfo == null) return;
        if (mchallengeInfo == null) return;

        Texture2D portraitImage;

        // The row whose rank equals the local player's rank uses the player's own portrait.
        if (challengeInfo.rank == mchallengeInfo.rank)
        {
            portraitImage = Resources.Load("Portrait/" + ChallengeManger.self.MyPortrait, typeof(Texture2D)) as Texture2D;
        }
        else
        {
            // Other users keep a portrait number saved under the sign type number followed by the
            // user id. A saved value of 0 means none has been assigned yet.
            int temp = PlayerPrefs.GetInt(((int)ChallengeManger.self.enterSignType).ToString() + challengeInfo.userId, 0);
            if (temp == 0)
            {
                // The int overload of Random.Range excludes its maximum, so this picks a portrait
                // from 1 to 6, and AddUids records the choice.
                temp = Random.Range(1, 7);
                ChallengeManger.self.AddUids(challengeInfo.userId, temp, ChallengeManger.self.enterSignType);
            }
            portraitImage = Resources.Load("Portrait/portrait" + temp, typeof(Texture2D)) as Texture2D;
        }

        _trans.GetComponent<ImageLoader>().ImageLoad(portraitImage);

        // Ranks 1, 2 and 3 each show their own medal object with the numeric label hidden. Any
        // other rank shows the number, and rankBack is visible in every case.
        if (challengeInfo.rank == 1)
        {
            rank1.SetActive(true);
            rankBack.SetActive(true);
            rank2.SetActive(false);
            rank3.SetActive(false);
            rankLabel.gameObject.SetActive(false);
        }
        else if (challengeInfo.rank == 2)
        {
            rank2.SetActive(true);
            rankBack.SetActive(true);
            rank1.SetActive(false);
            rank3.SetActive(false);
            rankLabel.gameObject.SetActive(false);
        }
        else if (challengeInfo.rank == 3)
        {
            rank3.SetActive(true);
            rankBack.SetActive(true);
            rank1.SetActive(false);
            rank2.SetActive(false);
            rankLabel.gameObject.SetActive(false);
        }
        else
        {
            rankLabel.gameObject.SetActive(true);
            rankLabel.text = challengeInfo.rank + "";
            rank1.SetActive(false);
            rank2.SetActive(false);
            rank3.SetActive(false);
            rankBack.SetActive(true);
        }

        nameLabel.text = challengeInfo.nickName ?? "";
        numLabel.text = challengeInfo.score ?? "";
        if (challengeInfo.mySelf)
        {
            // The player's own row is tinted orange (248, 138, 0 over 255). Every other row is set
            // back to white, which clears any tint left from earlier use.
            backGround.color = new Color(248f / 255f, 138f / 255f, 0f);
        }
        else
        {
            backGround.color = Color.white;
        }
    }
}
