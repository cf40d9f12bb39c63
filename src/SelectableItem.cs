/*
 * Base type for UI items that show a selected state, overridden by the image and color swap views.
 */
using UnityEngine;


public abstract class SelectableItem : MonoBehaviour
{
    public virtual bool Selected { get; set; }
}
