/*
 * Each enable tilts this object by a random Z angle between -40 and 40 degrees; every frame the
 * suriken spins about its own forward axis by speed times deltaTime.
 */
using UnityEngine;

public class SurikenRotation : MonoBehaviour
{
    [SerializeField]
    private Transform suriken;
    private float speed = 720;
    private void OnEnable()
    {
        transform.localRotation = Quaternion.Euler(0, 0, Random.Range(-40f, 40f));
    }
    // Update is called once per frame
    void Update()
    {
        suriken.RotateAround(this.suriken.forward, speed * Time.deltaTime);
    }
}
