/*
 * Checks the Tuto scene by playing it through Play: the welcome and step screens, time held while
 * a step screen waits for E, respawn at (20, 2) after deaths, and where each portal key leads.
 * Assertions search the accumulated log.
 */
using UnityEngine;
using Xunit;
using static Play;

public class TutoTests
{
    [Fact]
    public void Tutorial_goes_through_welcome_steps_checkpoint_and_portal()
    {
        var log = Play.Run("Tuto", "wait 1", "press E", "wait 3");
        Assert.Contains("Tuto x0 | Canvas_Bienvenue | SEKHEM", log);
        Assert.Contains("Tuto x0 | Canvas_Etape1 | SEKHEM", log);
        log = Play.Then("press E", "wait 3");
        Assert.Contains("Collision: sound", log);
        Assert.Contains("Tuto x0 | Canvas_Etape1 | SEKHEM (20.0, 2.0, 0.0)", log);
        // Placing SEKHEM at x 236 is what brings up the portal particles and Canvas_Fin checked
        // below.
        Sekhem.position = new Vector3(236, 1);
        log = Play.Then("press E", "wait 3");
        Assert.Contains("TutoFin._portal: particles", log);
        Assert.Contains("| Canvas_Fin | SEKHEM", log);
        Assert.Null(GameObject.Find("CoreAnimator"));
        Assert.Contains("scene Loading_1", Play.Then("press E", "wait 0"));
    }

    [Fact]
    public void A_step_holds_time_until_E()
    {
        Play.Run("Tuto", "wait 1");
        float time = Time.time;
        Play.Then("wait 2");
        // The step screen sets timeScale to 0, so two waited seconds leave Time.time unchanged.
        Assert.Equal((0f, time), (Time.timeScale, Time.time));
        Assert.False(Player._isAlive);
        // A key other than E leaves the game paused.
        Play.Then("press A", "wait 0.5");
        Assert.Equal(0, Time.timeScale);
        Play.Then("press E", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Player._isAlive);
        Assert.Null(GameObject.Find("Canvas_Bienvenue"));
    }

    [Theory]
    [InlineData(32, 0, false)]
    [InlineData(52, 0, true)]
    [InlineData(102, 3, false)]
    [InlineData(120, 0, false)]
    public void A_death_by_crate_bullet_pit_or_rhino_puts_SEKHEM_back_at_the_last_checkpoint(float x, float height, bool bullet)
    {
        Play.Run("Tuto", "wait 1", "press E", "wait 3", "press E");
        var checkpoints = Play.Find<CheckpointsTuto>("SEKHEM");
        // Cases put SEKHEM at x 32, 52, 102 (three units higher) or 120; only x 52 checks the
        // turret state.
        Sekhem.position = new Vector3(x, 1 + height);
        // Steps until SEKHEM is back at x 20, stopping after 600 rounds so a missed respawn fails
        // at the assertion instead of looping forever.
        for (int i = 0; i < 600 && Sekhem.position.x != 20; i++) Play.Then("wait 0");
        Assert.Equal(new Vector3(20, 2), Sekhem.position);
        Assert.False(Player._isAlive);
        if (bullet)
        {
            Assert.False(checkpoints._tourelle.canShoot);
            Assert.False(checkpoints._reperagePlayer._playerRepere);
            Assert.True(checkpoints._ReperagePlayer.activeSelf);
        }
        Assert.Contains("| Canvas_Etape1 | SEKHEM", Play.Then("wait 0.5"));
    }

    [Theory]
    [InlineData("E", "Loading_1")]
    [InlineData("A", "Loading_3")]
    [InlineData("R", "Tuto")]
    public void Portal_keys_lead_to_the_menu_the_game_or_the_tutorial_again(string key, string scene)
    {
        Play.Run("Tuto", "wait 1", "press E");
        Sekhem.position = new Vector3(236, 1);
        // Waiting 3 lets the portal screen appear before the key is pressed.
        var log = Play.Then("wait 3", "press " + key, "wait 0");
        Assert.Contains("scene " + scene, log);
    }
}
