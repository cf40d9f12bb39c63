/*
 * Links this character's Health to the health bar whose CharacterIndentify mask matches its own.
 * It keeps the bar's fill at HP divided by max HP whenever either value changes.
 */
using System.Linq;
using UniRx;
using UnityEngine;

[RequireComponent(typeof(Health))]
public class HealthBarController : MonoBehaviour
{
    private HealthbarViewer healthbarViewer;
    private Health health;

    private void Start()
    {
        // show healthbar
        var healthbarViewers = GameObject.FindObjectsOfType<HealthbarViewer>();
        var mask = GetComponent<CharacterIndentify>().mask;
        if (healthbarViewers != null)
        {
            // Picks the first viewer with the same mask; if none matches, healthbarViewer stays
            // null and UpdateValue does nothing.
            healthbarViewer = healthbarViewers.ToList().Find(delegate (HealthbarViewer x)
            {
                var target = x.GetComponent<CharacterIndentify>();
                if(target != null && target.mask == mask)
                {
                    return true;
                }
                return false;
            });
        }
        health = GetComponent<Health>();
        UpdateValue();
        // Each Subscribe also pushes the current value, so the bar is refreshed here as well as on
        // later changes.
        health.MaxHpValue.Subscribe((float v) => {
            UpdateValue();
        });
        health.HpValue.Subscribe((float v) => {
            UpdateValue();
        });
    }

    private void UpdateValue()
    {
        if(healthbarViewer != null && health != null)
        {
            try
            {
                // For example, 3 HP out of 10 fills 0.3 of the bar, and any exception falls back
                // to an empty bar.
                healthbarViewer.SetValue(health.HpValue.Value / health.MaxHpValue.Value);
            }
            catch (System.Exception)
            {
                healthbarViewer.SetValue(0);
            }
            
        }
    }
}
