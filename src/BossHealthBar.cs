/*
 * Shows a boss's health as an image fill; 20 of 80 fills 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHealthBar : MonoBehaviour
{
    [SerializeField] private Image foregroundImage;

    public void SetHealth(float health, float HealthMax)
    {
        foregroundImage.fillAmount = health / HealthMax;
    }
}
