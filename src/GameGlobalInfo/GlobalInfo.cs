/*
 * Holds game-wide state in static fields that outlive scene loads, so the menu and gameplay
 * scripts share the chosen level, the sound setting, the game phase and per-level targets without
 * passing references.
 */
using UnityEngine;

namespace GameGlobalInfo
{
	public static class GlobalInfo
	{
		/// <summary>
		/// Returns 0 when the MaxLevel key was never saved.
		/// </summary>
		public static int getMaxLevel() {
			return PlayerPrefs.GetInt ( "MaxLevel" );
		}
		
		public static bool hideBanner = false;
		public static	bool isHeyzapFetch = false;
		public static bool isLeadbolt = true;
		
		public static bool soundFlag = true;
		
		public enum enumGameState { Ingame, LevelEnd };
		public static enumGameState gameState = enumGameState.Ingame;
		
		public static int selLevelNo = 0;
		
		/// <summary>
		/// Each array has 20 entries indexed by selLevelNo, and StartLevel shows the entry at that
		/// index as a target count.
		/// </summary>
		public static int[] swimmanKills = {3,5,10,0,0,7,8,8,0,0,6,8,10,0,0,8,10,10,0,0};
		public static int[] boatmanKills = {2,0,0,0,0,3,0,0,0,0,4,0,0,0,0,3,0,0,0,0};
		public static int[] yachtmanKills = {0,0,3,4,0,0,0,5,6,0,0,0,4,8,0,0,0,6,10,0};
		public static int[] beachmanKills = {0,3,0,0,0,0,2,0,0,0,0,3,0,0,0,0,3,0,0,0};
		public static int[] housemanKills = {0,0,0,0,6,0,0,0,0,8,0,0,0,0,10,0,0,0,0,11};
		
		public static float timeLimit = 15;
		public static int initTimeLimit = 40;
		
		public static float currTimes = 0;
		
		public static bool groundFlag = false;
	
		public static float shake = 0;
	}
}
