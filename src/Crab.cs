/*
 * Drives a wandering crab through a loop of coroutine states: a spawn animation, then idle, move
 * and dash in random order. Each state sets CurrentState, plays its clip, runs for a random time
 * and then starts the next coroutine, so one chain runs at a time. directionParam is shared by
 * move and dash and flips at fixed x limits. Entering a trigger cuts the chain and forces a dash.
 */
using System.Collections;
using UniRx;
using UnityEngine;

public class Crab : MonoBehaviour
{
    [SerializeField] Animation anim;
    public enum State
    {
        spawn,
        idle,
        move,
        dash,
        dance
    }

    public State CurrentState { get; protected set; }
    /// <summary>
    /// Either -1 or 1: with -1 the limit checks wait for x to reach the lower limit, with 1 the
    /// upper limit.
    /// </summary>
    private float directionParam = -1;

    IEnumerator DoIdle()
    {
        CurrentState = State.idle;
        anim.Play("Idle");
        var idleTime = Random.Range(0.5f, 2f);
        var passTime = 0f;
        // The state check ends the wait early if something else changes CurrentState.
        while (CurrentState == State.idle && passTime < idleTime)
        {
            passTime += Time.deltaTime;
            yield return null;
        }
        StartCoroutine(DoMove());
    }

    IEnumerator DoMove()
    {
        CurrentState = State.move;
        anim.Play("Run");
        var moveTime = Random.Range(5f, 10f);
        var passTime = 0f;
        while (CurrentState == State.move && passTime < moveTime)
        {
            // Only the limit ahead is checked, so the crab flips once per edge instead of flipping
            // every frame while it is past the limit.
            if (directionParam < 0)
            {
                if (transform.position.x <= -10.9f)
                {
                    directionParam = 1;
                }
            }
            if (directionParam > 0)
            {
                if (transform.position.x >= 10.9f)
                {
                    directionParam = -1;
                }
            }
            var animDirection = directionParam * Vector3.right;
            // The model turns halfway toward the new direction each frame, so a flip becomes a
            // smooth turn over a few frames.
            anim.transform.forward = Vector3.Slerp(anim.transform.forward, animDirection, 0.5f);
            // Translate uses local space by default, so this moves along the crab's own forward
            // axis at 4 units per second, with the sign set by directionParam.
            transform.Translate( -directionParam * Vector3.forward * Time.deltaTime * 4f);

            passTime += Time.deltaTime;
            yield return null;
        }

        // True with a 30% chance, which leads to idle; the other 70% leads to a dash.
        var idleOrDash = Random.Range(0, 1f) < 0.3f;

        if (idleOrDash)
        {
            StartCoroutine(DoIdle());
        }
        else
        {
            StartCoroutine(DoDash());
        }
    }

    IEnumerator DoDash()
    {
        CurrentState = State.dash;
        anim.Play("Dash");
        var dashtime = Random.Range(1f, 2.5f);
        var passTime = 0f;
        while (CurrentState == State.dash && passTime < dashtime)
        {
            // Dash turns at ±11.9 rather than move's ±10.9, so a dash can carry the crab a unit
            // further before it turns.
            if (directionParam < 0)
            {
                if (transform.position.x <= -11.9f)
                {
                    directionParam = 1;
                }
            }
            if (directionParam > 0)
            {
                if (transform.position.x >= 11.9f)
                {
                    directionParam = -1;
                }
            }
            var animDirection = directionParam * Vector3.right;
            anim.transform.forward = Vector3.Slerp(anim.transform.forward, animDirection, 0.4f);
            // Twice the move speed, at 8 units per second.
            transform.Translate( -directionParam * Vector3.forward * Time.deltaTime * 8f);

            passTime += Time.deltaTime;
            yield return null;
        }
        StartCoroutine(DoMove());
    }

    IEnumerator DoSpawn()
    {
        CurrentState = State.spawn;
        anim.Play("Spawn");
        // Waits exactly the clip length, so idle starts as the spawn animation ends.
        yield return new WaitForSeconds(anim["Spawn"].length);
        StartCoroutine(DoIdle());
    }

    /// <summary>
    /// Only sets the state; it plays no clip and starts no next state.
    /// </summary>
    IEnumerator DoDance()
    {
        CurrentState = State.dance;
        yield break;
    }

    void Start()
    {
        StartCoroutine(DoSpawn());

    }

    private void OnTriggerEnter(Collider collider)
    {
        
        // Stopping every coroutine first ends the running chain, so the new dash is the only chain
        // left, and its end leads back to move.
        StopAllCoroutines();
        StartCoroutine(DoDash());
    }
}
