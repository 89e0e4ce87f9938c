using UnityEngine;

/// <summary>
/// Player ids are ulong; values below the dummy range are reserved for special sources of damage
/// and ownership.
/// </summary>
public enum Enum_Player_IDs : ulong
{
    // Sepecial ids
    Terrain = 101,
    EnemyShield = 201,
    SpawnPoint = 202,
    // collision damage from the environment, under the ids above
    ENVIROMENT_STATIC = Terrain,
    ENVIROMENT_SEMI_STATIC = SpawnPoint,
    ENVIROMENT_SEMI_STATIC__DAMAGE = EnemyShield,

    // losing hp externaly from self-induced fixture damaged, but still from enemy attack or collision
    Damage_from_exploding_special_fixtures_Engine = 301,
    Damage_from_exploding_special_fixtures_Thruster = 302,
    Damage_from_exploding_special_fixtures_ShieldGenerator = 303,
    Damage_from_exploding_special_fixtures_WeaponSlot = 304,

    /// <summary>
    /// Bot ids start at 10000 and dummy ids at 1000, so a bot range cannot overlap the dummy range.
    /// </summary>
    PLAYER_ID_NOT_SET = 99,
    PLAYER_ID_DUMMY_PLAYER_START_ID = 1000,
    PLAYER_ID_BOT_PLAYER_START_ID = 10000,

    Bot_ShipStorage_Player_ID = 69
}
