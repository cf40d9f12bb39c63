/*
 * Moves an object forward along its local forward axis once Active has been called.
 */
using UnityEngine;

public class ForwardMove : MonoBehaviour
{
    private bool isActive;
    public float speed = 10f;

    private void Update()
    {
        if(isActive)
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }
    }

    private void OnEnable()
    {
        // Every enable resets the flag, so a reused object stays still until Active is called
        // again.
        isActive = false;
    }

    public void Active()
    {
        isActive = true;
    }
}
