/*
 * Holds per-type enemy tuning numbers as static fields shared by all enemies. TheEnemy.Init copies
 * the speed, turn rate, damage and coin values into each instance when it starts. The fields are
 * static but not readonly, so a change made at runtime affects only enemies whose Init runs
 * afterwards.
 */
using UnityEngine;

public class TheEnemyConfig : MonoBehaviour
{
    public static int STEP_BLOOD_SOLIDER = 70;

    public static int STEP_BLOOD_EACH_WAVE_TANK_1 = 85;
    public static int STEP_BLOOD_EACH_WAVE_TANK_2 = 85;
    public static int STEP_BLOOD_EACH_WAVE_TANK_3 = 85;
    public static int STEP_BLOOD_EACH_WAVE_TANK_4 = 85;
    public static int STEP_BLOOD_EACH_WAVE_TANK_5 = 85;

    public static int STEP_BLOOD_EACH_WAVE_AIRPLANE_1 = 95;
    public static int STEP_BLOOD_EACH_WAVE_AIRPLANE_2 = 95;
    public static int STEP_BLOOD_EACH_WAVE_AIRPLANE_3 = 95;
    public static int STEP_BLOOD_EACH_WAVE_AIRPLANE_4 = 95;

    public static int STEP_BLOOD_EACH_WAVE_CAR_1 = 85;
    public static int STEP_BLOOD_EACH_WAVE_CAR_2 = 85;
    public static int STEP_BLOOD_EACH_WAVE_CAR_3 = 85;
    public static int STEP_BLOOD_EACH_WAVE_CAR_4 = 85;

    /// <summary>
    /// Movement speed in units per second, fed to Vector2.MoveTowards together with frame time and
    /// the freeze factor. A soldier at 0.7 crosses a 7-unit road in 10 s at factor 1, before its
    /// own ±10% jitter.
    /// </summary>
    public static float SPEED_MOVABLE_OF_SOLIDER = 0.7f;
    public static float SPEED_MOVABLE_OF_TANK_1 = 0.5f;
    public static float SPEED_MOVABLE_OF_TANK_2 = 0.5f;
    public static float SPEED_MOVABLE_OF_TANK_3 = 0.5f;
    public static float SPEED_MOVABLE_OF_TANK_4 = 0.5f;
    public static float SPEED_MOVABLE_OF_TANK_5 = 0.5f;

    public static float SPEED_MOVABLE_OF_AIRPLANE_1 = 0.6f;
    public static float SPEED_MOVABLE_OF_AIRPLANE_2 = 0.65f;
    public static float SPEED_MOVABLE_OF_AIRPLANE_3 = 0.7f;
    public static float SPEED_MOVABLE_OF_AIRPLANE_4 = 0.75f;

    public static float SPEED_MOVABLE_OF_CAR_1 = 0.6f;
    public static float SPEED_MOVABLE_OF_CAR_2 = 0.6f;
    public static float SPEED_MOVABLE_OF_CAR_3 = 0.6f;
    public static float SPEED_MOVABLE_OF_CAR_4 = 0.6f;

    /// <summary>
    /// Maximum turn of the render, in degrees per second, passed to Quaternion.RotateTowards.
    /// Airplanes at 20 take 9 s to reverse direction, while ground vehicles at 80 take 2.25 s.
    /// </summary>
    public static float SPEED_ROTATION_OF_SOLIDER = 70;
    public static float SPEED_ROTATION_OF_TANK_1 = 80;
    public static float SPEED_ROTATION_OF_TANK_2 = 80;
    public static float SPEED_ROTATION_OF_TANK_3 = 80;
    public static float SPEED_ROTATION_OF_TANK_4 = 80;
    public static float SPEED_ROTATION_OF_TANK_5 = 80;

    public static float SPEED_ROTATION_OF_AIRPLANE_1 = 20;
    public static float SPEED_ROTATION_OF_AIRPLANE_2 = 20;
    public static float SPEED_ROTATION_OF_AIRPLANE_3 = 20;
    public static float SPEED_ROTATION_OF_AIRPLANE_4 = 20;

    public static float SPEED_ROTATION_OF_CAR_1 = 80;
    public static float SPEED_ROTATION_OF_CAR_2 = 80;
    public static float SPEED_ROTATION_OF_CAR_3 = 80;
    public static float SPEED_ROTATION_OF_CAR_4 = 80;

    public static float TIME_DELAY_ENEMY_MOVE_SOLDIER = 2f;

    public static float TIME_DELAY_ENEMY_MOVE_TANK_1 = 3f;
    public static float TIME_DELAY_ENEMY_MOVE_TANK_2 = 3f;
    public static float TIME_DELAY_ENEMY_MOVE_TANK_3 = 3f;
    public static float TIME_DELAY_ENEMY_MOVE_TANK_4 = 3f;
    public static float TIME_DELAY_ENEMY_MOVE_TANK_5 = 3f;

    public static float TIME_DELAY_ENEMY_MOVE_CAR_1 = 3f;
    public static float TIME_DELAY_ENEMY_MOVE_CAR_2 = 3f;
    public static float TIME_DELAY_ENEMY_MOVE_CAR_3 = 3f;
    public static float TIME_DELAY_ENEMY_MOVE_CAR_4 = 3f;

    public static float TIME_DELAY_ENEMY_MOVE_AIRPLANE_1 = 3f;
    public static float TIME_DELAY_ENEMY_MOVE_AIRPLANE_2 = 3f;
    public static float TIME_DELAY_ENEMY_MOVE_AIRPLANE_3 = 3f;
    public static float TIME_DELAY_ENEMY_MOVE_AIRPLANE_4 = 3f;
    //Price of Enemy
    public static int PRICE_ENEMY_OF_SOLIDER = 3;
    public static int PRICE_ENEMY_OF_TANK_1 = 5;
    public static int PRICE_ENEMY_OF_TANK_2 = 5;
    public static int PRICE_ENEMY_OF_TANK_3 = 6;
    public static int PRICE_ENEMY_OF_TANK_4 = 6;
    public static int PRICE_ENEMY_OF_TANK_5 = 6;
    public static int PRICE_ENEMY_OF_AIRPLANE_1 = 6;
    public static int PRICE_ENEMY_OF_AIRPLANE_2 = 7;
    public static int PRICE_ENEMY_OF_AIRPLANE_3 = 7;
    public static int PRICE_ENEMY_OF_AIRPLANE_4 = 8;
    public static int PRICE_ENEMY_OF_CAR_1 = 4;
    public static int PRICE_ENEMY_OF_CAR_2 = 5;
    public static int PRICE_ENEMY_OF_CAR_3 = 6;
    public static int PRICE_ENEMY_OF_CAR_4 = 7;

    /// <summary>
    /// Health the player loses when a non-airplane-tagged enemy reaches the last waypoint. The
    /// value is cast to int, so fractional parts are dropped: 1.9 would cost 1.
    /// </summary>
    public static float DAM_OF_SOLIDER = 1;

    public static float DAM_OF_TANK_1 = 5f;
    public static float DAM_OF_TANK_2 = 5f;
    public static float DAM_OF_TANK_3 = 5f;
    public static float DAM_OF_TANK_4 = 5f;
    public static float DAM_OF_TANK_5 = 5f;

    /// <summary>
    /// These values apply only to enemies not tagged isEnemy_Airplane, since that tag skips the
    /// health loss.
    /// </summary>
    public static float DAM_OF_AIRPLANE_1 = 3f;
    public static float DAM_OF_AIRPLANE_2 = 3f;
    public static float DAM_OF_AIRPLANE_3 = 3f;
    public static float DAM_OF_AIRPLANE_4 = 3f;

    public static float DAM_OF_CAR_1 = 2;
    public static float DAM_OF_CAR_2 = 2;
    public static float DAM_OF_CAR_3 = 2;
    public static float DAM_OF_CAR_4 = 2;
}
