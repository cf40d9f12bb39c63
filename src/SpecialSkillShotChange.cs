/*
 * At start, swaps the parent shooter's skill prefab for this one when a shooter exists.
 */
using UnityEngine;

public class SpecialSkillShotChange : MonoBehaviour {
	public GameObject skillShot;

	void Start () {
		CharacterShooter characterShooter = GetComponentInParent <CharacterShooter> ();
		if(characterShooter != null) {
			characterShooter.skillPrefab = skillShot;
		}
	}
	
}
