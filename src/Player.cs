/*
 * Routes input from the matching PlayerInput to movement, the skill shot and flash. In Start it
 * finds the PlayerInput whose characterMask equals this object's mask and registers with it.
 * Moving and flashing are ignored while the shooter is shooting, and the shot fires only when the
 * shooter is available.
 */
using UnityEngine;
using System.Linq;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Raised just before a skill shot starts, and only when the shooter reports it available.
    /// </summary>
    public static event System.Action OnPlayerActiveSkillShoot;

    [SerializeField] private SkinsConfig skinsConfig;

    private CharacterMove move;
    private CharacterShooter shooter;
    private FlashSkill flash;
    private Health health;
    private PlayerInput currentInput;

    void Awake()
    {
        PlayerModel.Create();
        move = GetComponent<CharacterMove>();
        shooter = GetComponent<CharacterShooter>();
        flash = GetComponent<FlashSkill>();
        health = GetComponent<Health>();
    }

    public void HandleInputMoveLeft()
    {
        if (shooter != null && shooter.Shooting)
        {
            return;
        }
        move.MoveLeft();
    }

    public void HandleInputMoveRight()
    {
        if (shooter != null && shooter.Shooting)
        {
            return;
        }
        move.MoveRight();
    }

    public void HandleShoot()
    {
        if (shooter != null)
        {
            if (shooter.Available())
            {
                if (OnPlayerActiveSkillShoot != null)
                {
                    OnPlayerActiveSkillShoot();
                }
                shooter.Active();
            }
        }
    }

    public void HandleFlash()
    {
        if (shooter != null && shooter.Shooting)
        {
            return;
        }
        flash.Active();
    }

    void Start()
    {
        var inputs = FindObjectsOfType<PlayerInput>();
        if(inputs != null && inputs.Length > 0)
        {
            currentInput = inputs.ToList().Find(x => x.characterMask == GetComponent<CharacterIndentify>().mask);
            if(currentInput != null)
            {
                currentInput.Register(this);
            }
        }
    }

    /// <summary>
    /// Reports false when no Health component is attached.
    /// </summary>
    public bool IsDead()
    {
        if(health != null)
        {
            return health.IsDead();
        }
        return false;
    }
}
