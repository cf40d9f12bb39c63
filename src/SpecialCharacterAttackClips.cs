/*
 * At start, hands its extra attack sounds to the parent shooter. It also replaces the parent's
 * attack animation names, but only when at least one name is set.
 */
using UnityEngine;

public class SpecialCharacterAttackClips : MonoBehaviour {

	public string[] animationClipNames;
	public AudioClip[] additionAudioClips;

	void Start () {
		CharacterShooter characterShooter = GetComponentInParent <CharacterShooter> ();
		if(characterShooter != null) {
			// The clips are assigned even when the array is empty or null, overwriting the
			// shooter's.
			characterShooter.additionAudioClips = additionAudioClips;
		}
		CharacterAnimations characterAnimations = GetComponentInParent<CharacterAnimations> ();
		if(characterAnimations != null && animationClipNames !=null && animationClipNames.Length>0) {
			characterAnimations.attackAnims = animationClipNames;
		}
	}
	
}
