/*
 * Checks that Kboard.UpdateInput pauses and disables input when Modes.padNo is 1, and resumes when
 * it goes back to 0. A pause opened from the menu, with pauseCounter set, must survive that round
 * trip.
 */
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

        // The pause menu opened with Start stays paused when the pad comes back.
        Kboard.pause = true; Kboard.pauseCounter = 1; Kboard.controllerEnabled = false;
        Modes.padNo = 1;
        Kboard.UpdateInput();
        Modes.padNo = 0;
        Kboard.UpdateInput();
        Assert.True(Kboard.pause);
        Assert.False(Kboard.controllerEnabled);
        // The unpaused, enabled state is put back so later tests on the shared game start with
        // input on.
        Kboard.pause = false; Kboard.pauseCounter = 0; Kboard.controllerEnabled = true;
    }
}
