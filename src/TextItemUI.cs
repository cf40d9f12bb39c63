/*
 * Routes the text value straight to a UI Text, so reads return whatever the label shows. Enabling
 * the component starts a coroutine that waits one frame and ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextItemUI : TextItem {
    [SerializeField]
    Text uiText;
    public override string TextValue {
        get {
            return uiText.text;
        }
        set {
            uiText.text = value;
        }
    }

    void OnEnable() {
        StartCoroutine(Effect());
    }

    IEnumerator Effect() {
        yield return null;
    }
}
