/*
 * Caches level assets loaded from Resources and holds the current level.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
	public static LevelInfo currentLevel;

	static List<LevelInfo> levelsR;
	public static List<LevelInfo> levels
	{
		get
		{
			if(levelsR == null)
			{
				levelsR = new List<LevelInfo>();
				LevelInfo[] levels = Resources.LoadAll<LevelInfo>("Levels");

				for (int i = 0; i < levels.Length;i++)
					levelsR.Add(levels[i]);
			}//end check

			return levelsR;
		}
		set
		{
			levelsR = value;
		}
	}///

	public static LevelInfo GetCurrentLevel()
	{
		return currentLevel;
	}//end

	/// <summary>
	/// Returns the last unlocked level before the first locked one, in load order; it returns null
	/// if the first level is locked or the list is empty.
	/// </summary>
	public static LevelInfo GetLastLevelUnlocked()
	{
		LevelInfo l = null;

		foreach (LevelInfo il in levels)
		{
			if(il.unlock)
				l = il;
			else
				break;
		}//end loop

		return l;
	}//end
}//end class
