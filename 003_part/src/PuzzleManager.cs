/*
 * Tracks puzzle progress and at most one puzzle piece awarded per game. Awake publishes self and
 * builds one PuzzleData for each of the MaxPuzzle puzzle types. isCreatePuzzle decides whether a
 * piece drops this game. AddPuzzle picks the piece and records it in awardPuzzleId, which
 * GetPuzzleName maps to an entry of puzzleNames. ClearData resets that id to -1 for the next game.
 */
using UnityEngine;
using System;
using BearCommon;

/// 拼图数据管理类
public class PuzzleManager : MonoBehaviour
{	
	//拼图图片
	public GameObject puzzle;
	public static PuzzleManager self;
	//拼图场景
    public PuzzleData[] puzzleDatas;
	//最大拼图块数
    public int MaxPuzzle = 6;
	//本局游戏奖励的拼图
	public int awardPuzzleId = -1;
	/// <summary>
	/// 关联资源WZLevel中NGUI组件的name(不可随便修改)
	/// </summary>
	public string[] puzzleNames = { 
		"6016", "6017", "6018", "6019",
		"6020", "6021", "6022", "6023",
		"6024", "6025", "6026", "6027",
		"6035", "6036", "6037", "6038"};

	void Awake()
    {
        self = this;
        Init();
    }
	
	/// 重置本局游戏的结果
	public void ClearData()
    {
	    // -1 means no piece has been awarded yet. Both isCreatePuzzle and AddPuzzle rely on this
	    // value to allow another award.
	    awardPuzzleId = -1;
	}
	
	//初始化拼图场景状态
	void Init()
    {
        puzzleDatas = new PuzzleData[MaxPuzzle];
        for (int i = 0; i < MaxPuzzle; i++)
        {
            puzzleDatas[i] = new PuzzleData();
            puzzleDatas[i].Init((PuzzleType)i);
        }
    }

	void Update()
    {
    }
	
	/// 判断本局是否产生拼图碎片
	public bool isCreatePuzzle()
    {
        // Needs more than 10 maps played and no piece awarded yet. The roll of 0 to 99 passes on 0
        // to 5, which is 6 values out of 100.
        if (BearUIManager.getInstance().mInf.GetTotalMapCount() > 10 && awardPuzzleId < 0 && UnityEngine.Random.Range(0, 100) <= 5)//2013.8.22 修改为随机概率5%
        {// 游戏第十次开始正常随机出碎片
            return true;
        }
        return false;
    }
	/// 	创建获得一个随机的拼图碎片
	public void AddPuzzle()
    {
        if (awardPuzzleId < 0)
        {
            // With 16 names and MaxPuzzle 6, this picks a type from 0 to 3. Worked example: type 2
            // and piece 3 give id 11, which is "6027".
            int puzzleType = UnityEngine.Random.Range(0, Mathf.Min(MaxPuzzle, puzzleNames.Length / 4));
            int piece = UnityEngine.Random.Range(0, 4);
            // Each puzzle has 4 pieces, so ids stay within the name table.
            awardPuzzleId = puzzleType * 4 + piece;
            puzzleDatas[puzzleType].AddPuzzleByType(piece);
        }
    }
	public PuzzleData GetPuzzleData(PuzzleType type)
    {
       return puzzleDatas[(int)type];
    }
	/// 获得该碎纸屑在name属性中的字符串,拼图场景
	public string GetPuzzleName()
    {
	    // Throws if awardPuzzleId is still -1, so call it only after AddPuzzle.
	    return puzzleNames[awardPuzzleId];
	}
}
