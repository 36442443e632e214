/// <summary>
/// Holds a chest's id, race, restore time, open price and reward id, copied from a ChestTemplate;
/// the race number is cast straight to RaceKind with no range check.
/// </summary>
public class ChestInfo {
    public int id;
    public RaceKind race;
    public int restoreTime;
    public int openPrice;
    public int rewardId;


    public static ChestInfo FromTemplate(StaticInfoTemplate.ChestTemplate template) {
        ChestInfo info = new ChestInfo {
            id = template.id,
            race = (RaceKind)template.rc,
            restoreTime = template.tm,
            openPrice = template.op,
            rewardId = template.rw
        };

        return info;
    }
}
