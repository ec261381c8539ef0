/// <summary>
/// One skill's shown data, read from Manager.skillDes.
/// </summary>
public class Skill
{
    public string SkillName;
    public string Des;
    public int OpenLv;

    public Skill(Manager.SkillDes skillDes)
    {
        SkillName = skillDes.skillName;
        Des = skillDes.des;
        OpenLv = skillDes.openLv;
    }
}
