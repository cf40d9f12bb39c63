/*
 * Counts the displayed RP toward the model's rp value instead of jumping to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RiotPointView : MonoBehaviour
{
    private Text text;

    private float currentViewValue;
    private int targetValue;
    private float step = 100000;

    private void Awake()
    {
        PlayerModel.Create();
        text = GetComponent<Text>();
    }

    private void Start()
    {
        targetValue = PlayerModel.instance.Data.rp;
        // The display starts equal to the stored value, so nothing animates on the first frame.
        currentViewValue = targetValue;
    }

    private void Update()
    {
        if (targetValue != PlayerModel.instance.Data.rp)
        {
            targetValue = PlayerModel.instance.Data.rp;
            // The step becomes the whole remaining distance per second, so any change takes about
            // one second. Going from 500 to 1500 moves 1000 per second.
            step = Mathf.Abs(currentViewValue - targetValue);
        }

        // The shown value is kept unrounded, so a small step still adds up frame by frame.
        currentViewValue = Mathf.MoveTowards(currentViewValue, targetValue, step * Time.deltaTime);
        text.text = Mathf.RoundToInt(currentViewValue).ToString();
    }
}
