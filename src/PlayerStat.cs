/// <summary>
/// Stats the player upgrades with RP.
/// </summary>
public enum PlayerStat
{
    damage,
    hp,
    speed,
    gold,
    crit_damage
}
