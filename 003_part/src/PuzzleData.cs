/*
 * Tracks how many pieces of each of four puzzle parts the player owns for one PuzzleType. Init
 * loads them from PlayerPrefs, stored as underscore-joined counts, and Save writes them back. A
 * full set needs one of each part, so canFixNum is the smallest count.
 */
using UnityEngine;
using System;
//拼图数据
public class PuzzleData  {

	//拼图来源总共有四种类型
	public int MaxType = 4;
	private int[] puzzleNums;
	public PuzzleType type;
	public void Init(PuzzleType type){
		this.type = type;
		//获取本地拼图数据
		string result =PlayerPrefs.GetString ("Puzzle"+type, "0_0_0_0");
		string[] array = result.Split('_');
		// Reuses the array across repeated Init calls; a stored string with fewer than MaxType
		// fields would leave array[i] out of range.
		if(puzzleNums==null)puzzleNums = new int[MaxType];
		int res = 0;
		for (int i = 0; i < MaxType; i++) {
			if(int.TryParse(array[i],out res))
			{
				puzzleNums[i] = res;
			}
			else{
				puzzleNums[i] = 0;
			}
		}


	}

	//增加某个type的拼图
	public void AddPuzzleByType(int type){
		puzzleNums[type]++;
		Save ();
	}

	//可以兑换的拼图套数
	public int canFixNum(){
		int min = puzzleNums[0];
		for (int i = 1; i < MaxType; i++) {
			if(puzzleNums[i]<min)min=puzzleNums[i];
		}

		return min;
	}

	//消耗拼图
	public void ChargePuzzle(){
		// Takes one of each part only when a full set exists; these changes stay in memory until
		// Save runs.
		if (canFixNum () > 0) {
			for(int i = 0;i<MaxType;i++){
				puzzleNums[i]--;
			}
		}
	}

	public void Save(){
		string val = "";
		for (int i = 0; i < MaxType-1; i++) {
			val += puzzleNums[i]+"_";
		}
		val+=puzzleNums[MaxType-1];
		PlayerPrefs.SetString ("Puzzle"+type,val);
	}

	public int GetPuzzleNum(int id){
		return puzzleNums[id];
	}
}
