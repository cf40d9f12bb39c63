/*
 * Each frame, shows a bound skill's remaining countdown as the fill of an image, and shows an
 * empty fill when no skill is bound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkillButton : MonoBehaviour {
    [SerializeField]
    private Image countDownImage;

    private CountDownSkill currentSkill;
    
    public void Bind(CountDownSkill skill) {
        currentSkill = skill;
    }

    void Update() {
        if (currentSkill != null) {
            try {
                // The fill is the remaining fraction: 3 seconds left of 10 gives 0.3. Any
                // exception here leaves the fill at 0.
                countDownImage.fillAmount = currentSkill.currentCountDownTime / currentSkill.defaultCountDownTime;
            }
            catch(Exception) {
                countDownImage.fillAmount = 0f;
            }
        }
        else {
            countDownImage.fillAmount = 0f;
        }
    }
}
