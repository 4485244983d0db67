/*
 * Declares shared enums for difficulty, enemy ids numbered from 1, and Android tool actions.
 */
using UnityEngine;

public class TheEnumManager
{
    
}

public enum E_Difficult
{
    EASY,
    NOMAL,
    HARD
}

public enum E_EnemyId
{
    Soldier = 1,
    Canon = 2,
    Airplane = 3,
    Rocket = 4
}

public enum AndroidToolEnum
{
    LockLevel,
    LockGoOn,
    GetCoin,
    WatchVideo
}
