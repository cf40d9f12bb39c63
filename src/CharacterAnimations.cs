/*
 * Drives the legacy Animation clips of the loaded skin model from the movement, shooting and
 * health state of sibling components. Each frame it plays Run or Idle, or leaves a running attack
 * clip alone, and it rotates the model toward the current target direction. Once Health reports
 * death, it plays Death and stops updating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class CharacterAnimations : MonoBehaviour
{
    /// <summary>
    /// Attack picks one of these names at random, so each must be a clip on the model's Animation.
    /// </summary>
    public string[] attackAnims = { "Attack1", "Attack2", "Attack3", "Attack4" };
    Animation cachedAnimation;

    /// <summary>
    /// A null result isn't cached, so the search repeats on every access until a child Animation
    /// exists, e.g., once a skin model has been instantiated.
    /// </summary>
    Animation animation
    {
        get
        {
            if (cachedAnimation == null)
            {
                cachedAnimation = GetComponentInChildren<Animation>();
            }

            return cachedAnimation;
        }
    }

    Vector3 targetDirection;
    CharacterMove move;
    CharacterShooter shooter;
    Health health;

    public void MoveLeft()
    {
        targetDirection = -transform.right;
        animation.Play("Run");
    }

    public void MoveRight()
    {
        targetDirection = transform.right;
        animation.Play("Run");
    }

    public void Attack()
    {
        // Faces the shooter's aim while the attack clip plays.
        targetDirection = shooter.ShootDirection;
        animation.Play(attackAnims[Random.Range(0, attackAnims.Length)]);
    }

    public void Idle()
    {
        targetDirection = transform.forward;
        animation.Play("Idle1");
    }

    public void Die()
    {
        animation.Play("Death");
    }

    void Awake()
    {
        move = GetComponent<CharacterMove>();
        shooter = GetComponent<CharacterShooter>();
        health = GetComponent<Health>();
    }

    // Start is called before the first frame update
    IEnumerator Start()
    {
        yield return null;

        // Plays the death clip only when the character dies, as Character does.
        health.IsDie.Subscribe(x => {
            if (x)
            {
                Die();
            }
        });
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing plays until the skin model with the Animation is under this object.
        if (health.IsDie.Value || animation == null)
        {
            return;
        }

        // While shooting, neither Run nor Idle is played, so the clip started by Attack isn't cut
        // off.
        if (!shooter.Shooting)
        {
            // Either flag counts as moving, so Run holds whether CharacterMove's Update, which
            // clears IsMovingThisFrame and sets IsMovedLastFrame, runs before or after this one.
            if (move.IsMovingThisFrame || move.IsMovedLastFrame)
            {
                if (move.LastDirection == CharacterMove.MoveDirection.left)
                    MoveLeft();
                else if (move.LastDirection == CharacterMove.MoveDirection.right)
                    MoveRight();
            }
            else
            {
                Idle();
            }
        }

        if (animation != null)
        {
            // Turns halfway toward targetDirection each frame, giving a smooth turn rather than a
            // snap.
            animation.transform.forward =
                Vector3.Slerp(animation.transform.forward, targetDirection, 0.5f);
        }
    }
}
