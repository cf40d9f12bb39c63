/*
 * Swings an arrow back and forth around its local Y axis between -limitAngle and +limitAngle.
 */
using UnityEngine;

public class SkillArrow : MonoBehaviour
{
    public bool autoRotate;
    public float limitAngle;

    public float speed = 120f;

    private float dAngle;
    /// <summary>
    /// Sets which way the swing is heading, +1 or -1, flipped at each end.
    /// </summary>
    private int dBuff = 1;

    private void Update()
    {
        if(autoRotate)
        {
            dAngle = Mathf.MoveTowards(dAngle, dBuff * limitAngle, speed * Time.deltaTime);
            transform.localRotation = Quaternion.identity * Quaternion.Euler(0f, dAngle, 0f);

            // MoveTowards returns the target exactly once it arrives, so this equality test
            // detects the end. With limit 30 and speed 120, the first swing takes 0.25 s and each
            // later one 0.5 s.
            if(dAngle == dBuff * limitAngle)
            {
                dBuff *= -1;
            }
        }
        
    }

}
