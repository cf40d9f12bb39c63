/*
 * Draws a percent stat whose level is capped at 20. The fill is level/20, the next upgrade costs
 * 1000 × (level+1), and the bonus is 2% per level.
 */
using UnityEngine;

public class StatItemViewPercent : StatItemView {

    protected override void OnLevelChanged(int level) {
        // At level 3 this gives a fill of 0.15, "Cost : 4000" and "Bonus + 6%".
        levelImage.fillAmount = (float)level / (float)20;
        if (level == 20) {
            costText.text = "MAX LEVEL";
        }
        else {
            costText.text = string.Format("Cost : {0}", 1000 * (level + 1));
        }
        descriptionText.text = string.Format("Bonus + {0}%", level*2);
    }
}
