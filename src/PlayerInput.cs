/*
 * Turns keyboard keys and UI button calls into commands for the registered Player. Every input
 * method first requires the shared GamePlayStates to be runing and then a registered, living
 * player, so input is dropped before start, while paused, after the end or after death. Register
 * also binds the shot and flash skill buttons to that player's CharacterShooter and FlashSkill, or
 * binds them to null when the player is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInput : MonoBehaviour
{
    public GamePlayStates gameplayStates;
    #region inspacter
    [SerializeField] private SkillButton shotSkillButton;
    [SerializeField] private SkillButton flashSkillButton;
    /// <summary>
    /// When true, left and right are swapped in both move methods.
    /// </summary>
    public bool inverseMoveControl;
    #endregion
    /// <summary>
    /// Null until Register is called; every input method does nothing while it is null.
    /// </summary>
    private Player currentPlayer;

    [SerializeField]
    private Image skillShotImage;

    public CharacterIndentify.CharacterMask characterMask;

    public void Register(Player player)
    {
        currentPlayer = player;

        if (currentPlayer != null)
        {
            shotSkillButton.Bind(currentPlayer.GetComponent<CharacterShooter>());
            flashSkillButton.Bind(currentPlayer.GetComponent<FlashSkill>());
        }
        else
        {
            shotSkillButton.Bind(null);
            flashSkillButton.Bind(null);
        }
    }

    public void SetSkinShotIcon(Sprite sprite)
    {
        skillShotImage.sprite = sprite;
    }

    public void InputMoveLeft()
    {
        if (gameplayStates.CurrentState.Value != GamePlayStates.State.runing)
            return;
        if (currentPlayer != null)
        {
            if (currentPlayer.IsDead()) return;
            if (inverseMoveControl)
            {
                currentPlayer.HandleInputMoveRight();
            }
            else
            {
                currentPlayer.HandleInputMoveLeft();
            }
        }
    }

    public void InputMoveRight()
    {
        if (gameplayStates.CurrentState.Value != GamePlayStates.State.runing)
            return;
        if (currentPlayer != null)
        {
            if (currentPlayer.IsDead()) return;
            if (inverseMoveControl)
            {
                currentPlayer.HandleInputMoveLeft();
            }
            else
            {
                currentPlayer.HandleInputMoveRight();
            }
        }
    }

    public void InputShoot()
    {
        if (gameplayStates.CurrentState.Value != GamePlayStates.State.runing)
            return;
        if (currentPlayer != null)
        {
            if (currentPlayer.IsDead()) return;
            currentPlayer.HandleShoot();
        }
    }

    public void InputFlash()
    {
        if (gameplayStates.CurrentState.Value != GamePlayStates.State.runing)
            return;
        if (currentPlayer != null)
        {
            if (currentPlayer.IsDead()) return;
            currentPlayer.HandleFlash();
        }
    }


    private void Update()
    {
        // A and D are polled with GetKey, so holding a key moves the player every frame, and A
        // wins when both are held. K and L use GetKeyDown and fire once per press.
        if (Input.GetKey(KeyCode.A))
        {
            InputMoveLeft();
        }
        else if (Input.GetKey(KeyCode.D))
        {
            InputMoveRight();
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            InputShoot();
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            InputFlash();
        }
    }
}
