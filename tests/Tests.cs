/*
 * Drives the scripts through Program, frame by frame. Every test starts from a fresh Level1 scene
 * with no held keys and the first two completion keys at 0. It then runs frames while putting keys
 * in Input.held for a span of frames (Walk) or in Input.pressed for one frame (Click). The checks
 * read positions, Euler angles, the door's and sound's flags, the level index, PlayerPrefs and the
 * menu's buttons.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the stand-in's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene as the example does and runs it through the frame loop.
public class Tests {
    public Tests() {
        Input.held.Clear();
        PlayerPrefs.SetInt("1Done", 0);
        PlayerPrefs.SetInt("2Done", 0);
        Program.Load(2);
    }

    /// <summary>
    /// Keys stay held for every frame of the walk and are cleared after it; the position is read
    /// even when Run stopped early on a load.
    /// </summary>
    private static Vector3 Walk(int frames, params KeyCode[] keys) {
        Input.held.UnionWith(keys);
        Program.Run(frames);
        Input.held.Clear();
        return Program.player.transform.position;
    }

    /// <summary>
    /// Mouse0 counts as pressed for one frame only, since Host.Frame clears pressed keys.
    /// </summary>
    private static void Click() {
        Input.pressed.Add(KeyCode.Mouse0);
        Program.Run(1);
    }

    private static RotateTowardsb Door => Program.door.GetComponent<RotateTowardsb>();
    private static AudioSource Sound => Program.ball.GetComponent<AudioSource>();

    [Fact]
    public void PropsSpin() {
        // Together with the frame that Load ran, this makes 60 frames, one second; the expected
        // 120 is 2 degrees a frame, and 270 is a quarter turn back after wrapping.
        Program.Run(59);
        float[] angles = Program.props.Select(p => p.transform.rotation.eulerAngles.y).ToArray();
        Assert.Equal(90, angles[0], 2);
        Assert.Equal(270, angles[1], 2);
        Assert.Equal(120, angles[2], 2);
    }

    [Fact]
    public void PlayerWalksRunsAndJumps() {
        // Thirty frames are half a second, so 3.5 is 7 units a second; the next walk, from 3.5
        // back to -3.5, expects twice that with LeftShift.
        Assert.Equal(3.5f, Walk(30, KeyCode.W).z, 3);
        Assert.Equal(-3.5f, Walk(30, KeyCode.S, KeyCode.LeftShift).z, 3);
        Input.pressed.Add(KeyCode.Space);
        Assert.True(Walk(30).y > 2);
        Assert.Equal(-3.5f + 3.5f, Walk(30, KeyCode.W).z, 3);
        Walk(60);
        Assert.Equal(0, Program.player.transform.position.y);
        Assert.True(Program.player.GetComponent<CharacterController>().isGrounded);
    }

    [Fact]
    public void KeysApplyInTheOrderWSAD() {
        // Positions carry over between walks; in each walk only the first held key in the order W,
        // S, A, D moves the player, with 15 frames giving 1.75, or 3.5 with LeftShift.
        Assert.True(Walk(15, KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D) == new Vector3(0, 0, 1.75f));
        Assert.True(Walk(15, KeyCode.S, KeyCode.A, KeyCode.D) == new Vector3(0, 0, 0));
        Assert.True(Walk(15, KeyCode.A, KeyCode.D, KeyCode.LeftShift) == new Vector3(-3.5f, 0, 0));
        Assert.True(Walk(15, KeyCode.D) == new Vector3(-1.75f, 0, 0));
    }

    [Fact]
    public void InTheAirNoJumpAndNoSAD() {
        Input.pressed.Add(KeyCode.Space);
        Walk(10);
        Input.pressed.Add(KeyCode.Space);
        // A second Space press in the air, then 40 frames with S, A and D held; the peak stays
        // between 2 and 2.5, and x and z stay 0.
        float highest = Enumerable.Range(0, 40).Max(i => Walk(1, KeyCode.S, KeyCode.A, KeyCode.D).y);
        Assert.InRange(highest, 2, 2.5f);
        Assert.Equal(0, Program.player.transform.position.x);
        Assert.Equal(0, Program.player.transform.position.z);
    }

    [Fact]
    public void ClickSendsActionToTheDoorAhead() {
        Click();
        // The click's frame turns the door by 80/60 degrees, which is 80 degrees a second.
        Assert.Equal(80f / 60, Program.door.transform.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void NoActionWithoutClickBeyondReachOrUntagged() {
        Program.Run(5);
        Program.door.transform.position = new Vector3(0, 0, 4);
        Click();
        Program.door.transform.position = new Vector3(0, 0, 2);
        Program.door.tag = "Untagged";
        Click();
        Assert.Equal(0, Program.door.transform.rotation.eulerAngles.y);
    }

    [Fact]
    public void DoorSwingsOpenThenBack() {
        Click();
        // At 80/60 degrees a frame, reaching 90 needs 67.5 frames: 67 frames, counting the
        // click's, leave the door short, and the 68th opens it.
        Program.Run(66);
        Assert.False(Door.opened);
        Program.Run(1);
        Assert.True(Door.opened);
        Assert.Equal(90, Program.door.transform.rotation.eulerAngles.y, 3);
        Click();
        Program.Run(67);
        Assert.False(Door.opened);
        Assert.Equal(0, Program.door.transform.rotation.eulerAngles.y);
    }

    [Theory]
    [InlineData(2, "1Done", 1)]
    [InlineData(3, "2Done", 2)]
    [InlineData(4, "3Done", 3)]
    public void ExitReturnsToTheMenuAndStoresTheLevelDone(int index, string key, int done) {
        Program.Load(index);
        // Seventy frames at 7 units a second reach a z of about 8.2, past 7.5, where the exit's
        // sphere starts.
        Walk(70, KeyCode.W);
        Assert.Equal(1, Program.level);
        Assert.Equal(done, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void ExitIgnoresOtherTags() {
        Program.player.tag = "Untagged";
        Walk(70, KeyCode.W);
        Assert.Equal(2, Program.level);
        Assert.Equal(0, PlayerPrefs.GetInt("1Done"));
    }

    [Fact]
    public void MenuUnlocksLevelsAndLoadsThem() {
        Program.Load(1);
        Assert.Equal(new[] { "Level 1" }, GUILayout.buttons);
        PlayerPrefs.SetInt("1Done", 1);
        PlayerPrefs.SetInt("2Done", 2);
        Program.Run(1);
        Assert.Equal(new[] { "Level 1", "Level 2", "Level 3" }, GUILayout.buttons);
        for (int i = 1; i <= 3; i++) {
            Program.Load(1);
            GUILayout.clicked = "Level " + i;
            Program.Run(1);
            Assert.Equal(i + 1, Program.level);
        }
    }

    [Fact]
    public void NoButtonsWhileSelectLevelIsFalse() {
        Program.Load(1);
        // The menu object is the only one that Load(1) builds.
        Host.objects[0].GetComponent<MainMenu>().selectLevel = false;
        Program.Run(1);
        Assert.Empty(GUILayout.buttons);
    }

    [Fact]
    public void BallSoundPlaysWhileRollingOnGround() {
        Assert.True(Sound.isPlaying);
        Program.ball.SendMessage("OnCollisionExit", new Collision { gameObject = Program.ground });
        Assert.False(Sound.isPlaying);
        Program.Run(1);
        Assert.True(Sound.isPlaying);
        // The ball's speed of 2 reaches zero 120 frames after the load, so the ball has stopped by
        // now.
        Program.Run(120);
        Assert.False(Sound.isPlaying);
    }

    [Fact]
    public void NoSoundOffGround() {
        Program.ground.tag = "Untagged";
        Sound.Pause();
        Program.Run(1);
        Assert.False(Sound.isPlaying);
    }
}
