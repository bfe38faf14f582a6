/// <summary>
/// Holds on/off flags for stones, potions and attack-power and attack-speed item boosts.
/// </summary>
public class SwordDataMng
{
    public bool High1StonOff;

    public bool High2StonOff;

    public bool StoneOnOff;

    public bool PotionOnOff;

    public bool ItemAttackPowerUpX2;

    public bool ItemAttackPowerUpX5;

    public bool ItemAttackSpdUp;
}
