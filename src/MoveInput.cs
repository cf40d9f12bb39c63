/*
 * Turns the joystick's horizontal axis into left and right move commands on the PlayerInput found
 * in the parent hierarchy.
 */
using UnityEngine;


public class MoveInput : MonoBehaviour {

    [SerializeField]
    private TouchControlsKit.TCKJoystick joystick;

    private PlayerInput playerInput;

	// Use this for initialization
	void Start ()
    {
        playerInput = GetComponentInParent<PlayerInput>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // A dead zone of ±0.1 means small tilts, such as 0.05, send no command. A move command is
        // sent every frame while the stick is held past the dead zone.
        if(joystick.axisX.value < -0.1f)
        {
            playerInput.InputMoveLeft();
        }
        else if(joystick.axisX.value > 0.1f)
        {
            playerInput.InputMoveRight();
        }
	}
}
