using StandIn;
using UnityEngine;
using Xunit;

public class SmokeTests : SceneTest
{
    [Fact]
    public void Build()
    {
        MainCamera();
        Host.Frame();
        Assert.NotNull(Camera.main);
    }
}
