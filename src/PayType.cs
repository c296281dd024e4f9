/// <summary>
/// Numbering starts at 1, so a zeroed value is no purchase type.
/// </summary>
public enum PayType
{
    //新手礼包
    NewPlayerGift = 1,
    //18钥匙
    EighteenKey = 2,
    //125钥匙
    OneHundredTwentyFiveKey = 3,
    //325钥匙
    ThreeHundredTwentyFiveKey = 4,
    //700钥匙
    SevenHundredKey = 5,
    //80水晶
    EightyCrystal = 6,
    //160水晶
    OneHundredSixtyCrystal = 7,
    //240水晶
    TwoHundredFortyCrystal = 8,
    //限时礼包
    LimitedTimeGift = 9,
    //升级礼包
    UpgradeGift = 10,
    //月卡礼包
    MonthCardGift = 11,
    //超值好礼
    ChangXiangGift = 12,
}
