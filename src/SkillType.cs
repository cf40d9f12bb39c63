/// <summary>
/// A character's own skill or a spell every character has.
/// </summary>
public enum SkillType
{
    CharacterSkill,
    CommonSpell
}
