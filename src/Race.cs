/// <summary>
/// Unit races. The order matters: base races come before Ancient, Ancient and Holy before Comb_0, and the Comb races
/// come last (SoldierPanel prices and skills compare races with &lt; and &gt;). Column 0 of soldierBaseValue is the
/// race as a number; Man and Woman are named only by skills.
/// </summary>
public enum Race
{
    Human,
    Ogre,
    Robot,
    Ghost,
    Ancient,
    Holy,
    Man,
    Woman,
    Comb_0,
    Comb_1,
    Comb_2,
    Comb_3,
    Comb_4
}
