/*
 * Base of the equipped skills: it keeps the skill's table row, resolve and finish do nothing, and
 * checkSkill always allows.
 */
using UnityEngine;

public class BaseSkill : MonoBehaviour
{
    public readonly SkillData skillData;

    public BaseSkill(SkillData data)
    {
        this.skillData = data;
    }

    public virtual void resolve(GameObject _player, int index)
    {

    }
    
    public virtual void finish()
    {

    }

    public virtual bool checkSkill()
    {
        return true;
    }
}
