/*
 * Level tests for the game-play scene, built on the fresh-launch base class: each test picks a
 * level, loads the scene, advances frames through the runner and then reads the player, the scene
 * objects, the time scale and the recorded platform calls. Frame counts are turned into time by
 * the base frame length of 0.02 s, so 15 frames is 0.3 s. Input, contacts and button presses go
 * through runner lines such as "axis", "key", "contact", "put" and "Player <method>". Reloads
 * finish only on a later frame, so the tests run frames before checking a new scene.
 */
using GameGlobalInfo;
using I2.Loc;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// The level is set before the load so the scene reads it on start, and one frame is run before
    /// any test reads the scene.
    /// </summary>
    private static void StartLevel(int level)
    {
        GlobalInfo.selLevelNo = level;
        Load("GamePlay");
        Run("frames 1");
    }

    [Fact]
    public void LevelStartSetsPlaceGoalsTimerAndLabel()
    {
        // Preset to 3 so the later check for 40 shows that starting the level overwrote the value.
        GlobalInfo.currTimes = 3;
        StartLevel(5);
        PlayerController player = Player;
        // Index 5 drives everything here: level set 5, start position 5, and the label "Level 6",
        // which counts from one.
        Assert.True(player.levelSets[5].activeSelf);
        Assert.Equal(player.playerStartPositions[5].position, player.transform.position);
        Assert.Equal("7 / 0", player.swimmanScore.text);
        Assert.Equal("3 / 0", player.boatmanScore.text);
        Assert.Equal(player.scorePos1.position, player.swimmanScorePos.transform.position);
        Assert.Equal(player.scorePos2.position, player.boatmanScorePos.transform.position);
        Assert.Equal(40, GlobalInfo.currTimes);
        Assert.Equal(1, player.timeSlider.value);
        Assert.Equal("Level 6", player.LevelLabel.text);

        // One frame from the start plus 38 makes 39 frames (0.78 s) with the label shown, and two
        // more (0.82 s) hide it.
        Run("frames 38");
        Assert.True(player.LevelLabel.gameObject.activeSelf);
        Run("frames 2");
        Assert.False(player.LevelLabel.gameObject.activeSelf);
    }

    /// <summary>
    /// Levels 3 and 4 each show a single score label, and the level label follows the chosen
    /// language.
    /// </summary>
    [Theory]
    [InlineData(3, "Chinese", "关卡 4", "YachtmanScore", "4 / 0")]
    [InlineData(4, "English", "Level 5", "HousemanScore", "6 / 0")]
    public void OneGoalAndHouseLevelsShowOneGoal(int level, string language, string levelText, string shown, string goal)
    {
        LocalizationManager.CurrentLanguage = language;
        StartLevel(level);
        Assert.Equal(levelText, Player.LevelLabel.text);
        foreach (string score in new[] { "SwimmanScore", "BoatmanScore", "YachtmanScore", "BeachmanScore", "HousemanScore" })
        {
            // Only the score label named by the case may be active, and every other one must be
            // hidden.
            Assert.Equal(score == shown, Find(score).activeSelf);
        }
        Assert.Equal(goal, Find(shown).GetComponent<UILabel>().text);
    }

    [Fact]
    public void StickDrivesSpeedTurningAndTurnClips()
    {
        StartLevel(0);
        Run("axis Vertical 0.5", "axis Horizontal 1", "frames 1");
        // Half stick forward gives a speed of 400, checked to two decimals.
        Assert.Equal(400, Velocity.magnitude, 2);
        Assert.True(Player.transform.forward.x > 0);
        Assert.True(Player.playerAnimation.IsPlaying("RightRound"));
        Assert.True(Player.waterParticle.activeSelf);
        Run("axis Horizontal -1", "frames 1");
        Assert.True(Player.playerAnimation.IsPlaying("LeftRound"));
        // A stick at 0.5 sideways is not enough for a turn clip, though ±1 plays RightRound or
        // LeftRound, so the threshold lies between the two.
        Run("axis Horizontal 0.5", "frames 1");
        Assert.True(Player.playerAnimation.IsPlaying("PlayerWalk"));
    }

    [Fact]
    public void WaterParticlesOffWhenIdleOrOnPlane()
    {
        StartLevel(0);
        Assert.False(Player.waterParticle.activeSelf);
        // Moving while touching the plane still leaves the water particles off.
        Run("axis Vertical 1", "contact enter Plane", "frames 1");
        Assert.False(Player.waterParticle.activeSelf);
    }

    [Fact]
    public void UpArrowSprintsForwardWithNoInputThenWalks()
    {
        StartLevel(0);
        // The key is read in Update, after the frame's physics step; the sprint moves from the next.
        Run("key UpArrow", "frames 2");
        // The sprint drives straight along +z at 3500 with no stick input and plays the walk clip
        // at speed 7.
        Assert.Equal(new Vector3(0, 0, 3500), Velocity);
        Assert.Equal(7, Player.playerAnimation["PlayerWalk"].speed);
        // 32 frames (0.64 s) after the key the sprint still runs, and by 42 frames (0.84 s) the
        // clip speed and velocity are back to rest.
        Run("frames 30");
        Assert.Equal(7, Player.playerAnimation["PlayerWalk"].speed);
        Run("frames 10");
        Assert.Equal(1, Player.playerAnimation["PlayerWalk"].speed);
        Assert.Equal(new Vector3(), Velocity);
    }

    [Fact]
    public void JumpMovesForwardForTheClipAndRefusesAnother()
    {
        StartLevel(0);
        Run("Player Jump", "frames 1");
        // The jump pushes forward at 800 along +z.
        Assert.Equal(new Vector3(0, 0, 800), Velocity);
        Assert.True(Player.playerAnimation.IsPlaying("Jump"));
        // The second jump comes at 0.3 s, mid-clip, and is refused, and by 0.6 s the forward
        // motion has stopped and walking resumes.
        Run("frames 14", "Player Jump", "frames 15");
        Assert.Equal(new Vector3(), Velocity);
        Assert.True(Player.playerAnimation.IsPlaying("PlayerWalk"));
        // Had the jump at 0.3 s been taken, its end at 0.8 s would cut this one short.
        Run("Player Jump", "frames 15");
        // A jump started at 0.6 s is still moving 0.3 s later.
        Assert.Equal(800, Velocity.magnitude, 2);
    }

    [Fact]
    public void JumpRefusedOnPlane()
    {
        StartLevel(0);
        Run("contact enter Plane", "Player Jump", "frames 1");
        Assert.False(Player.playerAnimation.IsPlaying("Jump"));
        Assert.Equal(new Vector3(), Velocity);
    }

    [Fact]
    public void MarkerForTargetAheadSizedFromScreen()
    {
        StartLevel(0);
        Run("put TargetMan 0 0 300", "frames 1");
        Assert.Single(GUI.drawn);
        // The marker width is screen width times 64 times 0.0006, so 1280 × 64 × 0.0006 = 49.152.
        Assert.Equal(1280 * 64 * 0.0006f, GUI.drawn[0].Key.width, 3);
        Assert.Same(Player.TargetTexture, GUI.drawn[0].Value);
    }

    [Fact]
    public void NoMarkerBehindAsideOrAtSightLimit()
    {
        StartLevel(0);
        // One target behind, one far to the side and one 5000 ahead, and none of them gets a
        // marker.
        Run("put TargetMan 0 0 -5", "put TargetMan 100 0 10", "put TargetMan 0 0 5000", "frames 1");
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void PlaneAndBuildingContacts()
    {
        StartLevel(0);
        Rigidbody body = Find("Player").GetComponent<Rigidbody>();
        // Touching the plane sets the ground flag and frees rotation, and leaving undoes both.
        Run("contact enter Plane");
        Assert.True(GlobalInfo.groundFlag);
        Assert.False(body.freezeRotation);
        Run("contact exit Plane");
        Assert.False(GlobalInfo.groundFlag);
        Assert.True(body.freezeRotation);
        Run("contact trigger Building", "contact enter Building");
        // The trigger and the collision with a building each play the break sound once.
        Assert.Equal(new[] { Player.breakSound, Player.breakSound }, Player.gameAudioSource.oneShots);
    }

    [Fact]
    public void WallOnTheRightPushesBackAndSkipsSteering()
    {
        StartLevel(0);
        // A block 1.5 to the right pushes the player to z = -0.06 in one frame, and full right
        // stick leaves the heading unchanged.
        Run("put Block_R 1.5 0 0", "axis Horizontal 1", "frames 1");
        Assert.Equal(-0.06f, Player.transform.position.z, 4);
        Assert.Equal(0, Player.transform.forward.x);
    }

    [Fact]
    public void VoicePlays()
    {
        StartLevel(0);
        Run("Player OnPlayerVoice");
        Assert.Contains(Player.playerVoice, Player.gameAudioSource.oneShots);
    }

    [Fact]
    public void EmptyTimeBarRefusesSprintJumpAndVoice()
    {
        StartLevel(0);
        // An empty time bar must refuse all three actions below.
        Player.timeSlider.value = 0;
        Run("Player RunPlayer", "Player Jump", "Player OnPlayerVoice", "frames 1");
        Assert.Equal(new Vector3(), Velocity);
        Assert.Equal(1, Player.playerAnimation["PlayerWalk"].speed);
        Assert.Empty(Player.gameAudioSource.oneShots);
    }

    [Fact]
    public void PauseStopsTheGameAndResumeRestoresIt()
    {
        StartLevel(0);
        PlayerController player = Player;
        Renderer fade = player.fadePlane.GetComponent<Renderer>();
        Run("Player GamePause");
        // Pausing asks the platform for an interstitial, recorded in the activity call list.
        Assert.Contains("ShowInterstitial(pause, False)", Activity.calls);
        Assert.Equal(0, Time.timeScale);
        Assert.False(player.myTouchController.gameObject.activeSelf);
        Assert.False(player.uiControlls.activeSelf);
        // The fade plane darkens to black at 0.7 alpha while paused and returns to clear on
        // resume.
        Assert.Equal(new Color(0, 0, 0, 0.7f), fade.material.color);
        Assert.False(player.gameAudioSource.isPlaying);
        Assert.True(player.pauseWin.activeSelf);

        Run("Player GameResume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(player.myTouchController.gameObject.activeSelf);
        Assert.True(player.uiControlls.activeSelf);
        Assert.Equal(Color.clear, fade.material.color);
        Assert.True(player.gameAudioSource.isPlaying);
        Assert.False(player.pauseWin.activeSelf);
    }

    [Fact]
    public void ResumeWithSoundOffLeavesMusicStopped()
    {
        StartLevel(0);
        Run("Player GamePause");
        // Sound is turned off between pause and resume, so resume must not restart the music.
        GlobalInfo.soundFlag = false;
        Run("Player GameResume");
        Assert.False(Player.gameAudioSource.isPlaying);
    }

    [Theory]
    [InlineData("Replay", "PauseWin", 0)]
    [InlineData("Retry", "FailedWin", 0)]
    [InlineData("NextLevel", "CongratWin", 1)]
    public void WindowButtonsHideTheirWindowAndReload(string button, string window, int level)
    {
        StartLevel(0);
        GameObject player = Find("Player");
        // The window is opened by hand so that each button's hiding of it can be checked.
        Find(window).SetActive(true);
        Run("Player " + button);
        Assert.False(Find(window).activeSelf);
        Run("frames 2");
        // Unity's bool conversion is false for a destroyed object, which shows the old player went
        // away with the reload.
        Assert.False((bool)player);
        Assert.Equal(level, GlobalInfo.selLevelNo);
        Assert.True(Player.levelSets[level].activeSelf);
    }

    [Fact]
    public void ExitDialogFromPauseAndLeaving()
    {
        StartLevel(0);
        Run("Player GamePause", "Player ShowExit");
        Assert.False(Player.pauseWin.activeSelf);
        Assert.True(Player.exitWin.activeSelf);
        Run("Player quitNoButtonPress");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Player.exitWin.activeSelf);
        Assert.True(Player.uiControlls.activeSelf);
        Assert.True(Player.myTouchController.gameObject.activeSelf);
        Assert.Equal(Color.clear, Player.fadePlane.GetComponent<Renderer>().material.color);
        Assert.True(Player.gameAudioSource.isPlaying);

        Run("Player quitYesButtonPress");
        Assert.True(Application.quitRequested);
        // Cleared so the next check shows that Exit requests the quit by itself.
        Application.quitRequested = false;
        Run("Player Exit");
        Assert.True(Application.quitRequested);
        Run("Player LoadMainMenu", "frames 1");
        // The main menu is loaded only once the frame after the request has run.
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void EscapePausesAndNumberKeySelectsLevel()
    {
        StartLevel(0);
        // A frame too short for a physics step still takes the key, once, and not while paused.
        Engine.frameSeconds = 0.01f;
        Run("key Escape", "frames 1", "key Escape", "frames 1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Player.pauseWin.activeSelf);
        Assert.Single(Activity.calls.FindAll(delegate(string call) { return call.StartsWith("ShowInterstitial"); }));
        // A frame long enough for two physics steps pauses once.
        Engine.frameSeconds = 0.04f;
        Run("Player GameResume", "key Escape", "frames 1");
        // Two interstitials in total: the first pause and this one, even though this frame took
        // two physics steps.
        Assert.Equal(2, Activity.calls.FindAll(delegate(string call) { return call.StartsWith("ShowInterstitial"); }).Count);

        // The key Alpha3 selects index 2, and the reload completes over the two frames.
        Run("Player GameResume", "key Alpha3", "frames 2");
        Assert.Equal(2, GlobalInfo.selLevelNo);
        Assert.True(Player.levelSets[2].activeSelf);
    }
}
