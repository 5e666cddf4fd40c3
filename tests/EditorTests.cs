/*
 * Drives LevelEditor.Editor frame by frame on the shared fixture's level 4, setting Kboard fields
 * directly. The tests cover inserting and moving an object, saving and reloading it, the bumper
 * stepping through respawn points, the robot animator's frame limit, waypoint trail data and a
 * missing level file. Edit holds the given inputs for some frames, then runs one more frame with
 * all of them released.
 */
using System.IO;
using System.Linq;
using Androids;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Xunit;

[Collection("game")]
public class EditorTests
{
    readonly GameFixture fixture;

    public EditorTests(GameFixture fixture) { this.fixture = fixture; }

    /// <summary>Holds the buttons for some frames of the editor, then lets go for one.</summary>
    static void Edit(bool a = false, bool leftTrigger = false, bool rightTrigger = false, float leftX = 0, int frames = 1)
    {
        Kboard.A = a; Kboard.Ltrigger = leftTrigger; Kboard.Rtrigger = rightTrigger; Kboard.LjoyX = leftX;
        for (int i = 0; i < frames; i++) LevelEditor.Editor();
        // The extra frame with every input cleared makes each call end released, so the next
        // call's press starts from released buttons.
        Kboard.A = false; Kboard.Ltrigger = false; Kboard.Rtrigger = false; Kboard.LjoyX = 0;
        LevelEditor.Editor();
    }

    [Fact]
    public void ALevelEditedAndSavedToTheContainerLoadsBackWithTheChange()
    {
        fixture.Load(4);
        int objects = LevelEditor.maxObjectNum;

        LevelEditor.editMode = true;
        LevelEditor.editModeNum = 1;
        // Object 2 gets a known position with X 2100. The inserted object, expected at index
        // objects + 1, must lie past that X after 20 frames of the left stick held right with the
        // left trigger.
        Game1.sceneryObjectPosition[2] = new Vector3(2100, 60, 1500);
        Edit(a: true);
        Assert.Equal(objects + 1, LevelEditor.maxObjectNum);
        Edit(leftTrigger: true, leftX: 1, frames: 20);
        Vector3 moved = Game1.sceneryObjectPosition[objects + 1];
        Assert.True(moved.X > 2100);

        // Edit mode 31 with A and the right trigger must enter mode 102. The file then lands as
        // Level Data/Level4.sav under the container folder, because the container turns '\' into a
        // sub-folder.
        LevelEditor.editModeNum = 31;
        Edit(a: true, rightTrigger: true);
        Assert.Equal(102, Game1.mode);
        fixture.RunUntil(() => Game1.mode == 100);
        Assert.True(File.Exists(Path.Combine(StorageDevice.RootFolder, "L.A.R.ASave", "Level Data", "Level4.sav")));

        // The title container load must give the original object count, while the player container
        // load must give the edited count and the moved position, and set mode 103.
        Save.DoLoadLevelTitleContainer();
        Assert.Equal(objects, LevelEditor.maxObjectNum);
        Save.DoLoadLevelPlayerContainer();
        Assert.Equal(103, Game1.mode);
        Assert.Equal(objects + 1, LevelEditor.maxObjectNum);
        Assert.Equal(moved, Game1.sceneryObjectPosition[objects + 1]);
        // Mode goes back to 100 so the next test starts from the main menu mode.
        Game1.mode = 100;
    }

    [Fact]
    public void TheBumpersStepThroughRespawnPointsWhileInsertingThem()
    {
        fixture.Load(4);
        int selected = LevelEditor.objectNum;
        LevelEditor.editModeNum = 24;
        // Respawn point 0 is zeroed so any change shows that one RB press and release in edit mode
        // 24 wrote it. The selected object must stay the same.
        LevelEditor.respawnPosition[0] = Vector3.Zero;
        Kboard.RB = true;
        LevelEditor.Editor();
        Kboard.RB = false;
        LevelEditor.Editor();
        Assert.NotEqual(Vector3.Zero, LevelEditor.respawnPosition[0]);
        Assert.Equal(selected, LevelEditor.objectNum);
    }

    [Fact]
    public void TheRobotAnimatorStopsAtTheNinthFrameThatALevelKeeps()
    {
        fixture.Load(4);
        // Record and playback frames both start at 9 with udlr 3, A and the right trigger held,
        // and one animator call in each mode must leave them at 9.
        Game1.udlr = 3; Kboard.A = true; Kboard.Rtrigger = true;
        LevelEditor.editModeNum = 43;
        Robot.recordFrame = 9;
        Robot.RobotAnimator();
        LevelEditor.editModeNum = 44;
        Robot.playbackFrame = 9;
        Robot.RobotAnimator();
        Game1.udlr = 0; Kboard.A = false; Kboard.Rtrigger = false;
        Assert.Equal(9, Robot.recordFrame);
        Assert.Equal(9, Robot.playbackFrame);
        // Level 4 is loaded again so the next test starts from the level file's data.
        fixture.Load(4);
    }

    [Fact]
    public void EveryWaypointsTrailSpreadsFromItWhicheverWayTheWaypointsAreScanned()
    {
        fixture.Load(4);
        // After every one of the passes, each target from 1 to waypointMaxNum must have some other
        // waypoint j with a non-zero paperTrail[j, target].
        for (int pass = 0; pass < 5 * RobotAI.waypointMaxNum; pass++)
        {
            LevelEditor.WritePaperTrailData2();
            for (int target = 1; target <= RobotAI.waypointMaxNum; target++)
                Assert.Contains(Enumerable.Range(1, RobotAI.waypointMaxNum), j => j != target && RobotAI.paperTrail[j, target] != 0);
        }
    }

    [Fact]
    public void LoadingALevelMissingFromTheContainerEndsTheProgram()
    {
        // Only the options file and any Level4 save exist in the container, so loading level 200
        // must set Kboard.exit. The flag is then cleared so the game keeps running for later
        // tests.
        LevelEditor.loadLevelNum = 200;
        Save.DoLoadLevelPlayerContainer();
        Assert.True(Kboard.exit);
        Kboard.exit = false;
    }
}
