/// <summary>
/// Item role that EnemyInfoRandom builds the opponent's loadout from.
/// </summary>
public enum ItemLogicType
{
    Boot,
    Damage,
    Def
}
