/// <summary>
/// One unit's identity and levels.
/// </summary>
public class Soldier
{
    public int id;
    public string name;
    public int atkLv;
    public int aspdLv;
    public Race race;
    //每次攻击的基础秒数
    public float aspd;

    // Both upgrades raise the unit level, and prices and skills read it.
    public int lv
    {
        get { return atkLv + aspdLv; }
    }
}
