/*
 * Base for components that expose a settable text value. By default, the value is an auto-property
 * holding the string.
 */
using UnityEngine;

public abstract class TextItem : MonoBehaviour {
	public virtual string TextValue {
		set;
		get;
	}
}
