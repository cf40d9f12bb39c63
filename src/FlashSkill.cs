/*
 * Flash spell: plays an effect, moves the character through CharacterMove.FlashMove, plays a
 * second effect and a sound. Effects come from the LeanPool. The required CharacterMove component
 * is fetched each time the skill fires.
 */
using UnityEngine;
using Lean.Pool;


[RequireComponent(typeof(CharacterMove))]
public class FlashSkill : CountDownSkill
{
    [SerializeField]
    private AudioClip flashSoundClip;

    [SerializeField]
    private GameObject flashEffectPrefab;

    public override void SkillAction()
    {
        CharacterMove characterMove = GetComponent<CharacterMove>();
        
        if(characterMove!=null)
        {
            // Effect
            GameObject effectObj = LeanPool.Spawn(flashEffectPrefab);
            // The first effect is placed one unit above the character's position before the move.
            effectObj.transform.position = transform.position + Vector3.up;
            effectObj.GetComponent<ParticleSystem>().Play();

            // Move
            characterMove.FlashMove();

            // End effect
            effectObj = LeanPool.Spawn(flashEffectPrefab);
            // The position is read again after FlashMove, so if that call moves this transform at
            // once, the second effect marks the destination.
            effectObj.transform.position = transform.position + Vector3.up;
            effectObj.GetComponent<ParticleSystem>().Play();

            // Sound
            AudioSource.PlayClipAtPoint(flashSoundClip, Camera.main.transform.position);
        }
    }

    public override SkillType SType { get { return SkillType.CommonSpell; } }
}
