/*
 * Skill button with a cooldown. While time is left, the button is disabled and an image fills from
 * 0 to 1; checkCoolTime reports ready once the timer reaches zero, and resetCoolTime starts a new
 * cooldown.
 */
using UnityEngine;
using UnityEngine.UI;


public class SkillButton : MonoBehaviour
{
    public Image image;
    public Image icon;
    public Button button;
    public bool startDisable = true;

    float coolTime = 60f;
    float leftTime = 60f;

    public void init(SkillData _skillData, BaseSkill _skillTree)
    {
        coolTime = _skillData.coolTime;
        var skillType = _skillData.skillType.ToString();
        button.image.sprite = ResourceUtils.SkillImageLoad(skillType);
        
        icon.sprite = button.image.sprite;

        // With startDisable set, the skill begins on a full cooldown; otherwise it is usable right
        // away.
        if (startDisable)
        {
            resetCoolTime();
        }
        else leftTime = 0f;
    }

    void Update()
    {
        if (leftTime > 0f)
        {
            leftTime -= Time.deltaTime;
            if (leftTime <= 0f)
            {
                leftTime = 0f;
                // The button is enabled again only on the frame the timer reaches zero.
                button.enabled = true;
            }

            // With coolTime 30 and 12 s gone, leftTime is 18, so the fill is 0.4.
            float percent = 1f - (leftTime / coolTime);
            image.fillAmount = percent;
        }
    }

    /** 스킬 쿨타임이 끝나는지 체크한다. */
    public bool checkCoolTime()
    {
        return leftTime > 0f ? false : true;
    }

    /** 쿨라임을 초기화 시킨다. */
    public void resetCoolTime()
    {
        leftTime = coolTime;
        button.enabled = false;
    }
}
