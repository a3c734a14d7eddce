/// <summary>
/// Task kinds numbered from 1, so the default value 0 matches no named kind.
/// </summary>
public enum TaskType
{
    gold = 1,
    houseLevelUp = 2,
    staff = 3,
    bigShip = 4,
    houseLevel = 5,
    shopLevel = 6,
    openBuilding = 7
}
