/*
 * Holds game-wide price and reward numbers as public static fields, read without any instance of
 * the component.
 */
using UnityEngine;

public class ThePriceConfig : MonoBehaviour
{
    /// <summary>
    /// These are not readonly, so any code can change them at runtime and every reader sees the
    /// change.
    /// </summary>
    public static int PRICE_GEM_OF_SKILL_FEEZE = 15;
    public static int PRICE_GEM_OF_SKILL_DEFENSE = 20;
    public static int PRICE_GEM_OF_SKILL_EXPLOSION = 20;
    public static int PRICE_GEM_OF_SKILL_A = 10;

    public static int SELL_SKILL_FEEZE = 2;
    public static int SELL_SKILL_DEFENSE = 2;
    public static int SELL_SKILL_EXPLOSION = 2;
    public static int SELL_SKILL_A = 2;

    /// <summary>
    /// Paired by suffix with SELL_COIN_n as a dollar price and the coins it gives, e.g. 3.99 for
    /// 400.
    /// </summary>
    public static float PRICE_DOLLAR_COIN_1 = 0.99f;
    public static float PRICE_DOLLAR_COIN_2 = 0.99f;
    public static float PRICE_DOLLAR_COIN_3 = 3.99f;
    public static float PRICE_DOLLAR_COIN_4 = 6.99f;
    public static float PRICE_DOLLAR_COIN_5 = 12.99f;
    public static float PRICE_DOLLAR_COIN_6 = 19.99f;

    public static int SELL_COIN_1 = 100;
    public static int SELL_COIN_2 = 100;
    public static int SELL_COIN_3 = 400;
    public static int SELL_COIN_4 = 770;
    public static int SELL_COIN_5 = 1560;
    public static int SELL_COIN_6 = 2600;

    public static int PRICE_COIN_TO_UP_EACH_LEVEL_EACH_OF_PLAYERS = 5;
    public static int PRICE_GEM_TO_UP_EACH_LEVEL_EACH_OF_PLAYERS = 1;

    public static int PRICE_GEM_TO_SPIN_THE_WHEEL = 5;

    public static int FREE_COIN_WHEN_COMPLETE_VIDEO_ADS = 10;
}
