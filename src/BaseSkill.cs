/*
 * Abstract skill base: subclasses report availability and may customise activation.
 */
using UnityEngine;

public abstract class BaseSkill : MonoBehaviour
{
    public abstract bool Available();

    public virtual void Active() { }
}
