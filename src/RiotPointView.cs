using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the shown rp toward the real value instead of jumping to it.
/// </summary>
public class RiotPointView : MonoBehaviour
{
    private Text text;

    private int currentViewValue;
    private int targetValue;
    private int step = 100000;

    private void Awake()
    {
        PlayerModel.Create();
        text = GetComponent<Text>();
    }

    private void Start()
    {
        targetValue = PlayerModel.instance.Data.rp;
        currentViewValue = targetValue;
    }

    private void Update()
    {
        if (targetValue != PlayerModel.instance.Data.rp)
        {
            targetValue = PlayerModel.instance.Data.rp;
            // The step becomes the whole gap per second, so each change takes about one second to
            // count up.
            step = Mathf.Abs(currentViewValue - targetValue);
        }

        // Rounding every frame can make a small step stall when step*deltaTime is under 0.5.
        currentViewValue = Mathf.RoundToInt(Mathf.MoveTowards(currentViewValue, targetValue, step * Time.deltaTime));
        text.text = currentViewValue.ToString();
    }
}
