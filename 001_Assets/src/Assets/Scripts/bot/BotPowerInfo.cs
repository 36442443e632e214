/// <summary>
/// Pairs a bot power value with its chance, copied from a BotPowerTemplate by FromTemplate.
/// </summary>
public class BotPowerInfo {
    public float power;
    public float chance;


    public static BotPowerInfo FromTemplate(StaticInfoTemplate.BotPowerTemplate template) {
        BotPowerInfo info = new BotPowerInfo {
            power = template.pw,
            chance = template.ch
        };
        return info;
    }
}
