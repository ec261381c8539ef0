using UnityEngine;
using UnityStub;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void NewSaveStartsWithUnitZero()
    {
        StartGame();
        Assert.Single(manager.soldierInfoItemList);
        Assert.Equal(0, manager.soldierInfoItemList[0].soldier.id);
        Assert.Equal("0", manager.goldText.text);
        Assert.Equal("0", manager.gemText.text);
        Assert.True(Active("guidePanel"));
    }
}
