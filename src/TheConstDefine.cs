/*
 * Holds two gift key strings and the names of four scenes.
 */
using UnityEngine;

public class TheConstDefine : MonoBehaviour
{
    public const string GIFT_COIN = "giftcoin";
    /// <summary>
    /// This is a static field, not a const, so it can be reassigned at runtime.
    /// </summary>
    public static string GIFT_LIFE = "giftlife";
    public const string NAME_SCENE_WORLD_SELECTION = "WorldSelection";
    public const string NAME_SCENE_MENU = "Menu";
    public const string NAME_SCENE_GAMEPLAY = "Gameplay";
    public const string NAME_SCENE_LEVEL_SELECTION = "LevelSelection";
    
}
