using Xunit;

public class MenuTests
{
    [Fact]
    public void VillagerOnPlayLoadsTheGameAfterTheBar()
    {
        Scene.Load(0);
        Scene.Drag(-2, 0.3f, 2, 0.3f);
        Scene.Do("wait 2.9");
        Assert.Equal(0, UnityEngine.Host.Scene);
        Scene.Do("wait 0.2");
        Assert.Equal(1, UnityEngine.Host.Scene);
    }
}
