using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CharacterParamsTests
{
    static ItemInfo Item(BonusParams bonus, params ItemPassive[] passives)
    {
        return new ItemInfo { bonus = bonus, itemPassive = new List<ItemPassive>(passives) };
    }

    [Fact]
    public void ItemAndDamageLevelGiveTheCommentsExampleAndLeaveBaseParamsAlone()
    {
        var items = new List<ItemInfo> { Item(new BonusParams { bonusAdPoint = 20 }) };
        var stats = new List<StatData> { new StatData { type = PlayerStat.damage, level = 5 } };

        var result = Character.BuildCharacterParamsWithItem(Character.baseParams, items, stats);

        Assert.Equal(97.9f, result.ad, 3);
        Assert.Equal(69f, Character.baseParams.ad);
        Assert.Null(Character.baseParams.itemPassive);
    }
}
