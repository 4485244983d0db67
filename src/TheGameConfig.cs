/*
 * Game-wide tuning numbers kept as public static fields on a MonoBehaviour, so any code reads them
 * through the class name without needing an instance in the scene. The class has no methods and
 * never reads its own fields. None of the fields is const or readonly, so any code can change a
 * value at runtime and every later reader sees the change. Most groups come in parallel sets,
 * keyed either by unit type (soldier 1 to 3, canon, canon airplane, rocket) or by level 1 to 7.
 */
using UnityEngine;
using UnityEngine.UI;

public class TheGameConfig : MonoBehaviour
{

	/// <summary>
	/// Left at the int default of 0; nothing in this class assigns it.
	/// </summary>
	public static int GAME_DIFFICULT;

	public static int COIN_PER_WAVE = 20;
	public static float BALLAND_FACTOR_WAVE_3 = 0.2f; // song ao

	public static float BALLAND_FACTOR_WAVE_4 = 0.1f;

	//number life when watch video
	public static int NUM_LIFE_WHEN_WATCH_VIDEO_REWARD = 10;

	//numbe life wen but
	public static int NUM_LIFE_WHEN_BUY_LIFE = 50;

	//price wen buy life at game ove
	public static int PRICE_WHEN_BUY_LIFE_AT_GAME_OVER = 10;

	//gift coin
	public static int GIFT_COIN_1 = 5;
	public static int GIFT_COIN_2 = 10;
	public static int GIFT_COIN_3 = 15;


	public static float GAME_DIFFICULT_EASY = 0.4f;
	public static float GAME_DIFFICULT_NORMAL = 0.8f;
	public static float GAME_DIFFICULT_HARD = 1.5f;

	//NUM ENEMY EVERY TIME SPAEWN
	public static int NUM_SOLDIER_ENEMY_WAVE_0_MIN = 5;
	public static int NUM_SOLDIER_ENEMY_WAVE_0_MAX = 10;
	public static int NUM_SOLDIER_ENEMY_EVERY_WAVE_MIN = 5;
	public static int NUM_SOLDIER_ENEMY_EVERY_WAVE_MAX = 7;
	public static int NUM_ENEMY_EVERY_WAVE_MIN = 2;
	public static int NUM_ENEMY_EVERY_WAVE_MAX = 5;

	//NUM BLOOD OD HOME
	public static int BLOOD_PLAYER = 30;

	//NUM TIME FREEZE OF ENEMY

	public static float SKILL_TIME_FREZZE = 10f;
	public static int HESO_COIN = 5; //plus

	public static float SKILL_TIME_SUPPER_COIN = 20f;

	//price  of player
	public static int PRICE_PLAYER_OF_SOLIDER_1 = 20;
	public static int PRICE_PLAYER_OF_SOLIDER_2 = 22;
	public static int PRICE_PLAYER_OF_SOLIDER_3 = 25;
	public static int PRICE_PLAYER_OF_CANON = 50;
	public static int PRICE_PLAYER_OF_CANONARIPLANE = 75;
	public static int PRICE_PLAYER_OF_ROCKET = 100;


	//distance of player
	public static float DISTANCE_PLAYER_OF_SOLIDER_1 = 2f;
	public static float DISTANCE_PLAYER_OF_SOLIDER_2 = 2f;
	public static float DISTANCE_PLAYER_OF_SOLIDER_3 = 2f;
	public static float DISTANCE_PLAYER_OF_CANON = 3f;
	public static float DISTANCE_PLAYER_OF_CANONARIPLANE = 3f;
	public static float DISTANCE_PLAYER_OF_ROCKET = 3f;

	//time delay of player
	public static float TIME_DELAY_SHOT_SOLDIER_1 = 1f;
	public static float TIME_DELAY_SHOT_SOLDIER_2 = 1.5f;
	public static float TIME_DELAY_SHOT_SOLDIER_3 = 2f;
	public static float TIME_DELAY_SHOT_CANON = 2.5f;
	public static float TIME_DELAY_SHOT_CANONAIRPLANE = 2.5f;
	public static float TIME_DELAY_SHOT_ROCKET = 2.5f;

	//dam of player
	public static int DAM_SOLDIER_LEVEL_1 = 40;
	public static int DAM_SOLDIER_LEVEL_2 = 45;
	public static int DAM_SOLDIER_LEVEL_3 = 50;
	public static int DAM_SOLDIER_LEVEL_4 = 55;
	public static int DAM_SOLDIER_LEVEL_5 = 60;
	public static int DAM_SOLDIER_LEVEL_6 = 65;
	public static int DAM_SOLDIER_LEVEL_7 = 70;

	public static int DAM_SOLDIER_PE_LEVEL_1 = 50;
	public static int DAM_SOLDIER_PE_LEVEL_2 = 57;
	public static int DAM_SOLDIER_PE_LEVEL_3 = 64;
	public static int DAM_SOLDIER_PE_LEVEL_4 = 71;
	public static int DAM_SOLDIER_PE_LEVEL_5 = 85;
	public static int DAM_SOLDIER_PE_LEVEL_6 = 95;
	public static int DAM_SOLDIER_PE_LEVEL_7 = 115;

	public static int DAM_SOLDIER_QU_LEVEL_1 = 70;
	public static int DAM_SOLDIER_QU_LEVEL_2 = 78;
	public static int DAM_SOLDIER_QU_LEVEL_3 = 86;
	public static int DAM_SOLDIER_QU_LEVEL_4 = 100;
	public static int DAM_SOLDIER_QU_LEVEL_5 = 110;
	public static int DAM_SOLDIER_QU_LEVEL_6 = 120;
	public static int DAM_SOLDIER_QU_LEVEL_7 = 130;


	public static int DAM_CANON_LEVEL_1 = 150;
	public static int DAM_CANON_LEVEL_2 = 160;
	public static int DAM_CANON_LEVEL_3 = 180;
	public static int DAM_CANON_LEVEL_4 = 240;
	public static int DAM_CANON_LEVEL_5 = 300;
	public static int DAM_CANON_LEVEL_6 = 350;
	public static int DAM_CANON_LEVEL_7 = 390;

	public static int DAM_ROCKET_LEVEL_1 = 250;
	public static int DAM_ROCKET_LEVEL_2 = 260;
	public static int DAM_ROCKET_LEVEL_3 = 280;
	public static int DAM_ROCKET_LEVEL_4 = 350;
	public static int DAM_ROCKET_LEVEL_5 = 400;
	public static int DAM_ROCKET_LEVEL_6 = 450;
	public static int DAM_ROCKET_LEVEL_7 = 500;

	/// <summary>
	/// At levels 1, 2, 5, 6 and 7 these match the rocket table, while levels 3 and 4 are lower (270
	/// against 280, 300 against 350).
	/// </summary>
	public static int DAM_CANON_AIRPLANE_LEVEL_1 = 250;
	public static int DAM_CANON_AIRPLANE_LEVEL_2 = 260;
	public static int DAM_CANON_AIRPLANE_LEVEL_3 = 270;
	public static int DAM_CANON_AIRPLANE_LEVEL_4 = 300;
	public static int DAM_CANON_AIRPLANE_LEVEL_5 = 400;
	public static int DAM_CANON_AIRPLANE_LEVEL_6 = 450;
	public static int DAM_CANON_AIRPLANE_LEVEL_7 = 500;


}
