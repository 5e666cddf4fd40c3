using Androids;
using Xunit;

[Collection("game")]
public class ControllerTests
{
    public ControllerTests(GameFixture fixture) { }

    [Fact]
    public void LosingTheControllerPausesAndItsReturnResumes()
    {
        Assert.False(Kboard.pause);
        Modes.padNo = 1;
        Kboard.UpdateInput();
        Assert.True(Kboard.pause);
        Assert.False(Kboard.controllerEnabled);

        Modes.padNo = 0;
        Kboard.UpdateInput();
        Assert.False(Kboard.pause);
        Assert.True(Kboard.controllerEnabled);
    }
}
