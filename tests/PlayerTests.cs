/*
 * Drives the game with the example host's commands and checks what the player's code leaves in the
 * scene, the statics and PlayerPrefs. xUnit makes a new instance per test, so the constructor
 * gives each test a freshly built scene, though the clock keeps running on from earlier tests.
 * Coroutines left by an earlier test stop at the first frame, since their owners are no longer in
 * the scene.
 */
using UnityEngine;
using Xunit;

// The game's state is static, so the tests stay in one class and each plays a fresh scene.
public class PlayerTests
{
    public PlayerTests() => Program.Scene();

    static GameObject Player() => GameObject.FindGameObjectWithTag("Player");

    static void Play(params string[] commands)
    {
        foreach (var command in commands) Program.Command(command);
    }

    [Fact]
    public void StartResetsTheRunAndFollowsTheHomeMenuMute()
    {
        // MuteButton flips the flag, so the scene is rebuilt for Start to see it, and a second
        // flip restores sound for later tests.
        new HomeMenu().MuteButton();
        Program.Scene();
        Assert.Equal(0, AudioListener.volume);
        Assert.Same(GameObject.FindGameObjectWithTag("TimePos").transform, ScoreScript.timeScorePosition);
        new HomeMenu().MuteButton();
        Program.Scene();
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void JumpPushesAwayFromTheObstacleOncePerLatch()
    {
        // At 90 degrees up is (-1, 0), so a force of 10 along it gives x velocity -10.
        Play("land", "turn 90", "click");
        var body = Player().GetComponent<Rigidbody2D>();
        Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType);
        Assert.Equal(-10, body.velocity.x, 3);
        Play("click");
        Assert.Equal(-10, body.velocity.x, 3);
    }

    [Fact]
    public void LatchAddsTheComboAndIgnoresContactsUntilATenthOfASecondAfterTheJump()
    {
        Play("land", "land");
        Assert.Equal(RigidbodyType2D.Kinematic, Player().GetComponent<Rigidbody2D>().bodyType);
        // Each command is one 0.1 s frame, so this landing comes one frame after the click.
        Play("click", "land");
        Assert.False(Program.prefab.comboSound.played);
        Play("land");
        Assert.Equal(1, ScoreScript.scoreCount);
        Assert.Equal(2, playerScript.CollidePoint);
        Assert.True(Program.prefab.comboSound.played);
    }

    [Fact]
    public void TimeInAirIsShownKeptAndScored()
    {
        Play("land", "click", "leave", "wait", "wait", "wait", "land");
        Assert.Equal("+Time in AIR: 0.20s", Program.prefab.plusFlytext.text);
        Assert.Equal(1.3f, ScoreScript.scoreCount, 3);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("BestTime"), 3);
        // Sixteen more frames, 1.6 s, clear the shown time.
        for (int i = 0; i < 16; i++) Play("wait");
        Assert.Equal("", Program.prefab.plusFlytext.text);
    }

    [Fact]
    public void AlmostAFullLapDropsTheComboToOne()
    {
        Play("land", "click", "wait", "land", "turn 338");
        Assert.Equal(2, playerScript.CollidePoint);
        // 338 + 1 = 339 degrees of turning in all.
        Play("turn 1");
        Assert.Equal(1, playerScript.CollidePoint);
    }

    [Fact]
    public void FirstDeathOffersTheContinueAndTheSecondShowsTheDeathMenu()
    {
        var music = GameObject.FindGameObjectWithTag("Fade").GetComponent<AudioSource>();
        Play("land", "click", "wait", "land", "fire");
        Assert.True(music.mute);
        Assert.Null(Player());
        Assert.NotNull(GameObject.FindGameObjectWithTag("DeathEffect"));
        Assert.True(Program.prefab.circleAds.activeSelf);
        Assert.False(Program.prefab.deathMenu.activeSelf);
        Play("continue");
        Assert.False(music.mute);
        Play("land");
        var player = Player().GetComponent<playerScript>();
        player.Die();
        player.Die();
        Assert.False(Program.prefab.circleAds.activeSelf);
        Assert.True(Program.prefab.deathMenu.activeSelf);
        Assert.Equal("SCORE: 01.00", Program.prefab.lastScoreText.text);
        Assert.Equal("\r\n×02.00", Program.prefab.BestComboText.text);
        Assert.True(PlayerPrefs.GetFloat("BestComboEver") >= 2);
        Assert.False(Menu.secondPart);
    }
}
