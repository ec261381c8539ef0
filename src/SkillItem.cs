using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A skill slot on a battle row (skill_0, skill_1): holds the skill and shows its name.
/// </summary>
public class SkillItem : MonoBehaviour
{
    public Skill skill;

    public void SetSkill(int skillID)
    {
        skill = new Skill(Manager.instace.skillDes[skillID]);
        GetComponent<Text>().text = skill.SkillName;
    }
}
