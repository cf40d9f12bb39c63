/*
 * Logs a character screenshot share to analytics when the analytics manager exists, then shares a
 * screenshot with a fixed invitation text.
 */
using System.Collections;
using UnityEngine;

public class CharacterInfoControl : MonoBehaviour
{

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    public void OneStepSharing()
    {
        if (AnalyticsManager.Instance != null)
        {
            AnalyticsManager.Instance.OnShareScreenShotCharacter();
        }
        StartCoroutine(CROneStepSharing());
    }

    private IEnumerator CROneStepSharing()
    {
        // Waiting for the end of the frame lets the screenshot capture the fully drawn frame.
        yield return new WaitForEndOfFrame();
        EasyMobile.Sharing.ShareScreenshot(sharingImage: "sharing_image", shareText: "Let's download Battle of Legends", title: string.Empty);
    }
}
