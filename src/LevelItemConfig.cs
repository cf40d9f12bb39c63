/*
 * Holds the fixed table of how many items from each logic tier an AI opponent carries at each
 * level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Lean.Pool;

public class LevelItemConfig
{
	/// <summary>
	/// Indexed by level 0..27 and read with a clamped index in EnemyInfoRandom. Levels 0 to 4 carry
	/// 1 to 5 tier-0 items; from level 5 on, every row totals six items and shifts from tier 0
	/// toward tier 3 as the level rises. Fields left out of an initializer default to 0.
	/// </summary>
	public static List<AiLevelBundle> bundles = new List<AiLevelBundle> (){
		new AiLevelBundle(){level0 = 1},//0
		new AiLevelBundle(){level0 = 2},//1
		new AiLevelBundle(){level0 = 3},//2
		new AiLevelBundle(){level0 = 4},//3
		new AiLevelBundle(){level0 = 5},//4
		new AiLevelBundle(){level0 = 6},//5
		new AiLevelBundle(){level0 = 5, level1 = 1},//6
		new AiLevelBundle(){level0 = 4, level1 = 2},//7
		new AiLevelBundle(){level0 = 3, level1 = 3},//8
		new AiLevelBundle(){level0 = 2, level1 = 4},//9
		new AiLevelBundle(){level0 = 1, level1 = 5},//10
		new AiLevelBundle(){level1 = 6},//11
		new AiLevelBundle(){level1 = 5, level2 = 1},//12
		new AiLevelBundle(){level0 = 1, level1 = 3, level2 = 2},//13
		new AiLevelBundle(){level0 = 2, level1 = 2, level2 = 2},//14
		new AiLevelBundle(){level1 = 4, level2 = 2},//15
		new AiLevelBundle(){level1 = 4, level2 = 1, level3 = 1},//16
		new AiLevelBundle(){level1 = 3, level2 = 2, level3 = 1},//17
		new AiLevelBundle(){level1 = 2, level2 = 3, level3 = 1},//18
		new AiLevelBundle(){level1 = 1, level2 = 4, level3 = 1},//19
		new AiLevelBundle(){level1 = 1, level2 = 3, level3 = 2},//20
		new AiLevelBundle(){level1 = 0, level2 = 4, level3 = 2},//21
		new AiLevelBundle(){level1 = 1, level2 = 2, level3 = 3},//22
		new AiLevelBundle(){level1 = 1, level2 = 1, level3 = 4},//23
		new AiLevelBundle(){level1 = 1, level2 = 1, level3 = 4},//24
		new AiLevelBundle(){level1 = 0, level2 = 1, level3 = 5},//25
		new AiLevelBundle(){level3 = 6},//26
		new AiLevelBundle(){level3 = 6},//27
	};
}

/// <summary>
/// Item counts for tiers 0 to 3 at one level.
/// </summary>
public class AiLevelBundle 
{
	public int level0;
	public int level1;
	public int level2;
	public int level3;
}
