/*
 * Runs the game scene through Play with scripted input and elapsed time, then checks the text log
 * and the live objects. Each test starts with Play.Run on Scene_Jeu and a list of commands (wait,
 * hold, press, click), then continues the same run with Play.Then, so later steps see the state
 * earlier ones left. The asserts look for log lines such as "CoreAnimator: _isJumping = true" or
 * "SEKHEM._jumpAudio: sound". They read state through Player and Sekhem, imported statically from
 * Play. Some tests also call generator or camera methods directly to set up a case.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Xunit;
using static Play;

public class GameTests
{
    /// <summary>
    /// Collects every live object whose name starts with Chunk_. The chaining test walks this array
    /// in order, so it relies on Engine.Objects listing chunks in the order they were spawned.
    /// </summary>
    static GameObject[] Chunks => Engine.Objects.Where(o => o.name.StartsWith("Chunk_")).ToArray();

    [Fact]
    public void Countdown_holds_SEKHEM_at_the_spawn_then_lets_him_run_and_checkpoints_move_the_spawn()
    {
        // Waits of 0.5, 1 and 1 sample the run at 0.5, 1.5 and 2.5 seconds, one countdown number
        // each, while SEKHEM is held at (0, 1, 0) with speed 300 and is not yet alive.
        var log = Play.Run("Scene_Jeu", "wait 0.5", "wait 1", "wait 1");
        Assert.Contains("| 3 | SEKHEM (0.0, 1.0, 0.0) speed 300 not alive", log);
        Assert.Contains("| 2 | SEKHEM (0.0, 1.0, 0.0) speed 300 not alive", log);
        Assert.Contains("| 1 | SEKHEM (0.0, 1.0, 0.0) speed 300 not alive", log);
        Assert.False(Sekhem.GetComponent<Rigidbody2D>().simulated);
        // At 3.1 seconds SEKHEM is alive and his body is simulated again, so the countdown must
        // end between 2.5 and 3.1 seconds.
        Play.Then("wait 0.6");
        Assert.True(Player._isAlive);
        Assert.True(Sekhem.GetComponent<Rigidbody2D>().simulated);
        // By 6.1 seconds the run has passed a checkpoint that moves the PlayerSpawn object to (20,
        // 2).
        Play.Then("wait 3");
        Assert.Equal(new Vector3(20, 2), GameObject.FindGameObjectWithTag("PlayerSpawn").transform.position);
    }

    [Fact]
    public void SEKHEM_runs_faster_on_the_ground_with_footsteps_and_the_fog_follows()
    {
        // Six seconds in, SEKHEM has landed, accelerated past his starting 300 and moved more than
        // 10 units along x.
        var log = Play.Run("Scene_Jeu", "wait 4", "wait 2");
        Assert.True(Player._isGrounded);
        Assert.True(Player._speed > 300);
        Assert.True(Sekhem.position.x > 10);
        Assert.Contains("CoreAnimator: _isAlive = true", log);
        Assert.Contains("SEKHEM._runParticles: particles", log);
        Assert.Contains("SEKHEM._footStepSource: sound", log);
        // Both fog layers must share SEKHEM's exact x, not just be near it.
        Assert.Equal(Sekhem.position.x, GameObject.Find("Fog").transform.position.x);
        Assert.Equal(Sekhem.position.x, GameObject.Find("Fog1").transform.position.x);
        // The upper bound allows at most one step of _coefSpeed/60 past 1000. Starting from 999.9,
        // the speed may cross 1000 once and must then stop growing.
        Player._speed = 999.9f;
        Play.Then("wait 1");
        Assert.InRange(Player._speed, 1000, 1000 + Player._coefSpeed / 60);
    }

    [Fact]
    public void Holding_jump_on_the_ground_jumps_and_lands_but_not_in_the_air()
    {
        // After 4 seconds SEKHEM runs on the ground, and a 0.3 s hold of Jump must lift him above
        // y 2 and leave the jump cooldown between 0.49 and 0.6.
        var log = Play.Run("Scene_Jeu", "wait 4", "hold Jump 0.3");
        Assert.True(Sekhem.position.y > 2);
        Assert.InRange(Player._CDJump, 0.49f, 0.6f);
        Assert.Contains("CoreAnimator: _isJumping = true", log);
        Assert.Contains("SEKHEM._jumpAudio: sound", log);
        // Two more seconds cover the fall and the landing, with its roll sound and reception
        // particles.
        log = Play.Then("wait 2");
        Assert.Contains("CoreAnimator: _isFalling = true", log);
        Assert.Contains("CoreAnimator: _isRecepting = true", log);
        Assert.Contains("SEKHEM._receptionParticles: particles", log);
        Assert.Contains("SEKHEM._rollAudio: sound", log);
        var body = Sekhem.GetComponent<Rigidbody2D>();
        // The second jump is followed 0.1 s later by a 0.2 s hold while airborne. The vertical
        // speed must drop by more than 5, so holding Jump in the air adds no lift.
        Play.Then("hold Jump 0.3", "wait 0.1");
        float rising = body.velocity.y;
        Play.Then("hold Jump 0.2");
        Assert.True(body.velocity.y < rising - 5);
        // The log is cut at the last light attack so only what followed it is checked: a Jump hold
        // during that attack must start no jump and play no jump sound.
        log = Play.Then("wait 2", "press Mouse0", "hold Jump 0.2");
        log = log.Substring(log.LastIndexOf("_isLightAttacking = true"));
        Assert.DoesNotContain("_isJumping = true", log);
        Assert.DoesNotContain("SEKHEM._jumpAudio", log);
    }

    [Fact]
    public void Light_click_and_charged_heavy_attack_have_their_colliders_effects_and_invincibility()
    {
        // A light attack spawns the Lame object and protects SEKHEM from turrets only:
        // _invicibilityTourelle is zero or more while _invicibilityRhino stays negative.
        var log = Play.Run("Scene_Jeu", "wait 4", "press Mouse0", "wait 0");
        Assert.True(GameObject.Find("Lame") != null);
        Assert.True(Player._invicibilityTourelle >= 0);
        Assert.True(Player._invicibilityRhino < 0);
        Assert.Contains("CoreAnimator: _isLightAttacking = true", log);
        Assert.Contains("SEKHEM._slashParticle: particles", log);
        // After 0.5 s the blade is gone. Holding the button for 0.4 s charges a heavy attack,
        // which spawns Punch, plays the charge effects and covers both turret and rhino.
        log = Play.Then("wait 0.5", "hold Mouse0 0.4", "wait 0");
        Assert.Null(GameObject.Find("Lame"));
        Assert.True(GameObject.Find("Punch") != null);
        Assert.True(Player._invicibilityTourelle >= 0);
        Assert.True(Player._invicibilityRhino >= 0);
        Assert.Contains("SEKHEM._heavyAttackCharge[0]: sound", log);
        Assert.Contains("SEKHEM._heavyAttackChargerParticle: particles", log);
        Assert.Contains("CoreAnimator: _isHeavyAttacking = true", log);
        Assert.Contains("SEKHEM._heavyAttackAudio: sound", log);
        // 0.6 s later the protection has ended, as read from the negative turret counter, and the
        // Punch object is gone too.
        Play.Then("wait 0.6");
        Assert.True(Player._invicibilityTourelle < 0);
        Assert.Null(GameObject.Find("Punch"));
    }

    [Fact]
    public void Chunks_are_chained_ahead_and_removed_after_35_seconds()
    {
        // After 8 seconds at least two chunks exist, the first placed at (30, 0).
        Play.Run("Scene_Jeu", "wait 8");
        var first = Chunks;
        Assert.True(first.Length >= 2);
        Assert.Equal(new Vector3(30, 0), first[0].transform.position);
        // Each chunk must start exactly at the EndPosition child of the one before it, and the
        // last end must lie at least 100 units ahead of SEKHEM.
        for (int i = 1; i < first.Length; i++)
            Assert.Equal(first[i - 1].transform.Find("EndPosition").position, first[i].transform.position);
        Assert.True(first.Last().transform.Find("EndPosition").position.x - Sekhem.position.x >= 100);
        // At 44 seconds every chunk from the first sample has been destroyed. The check uses ==
        // null because the stub's Object equality treats destroyed objects as null while the
        // reference itself stays set.
        Play.Then("wait 36");
        Assert.All(first, c => Assert.True(c == null));
    }

    /// <summary>
    /// The cases straddle the two score thresholds: 999 gives the easy list, 1000 and 2999 the
    /// medium one, and 3000 the hard one.
    /// </summary>
    [Theory]
    [InlineData(999, "Chunk_Caisses Chunk_Tourelle Chunk_Decor")]
    [InlineData(1000, "Chunk_Rhino Chunk_Tourelle")]
    [InlineData(2999, "Chunk_Rhino Chunk_Tourelle")]
    [InlineData(3000, "Chunk_Tourelle_Rhino")]
    public void Score_picks_the_difficulty_of_the_next_chunk(float points, string names)
    {
        Play.Run("Scene_Jeu", "wait 0");
        var generator = Play.Find<LevelGenerator>("LevelGenerator");
        generator._score._score = points;
        // Six spawns in a row give the chunk choice several draws. Each new chunk is found as the
        // only one placed at the previous _lastEndPosition and must belong to the expected list.
        for (int i = 0; i < 6; i++)
        {
            var end = generator._lastEndPosition;
            generator.LevelSpawn();
            Assert.Contains(Chunks.Single(c => c.transform.position.Equals(end)).name, names.Split(' '));
        }
    }

    [Fact]
    public void Background_layers_follow_the_camera_by_their_parallax_and_wrap()
    {
        // Between 3.2 and 3.7 seconds Background_1 must move half the camera's x displacement,
        // equal to three decimal places, which makes its parallax factor 0.5.
        Play.Run("Scene_Jeu", "wait 3.2");
        var camera = GameObject.Find("Main Camera").transform;
        var layer = GameObject.Find("Background_1").transform;
        float cameraX = camera.position.x, layerX = layer.position.x;
        Play.Then("wait 0.5");
        Assert.Equal(0.5f * (camera.position.x - cameraX), layer.position.x - layerX, 3);
        // After 20 more seconds the camera is past x 100. A layer moving at half speed without
        // wrapping would trail a camera that went from near 0 to 100 by about 50, so a gap under
        // 20.48 shows it has been moved forward.
        Play.Then("wait 20");
        Assert.True(camera.position.x > 100);
        Assert.True(Mathf.Abs(camera.position.x - layer.position.x) < 20.48f);
    }

    [Fact]
    public void Falling_into_a_pit_kills_then_the_menu_replays_from_the_spawn_with_a_new_level()
    {
        // A Chunk_Caisses is spawned far off at (2000, 0) and SEKHEM is dropped 3 units above its
        // DeathZone, so he falls into the pit within a second.
        Play.Run("Scene_Jeu", "wait 3.5");
        var generator = Play.Find<LevelGenerator>("LevelGenerator");
        var pit = generator.LevelSpawn(generator._EasylevelList.First(c => c.name == "Chunk_Caisses"), new Vector3(2000, 0));
        Sekhem.position = pit.Find("DeathZone").position + new Vector3(0, 3);
        var log = Play.Then("wait 1");
        Assert.Contains("CoreAnimator: trigger _wallCollision", log);
        Assert.Contains("PauseMenu", log);
        // Death disables the Player component and sets the static pause flag while the pause menu
        // shows.
        Assert.False(Player.enabled);
        Assert.True(GameOverMenu.jeuEnPause);
        var old = Chunks;
        // Rejouer must play the teleport sound once, put SEKHEM back at (0, 1), restart the
        // countdown and destroy every chunk of the earlier run.
        log = Play.Then("wait 2", "click Rejouer", "wait 0.5");
        Assert.Equal(1, Play.Find<GameOverMenu>("Canvas_GameOver")._teleportation[0].Plays);
        Assert.Equal(new Vector3(0, 1), Sekhem.position);
        Assert.Contains("| 3 | SEKHEM", log);
        Assert.All(old, c => Assert.True(c == null));
        // After the new countdown, generation starts again from (30, 0).
        Play.Then("wait 3");
        Assert.True(Player._isAlive);
        Assert.Equal(new Vector3(30, 0), Chunks.First().transform.position);
        Play.Then("wait 1.5");
        // Killing SEKHEM directly through the flag must put the death sound on exactly one log
        // line.
        Player._isAlive = false;
        log = Play.Then("wait 1.2");
        Assert.Single(log.Split("\n"), l => l.Contains("SEKHEM._deathSound"));
        // RetourMenu leads back to the main menu scene.
        Play.Then("click RetourMenu", "wait 0.1");
        Assert.Equal("Scene_Main_Menu", Engine.SceneName);
    }

    [Fact]
    public void Score_is_shown_rises_while_alive_and_is_reset_on_replay()
    {
        // At 2.5 s the countdown is still running and no points have been scored.
        Play.Run("Scene_Jeu", "wait 2.5");
        var score = Play.Find<Score>("TxtScore");
        Assert.Equal(0, score._score);
        Play.Then("wait 2");
        Assert.True(score._score > 0);
        // The log must show the score truncated to an int, as the cast does here, so 123.7 appears
        // as "score 123".
        Assert.Contains("score " + (int)score._score, Play.Then("wait 0"));
        // Once SEKHEM is dead the score must not change over the next second.
        Player._isAlive = false;
        float stopped = score._score;
        Play.Then("wait 1");
        Assert.Equal(stopped, score._score);
        // Replaying resets the score to 0, checked 1 s into the new countdown.
        Play.Then("wait 1", "click Rejouer", "wait 1");
        Assert.Equal(0, score._score);
    }

    [Fact]
    public void Opening_sequence_shakes_switches_cameras_and_plays_its_sounds()
    {
        // At 1.1 s the intro track, a 0.5 shake on CM_First and the sign's explosion state have
        // all started.
        var log = Play.Run("Scene_Jeu", "wait 1.1");
        Assert.Contains("Track_1_Intro: sound", log);
        Assert.Contains("CM_First: shake 0.5", log);
        Assert.Contains("SoundsFirstLaunch._pancarteAnimator: state pancarteEplosion", log);
        var first = Play.Find<CinemachineVirtualCamera>("CM_First");
        // By 2.1 s the shake is over, CM_Main is live, the shot light is on and the Neon_1
        // renderer carries the alarm material. By 6.1 s the light is off again.
        log = Play.Then("wait 1");
        Assert.Equal(0, first.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain);
        Assert.Contains("CM_Main: camera live", log);
        Assert.True(Play.Find<SoundsFirstLaunch>("SoundsFirstLaunch")._shotLight.enabled);
        Assert.Equal("SoundsFirstLaunch._alarmNeon", GameObject.Find("Neon_1").GetComponent<MeshRenderer>().material.name);
        Play.Then("wait 4");
        Assert.False(Play.Find<SoundsFirstLaunch>("SoundsFirstLaunch")._shotLight.enabled);
    }

    [Fact]
    public void Front_camera_raises_the_vignette_and_the_main_camera_comes_back()
    {
        // FrontCamera and MainCamera are called directly on the CameraController. The chosen
        // camera gets priority 10 and the other 9, and the front view also raises the vignette in
        // the volume profile.
        Play.Run("Scene_Jeu", "wait 0.1");
        var cameras = Play.Find<CameraController>("CameraController");
        cameras.FrontCamera();
        Assert.Equal(10, cameras._frontCam.Priority);
        cameras._volume.profile.TryGet(out Vignette vignette);
        Assert.True(vignette.intensity.value > 0);
        cameras.MainCamera();
        Assert.Equal((10, 9), (cameras._mainCam.Priority, cameras._frontCam.Priority));
        // Waiting 0.3 s, longer than the 0.2 passed as the second argument, must leave the main
        // camera's noise amplitude back at 0.
        Play.Find<ScreenShake>("ScreenShake").CameraShake(1, 0.2f);
        Play.Then("wait 0.3");
        Assert.Equal(0, cameras._mainCam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain);
    }
}
