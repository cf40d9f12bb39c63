/*
 * Moves a character left or right within x of ±6.9 at a speed rebuilt from reactive bonus and slow
 * values, and keeps a short position history to estimate its velocity. MoveLeft and MoveRight only
 * set a direction and a flag; Update takes the step and clears the flag, so a caller must call
 * them every frame to keep moving. The reactive properties are created in Awake and subscribed in
 * Start, so other components can write them only after Awake.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;

public class CharacterMove : MonoBehaviour
{
    public enum MoveDirection
    {
        none,
        left,
        right,
    }

    public MoveDirection LastDirection { get; protected set; }

    public const float baseSpeed = 350;
    public IReactiveProperty<float> SlowReducePercent;
    public IReactiveProperty<float> SlowSpeedPercent;
    public IReactiveProperty<float> AddMoveSpeedPercent;
    public IReactiveProperty<float> AddMoveSpeedPoint;
    public float characterMoveSpeed;
    public float Speed
    {
        get
        {
            return _calculatedSpeed;
        }
    }
    [SerializeField] private float _calculatedSpeed;

    public bool IsMovingThisFrame = false;
    public bool IsMovedLastFrame = false;

    private void Awake()
    {
        SlowSpeedPercent = new ReactiveProperty<float>(0);
        AddMoveSpeedPercent = new ReactiveProperty<float>(0);
        AddMoveSpeedPoint = new ReactiveProperty<float>(0);
        SlowReducePercent = new ReactiveProperty<float>(0);
    }

    /// <summary>
    /// Gives speed in world units per second: base plus bonuses, times what remains after a slow
    /// capped at 60%, scaled so 350 maps to 4.2. E.g., 35 bonus points and a 0.3 slow with 0.1
    /// reduction: 385 × 0.8 / 350 × 4.2 = 3.696.
    /// </summary>
    private void SpeedRecalculate()
    {
        _calculatedSpeed = ((baseSpeed * (1+AddMoveSpeedPercent.Value)) + AddMoveSpeedPoint.Value) * 
            (1 - Mathf.Clamp(SlowSpeedPercent.Value - SlowReducePercent.Value, 0f, 0.6f)) / baseSpeed * 4.2f;
    }

    public void MoveLeft()
    {
        LastDirection = MoveDirection.left;
        IsMovingThisFrame = true;
    }

    public void MoveRight()
    {
        LastDirection = MoveDirection.right;
        IsMovingThisFrame = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsMovingThisFrame)
        {
            if (LastDirection == MoveDirection.left)
            {
                if (IsCanMove(MoveDirection.left))
                {
                    // Translate works in local space, so the on-screen direction depends on
                    // facing, which IsCanMove takes into account.
                    transform.Translate(Vector3.left * Speed * Time.deltaTime);
                }
            }
            else if (LastDirection == MoveDirection.right)
            {
                if(IsCanMove(MoveDirection.right))
                {
                    transform.Translate(Vector3.right * Speed * Time.deltaTime);
                }
            }

            // A move lasts one frame; IsMovedLastFrame records that it happened for readers later
            // this frame or in the next.
            IsMovingThisFrame = false;
            IsMovedLastFrame = true;
        }
        else
        {
            IsMovedLastFrame = false;
        }

        //repeat track
        if (trackDataList.Count < 60)
        {
            trackDataList.Add(new TrackData
            {
                time = Time.time,
                position = transform.position
            });
        }
        else
        {
            trackDataList.RemoveAt(0);
            trackDataList.Add(new TrackData
            {
                time = Time.time,
                position = transform.position
            });
        }

    }

    struct TrackData
    {
        public float time;
        public Vector3 position;
    }

    List<TrackData> trackDataList = new List<TrackData>();

    public Vector3 GetTrackVelocity()
    {
        // Average velocity across the stored window; zero with fewer than two samples or when no
        // time passed between them.
        if (trackDataList.Count >= 2 && trackDataList.Last().time > trackDataList.First().time)
        {
            return (trackDataList.Last().position - trackDataList.First().position)
                / (trackDataList.Last().time - trackDataList.First().time);
        }

        return Vector3.zero;
    }

    // Start is called before the first frame update
    void Start()
    {
        //initialize
        LastDirection = MoveDirection.left;
        // Computes speed once now, then again whenever any of the four reactive values changes.
        SpeedRecalculate();
        SlowSpeedPercent.Subscribe(y => SpeedRecalculate());
        AddMoveSpeedPercent.Subscribe(y => SpeedRecalculate());
        AddMoveSpeedPoint.Subscribe(x => SpeedRecalculate());
        SlowReducePercent.Subscribe(y => SpeedRecalculate());
    }

    public void FlashMove()
    {
        // Jumps 3 units toward the last direction in local terms, then clamps x to the arena
        // bounds, e.g., from x 5.0 with local right along world +x it lands at 6.9 rather than
        // 8.0.
        Vector3 oldRight = (LastDirection == MoveDirection.right ? transform.right : -transform.right) * 3;
        Vector3 newPosition = oldRight + transform.position;
        newPosition.x = Mathf.Clamp(newPosition.x, -6.9f, 6.9f);
        transform.position = newPosition;
    }

    /// <summary>
    /// The bounds depend on facing: when the character faces world forward, right means +x;
    /// otherwise local right points to −x and the limits swap. Returns false only at or beyond the
    /// edge in the requested direction.
    /// </summary>
    public bool IsCanMove(MoveDirection direction)
    {
        if (direction == MoveDirection.right)
        {
            if (Vector3.Dot(transform.forward, Vector3.forward) > 0)
            {
                if (transform.position.x >= 6.9f)
                {
                    return false;
                }
            }
            else
            {
                if (transform.position.x <= -6.9f)
                {
                    return false;
                }
            }
        }
        else if (direction == MoveDirection.left)
        {
            if (Vector3.Dot(transform.forward, Vector3.forward) > 0)
            {
                if (transform.position.x <= -6.9f)
                {
                    return false;
                }
            }
            else
            {
                if (transform.position.x >= 6.9f)
                {
                    return false;
                }
            }
        }

        return true;
    }
}
