/*
 * Holds the player's progress and asset catalogs as static state. Coins, hard coins and lives go
 * through SerializationManager save files on every access. Each write raises its change event so
 * that listeners can refresh. The boot, ball and equipment lists load from Resources on first read
 * and are cached after that.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GuiManager
{
	public delegate void EventHandler();
	public delegate void EventHandlerInt(int i);

	public static EventHandler OnChangeCoins;
	public static EventHandler OnChangeHardCoins;
	public static EventHandler OnChangeLives;

	public static EventHandlerInt OnEndGame;

	public static void NotifyEndGame(int i)
	{
		if(OnEndGame != null)
			OnEndGame(i);
	}

	public static void NotifyChangeCoins()
	{
		if(OnChangeCoins != null)
			OnChangeCoins();
	}

	public static void NotifyChangeHardCoins()
	{
		if(OnChangeHardCoins != null)
			OnChangeHardCoins();
	}

	public static void NotifyChangeLives()
	{
		if(OnChangeLives != null)
			OnChangeLives();
	}

	public static int coins
	{
		get
		{
			// Each get reads the file again; with no file yet, the balance is 0.
			return SerializationManager.ReadFileInt("coins",0);
		}
		set
		{
			SerializationManager.SaveFile("coins",value);

			NotifyChangeCoins();
		}
	}

	public static int hardCoins
	{
		get
		{
			return SerializationManager.ReadFileInt("hardCoins",0);
		}
		set
		{
			SerializationManager.SaveFile("hardCoins",value);

			NotifyChangeHardCoins();
		}
	}

	public static readonly int maxLives = 10;

	public static int lives
	{
		get
		{
			// A player with no save file starts with the full maxLives.
			return SerializationManager.ReadFileInt("lives",maxLives);
		}
		set
		{
			// The value is clamped to 0..maxLives before it is saved: setting 12 stores 10 and
			// setting -3 stores 0. The change event fires even when the stored value stays the
			// same.
			int l = value;

			if(value >= maxLives)
				l = maxLives;

			if(l <= 0)
				l = 0;

			SerializationManager.SaveFile("lives",l);

			NotifyChangeLives();
		}
	}

	static List<BootInfo> bootsR;
	public static List<BootInfo> boots
	{
		get
		{
			// Loaded once on first read; assigning null makes the next read load the list again.
			if(bootsR == null)
			{
				bootsR = new List<BootInfo>();
				BootInfo[] boots = Resources.LoadAll<BootInfo>("Boots");

				for (int i = 0; i < boots.Length;i++)
					bootsR.Add(boots[i]);
			}//end check

			return bootsR;
		}
		set
		{
			bootsR = value;
		}
	}///

	static List<BallInfo> ballsR;
	public static List<BallInfo> balls
	{
		get
		{
			if(ballsR == null)
			{
				ballsR = new List<BallInfo>();
				BallInfo[] balls = Resources.LoadAll<BallInfo>("Balls");

				for (int i = 0; i < balls.Length;i++)
					ballsR.Add(balls[i]);
			}//end check

			return ballsR;
		}
		set
		{
			ballsR = value;
		}
	}///
	
	static List<EquipationInfo> equipationsR;
	public static List<EquipationInfo> equipations
	{
		get
		{
			if(equipationsR == null)
			{
				equipationsR = new List<EquipationInfo>();
				EquipationInfo[] equipations = Resources.LoadAll<EquipationInfo>("Equipations");

				for (int i = 0; i < equipations.Length;i++)
					equipationsR.Add(equipations[i]);
			}//end check

			return equipationsR;
		}//end get
		set
		{
			equipationsR = value;
		}
	}///
		
}//end class
