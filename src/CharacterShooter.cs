/*
 * Cooldown skill that fires a pooled projectile from an aiming arrow. SetTarget turns the arrow
 * toward a point, and ShootDirection reads its forward vector. When CountDownSkill.Active passes
 * the cooldown check, it calls SkillAction, which plays sounds and starts ShootCountDown. The
 * coroutine sets Shooting, plays the attack animation, hides the arrow for shootActionTime
 * seconds, then spawns the projectile at the arrow's pose, shows the arrow again and starts the
 * projectile's forward movement after 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using Lean.Pool;
using UnityEngine;

public class CharacterShooter : CountDownSkill
{
    [SerializeField] CharacterAnimations characterAnims;

    [SerializeField] AudioClip skillActiveClip;

    public AudioClip[] additionAudioClips;

    public GameObject skillPrefab;

    [SerializeField] SkillArrow arrow;

    float passedTime;

    float shootActionTime = 0.3f;

    public float DelayTime { get { return shootActionTime; } }

    IEnumerator ShootCountDown()
    {
        Shooting = true;
        characterAnims.Attack();
        //Play attack anims
        arrow.gameObject.SetActive(false);
        //arrow fake
        passedTime = 0;
        while (passedTime < shootActionTime)
        {
            // MoveTowards stops exactly at shootActionTime instead of overshooting; at 60 fps the
            // 0.3 s wait lasts about 18 frames.
            passedTime = Mathf.MoveTowards(passedTime, shootActionTime, Time.deltaTime);
            yield return null;
        }

        //Spawn bullet
        GameObject spawned = LeanPool.Spawn(skillPrefab);
        spawned.transform.position = arrow.transform.position;
        spawned.transform.rotation = arrow.transform.rotation;
        // LeanPool can hand back a reused instance, so the shooter's mask and owner are written
        // onto the projectile on every spawn.
        spawned.GetComponent<CharacterIndentify>().mask = GetComponent<CharacterIndentify>().mask;
        spawned.GetComponent<Damage>().owner = GetComponent<Character>();

        //arrow back
        arrow.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.1f);

        spawned.GetComponent<ForwardMove>().Active();

        yield return new WaitForSeconds(0.1f);

        // Shooting stays true until 0.2 s after the spawn, covering the pause before the
        // projectile moves.
        Shooting = false;
    }

    public override void SkillAction()
    {
        AudioSource.PlayClipAtPoint(skillActiveClip, Camera.main.transform.position);
        //random some sound
        if (additionAudioClips != null && additionAudioClips.Length > 0) AudioSource.PlayClipAtPoint(additionAudioClips[Random.Range(0,additionAudioClips.Length)], Camera.main.transform.position);

        StartCoroutine(ShootCountDown());
    }

    void OnEnable()
    {
        // Deactivating the object stops its coroutines, which could leave Shooting true;
        // re-enabling clears it.
        Shooting = false;
    }

    public bool Shooting
    {
        get; protected set;
    }

    public Vector3 ShootDirection
    {
        get
        {
            return arrow.transform.forward;
        }
    }

    public void SetTarget(Vector3 position)
    {
        arrow.transform.LookAt(position);
    }


    public override SkillType SType
    {
        get
        {
            return SkillType.CharacterSkill;
        }
    }
}
