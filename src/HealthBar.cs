/*
 * Shows health as a bar whose x scale is current health over max health, plus an optional text
 * showing the raw current value.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{

    public GameObject healthBar;
    public Text healthText;

    private float curHealth;
    private float maxHealth = 100f;

    public void init(float cur, float max)
    {
        // Zero or negative health hides the bar and returns before maxHealth or curHealth change.
        if (cur <= 0)
        {
            healthBar.SetActive(false);
            updateText(0);
            return;
        }
        maxHealth = max;
        setHealth(cur);
    }
    public void init(float cur)
    {
        if (cur <= 0)
        {
            healthBar.SetActive(false);
            updateText(0);
            return;
        }
        // The one-argument form treats the given health as full, so the bar starts at scale 1.
        maxHealth = cur;
        setHealth(maxHealth);
    }

    public void setHealth(float health)
    {
        curHealth = health;
        updateHealth(curHealth / maxHealth);
        updateText(curHealth / maxHealth);
    }

    private void updateHealth(float health)
    {
        Vector3 scale = healthBar.transform.localScale;
        // Clamped so the bar never goes outside 0 to 1: 30 of 120 gives 0.25, and 150 of 100 gives
        // 1.
        healthBar.transform.localScale = new Vector3(Mathf.Clamp(health, 0f, 1f), scale.y, scale.z);
    }

    private void updateText(float health)
    {
        if (healthText != null)
        {
            healthText.text = curHealth.ToString();
        }
    }

}
