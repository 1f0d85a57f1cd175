/*
 * Reports whether the total of levels cleared across five game modes has reached the threshold
 * chosen by step.
 */
using UnityEngine;

public class StageAchievement : Achievement
{
	public int[] needStage;
	public int step;

	public override bool Condition()
	{
		int count = Game.instance.GetClearLevelCount (Game.GameMode.EASY);
		count += Game.instance.GetClearLevelCount (Game.GameMode.NORMAL);
		count += Game.instance.GetClearLevelCount (Game.GameMode.CHALLENGE);
		count += Game.instance.GetClearLevelCount (Game.GameMode.MASTER);
		count += Game.instance.GetClearLevelCount (Game.GameMode.MASTERS);
		// The threshold is needStage[step], so step must be a valid index; for example, needStage
		// {10, 50} with step 1 needs at least 50 cleared levels.
		if( needStage[step] <= count )
		{
			return true;
		}
		return false;
	}
}
