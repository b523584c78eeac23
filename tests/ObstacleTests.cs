/*
 * Puts SEKHEM in front of each kind of obstacle and checks the outcome of touching or attacking
 * it: speed loss, score gains, death, effects and sounds. Meet starts a run and waits out the
 * countdown. It then takes the named chunk if generation already made one, or spawns it far ahead
 * at (2000, 0), and drops SEKHEM at a chosen offset. RunUntilWithin then advances the run until he
 * is close enough to attack. Score differences are checked with ranges because points keep rising
 * while he runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ObstacleTests
{
    /// <summary>
    /// Reads the live score from the TxtScore object of the current run.
    /// </summary>
    static float Score => Play.Find<Score>("TxtScore")._score;

    /// <summary>Starts a run and puts SEKHEM x units into a chunk of that name, the generated one if any.</summary>
    static Transform Meet(string chunk, float x)
    {
        Play.Run("Scene_Jeu", "wait 3.5");
        var generator = Play.Find<LevelGenerator>("LevelGenerator");
        // An existing generated chunk of that name wins over a spawned one. Otherwise the first
        // prefab with that name across the easy, medium and hard lists is spawned at (2000, 0).
        var root = Engine.Objects.FirstOrDefault(o => o.name == chunk)?.transform ?? generator.LevelSpawn(
            generator._EasylevelList.Concat(generator._MediumLevelList).Concat(generator._HardLevelList).First(c => c.name == chunk),
            new Vector3(2000, 0));
        Sekhem.position = root.position + new Vector3(x, 1);
        return root;
    }

    /// <summary>
    /// Advances the run with wait 0 steps until the target's x is no more than distance ahead of
    /// SEKHEM's. A target already within that distance or behind him stops it at once.
    /// </summary>
    static void RunUntilWithin(Transform target, float distance)
    {
        while (target.position.x - Sekhem.position.x > distance) Play.Then("wait 0");
    }

    [Fact]
    public void Crate_halves_the_speed_at_each_contact_and_the_blade_breaks_it_once_for_100()
    {
        // Placed 10 units into the crate chunk, SEKHEM hits a crate within a second. Speed must
        // halve, plus at most one second of _coefSpeed growth, so 400 gives between 200 and 200 +
        // _coefSpeed.
        var chunk = Meet("Chunk_Caisses", 10);
        float speed = Player._speed;
        var log = Play.Then("wait 1");
        Assert.InRange(Player._speed, speed / 2, speed / 2 + Player._coefSpeed);
        Assert.Contains("Collision: sound", log);
        Assert.Contains("CM_Main: shake 1", log);
        Assert.Contains("TxtScore._hitParticle: particles", log);
        speed = Player._speed;
        // Moving him to 12 units gives a second contact, which halves the speed again with 1.5 s
        // of growth allowed.
        Sekhem.position = chunk.position + new Vector3(12, 1);
        Play.Then("wait 1.5");
        Assert.InRange(Player._speed, speed / 2, speed / 2 + Player._coefSpeed * 1.5f);

        // A fresh run puts SEKHEM before the crate holder, and a light attack within 2.5 units
        // breaks the crate for 100 points. The range up to 120 leaves room for points earned while
        // running for a second.
        chunk = Meet("Chunk_Caisses", 12);
        float points = Score;
        RunUntilWithin(chunk.Find("Caisse_Holder"), 2.5f);
        log = Play.Then("press Mouse0", "wait 1");
        Assert.Null(GameObject.Find("Caisse"));
        Assert.InRange(Score - points, 100, 120);
        Assert.Single(log.Split("\n"), l => l.Contains("CaisseAudioSource: sound"));
        Assert.Contains("Caisse_Holder._explosion[2]: particles", log);
        // 1.5 s later the first explosion system has stopped playing.
        Play.Then("wait 1.5");
        Assert.False(chunk.Find("Caisse_Holder").GetComponent<CaisseController>()._explosion[0].isPlaying);
    }

    [Fact]
    public void Glass_breaks_with_particles_and_shake_at_each_contact_and_sounds_once()
    {
        // At 26 units SEKHEM reaches the glass within 1.5 s: particles, a 0.7 shake and the glass
        // clip on the first audio source.
        var chunk = Meet("Chunk_Caisses", 26);
        var log = Play.Then("wait 1.5");
        Assert.Contains("Glass._glassExplosion: particles", log);
        Assert.Contains("CM_Main: shake 0.7", log);
        Assert.Contains("Glass._glassAudioSource[0]: sound Glass._glassClip", log);
        // He is sent back to 27 units for another contact. The particles must appear again after
        // the clip's last line, and the clip must show on a single line of this log.
        Sekhem.position = chunk.position + new Vector3(27, 1);
        log = Play.Then("wait 1");
        Assert.Contains("Glass._glassExplosion: particles", log.Substring(log.LastIndexOf("Glass._glassClip")));
        Assert.Single(log.Split("\n"), l => l.Contains("Glass._glassClip"));
    }

    [Fact]
    public void Turret_spots_SEKHEM_fires_one_bullet_in_slow_motion_then_restores_time_and_an_unprotected_hit_kills()
    {
        // From 28 units into the turret chunk, within a second the turret fires a Balle whose x
        // velocity equals _bulletSpeed. It also switches to the front camera and slows time to 0.2
        // with the music low-pass on.
        var turret = Meet("Chunk_Tourelle", 28).Find("Tourelle").GetComponent<Tourelle>();
        var log = Play.Then("wait 1");
        Assert.Equal(turret._bulletSpeed, Engine.Objects.First(o => o.name == "Balle").GetComponent<Rigidbody2D>().velocity.x);
        Assert.Contains("CM_Front: camera live", log);
        Assert.Contains("SlowMow: sound", log);
        Assert.Contains("Detonator._sparkParticles: particles", log);
        Assert.Contains("time scale 0.2", log);
        Assert.True(GameObject.Find("Track_1_Loop").GetComponent<AudioLowPassFilter>().enabled);
        // Eight more seconds cover the single shot, the return to time scale 1 and the main
        // camera, and the unprotected hit that kills SEKHEM.
        log = Play.Then("wait 8");
        Assert.Single(log.Split("\n"), l => l.Contains("TirTourelle: sound"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("CM_Main: camera live", log);
        // At keeps the part of the first matching line before its first letter s. Equal results
        // tie the second slow-motion sound to the line where time scale goes back to 1.
        string At(string line) => log.Split("\n").First(l => l.Contains(line)).Split('s')[0];
        Assert.Equal(At("SlowMow2: sound"), At("time scale 1"));
        Assert.False(GameObject.Find("Track_1_Loop").GetComponent<AudioLowPassFilter>().enabled);
        Assert.False(Player._isAlive);
        Assert.Contains("SEKHEM._deathSound: sound", log);
        Assert.Contains("PauseMenu", log);
    }

    [Fact]
    public void Parry_through_the_bullet_gives_30_and_full_speed_and_the_sent_back_bullet_destroys_the_turret_it_hits()
    {
        // The turret-and-rhino chunk is used here. After a second the bullet is in flight, and
        // SEKHEM is run to within 4 units of it before the light attack.
        var chunk = Meet("Chunk_Tourelle_Rhino", 28);
        Play.Then("wait 1");
        var bullet = Engine.Objects.First(o => o.name == "Balle").transform;
        RunUntilWithin(bullet, 4);
        float points = Score;
        // A parry keeps SEKHEM alive, adds 30 points (up to 35 with running points), sets the
        // speed to about 1000 and turns the bullet into BalleParee.
        var log = Play.Then("press Mouse0", "wait 0.3");
        Assert.True(Player._isAlive);
        Assert.InRange(Score - points, 30, 35);
        Assert.InRange(Player._speed, 1000, 1001);
        Assert.Contains("Lame._audioSourcePlayer[0]: sound Lame._paradeClip", log);
        Assert.Contains(Engine.Objects, o => o.name == "BalleParee");
        // The sent-back bullet reaches the turret within 2 s and deactivates it with its own death
        // particles and sound.
        log = Play.Then("wait 2");
        Assert.False(chunk.Find("Tourelle").gameObject.activeSelf);
        Assert.Contains("DeathTourelle._particles[4]: particles", log);
        Assert.Contains("DeathTourelle._TourelleDeathFX[1]: sound", log);
    }

    /// <summary>
    /// A light attack is made 2.5 units from the turret and a heavy one, held 0.3 s, from 4.5
    /// units. Each shows its own death particle system, 4 for light and 0 for heavy, and the other
    /// system must not play.
    /// </summary>
    [Theory]
    [InlineData("press Mouse0", 4, 0)]
    [InlineData("hold Mouse0 0.3", 0, 4)]
    public void Turret_cut_by_a_light_or_heavy_attack_dies_with_its_own_particles(string attack, int shown, int hidden)
    {
        var chunk = Meet("Chunk_Tourelle", 45);
        RunUntilWithin(chunk.Find("Tourelle"), attack.StartsWith("hold") ? 4.5f : 2.5f);
        var log = Play.Then(attack, "wait 0.5");
        Assert.False(chunk.Find("Tourelle").gameObject.activeSelf);
        Assert.Contains($"DeathTourelle._particles[{shown}]: particles", log);
        Assert.DoesNotContain($"DeathTourelle._particles[{hidden}]: particles", log);
        // The turret dies before it can fire.
        Assert.DoesNotContain("TirTourelle: sound", log);
    }

    /// <summary>
    /// Only the held heavy attack kills the rhino. A light click or no attack leaves it active and
    /// kills SEKHEM instead.
    /// </summary>
    [Theory]
    [InlineData("hold Mouse0 0.25", true)]
    [InlineData("press Mouse0", false)]
    [InlineData("wait 0", false)]
    public void Rhino_wakes_up_and_only_a_heavy_attack_kills_it(string attack, bool killed)
    {
        var chunk = Meet("Chunk_Rhino", 14);
        var rhino = chunk.Find("Rhino");
        RunUntilWithin(rhino, attack.StartsWith("hold") ? 4.5f : 2.5f);
        float points = Score;
        var log = Play.Then(attack, "wait 1");
        // In every case the rhino wakes up, plays its first particles and plays its shield sound.
        Assert.Contains("Rhino: _activation = true", log);
        Assert.Contains("Rhino._particles[0]: particles", log);
        Assert.Contains("Shield: sound", log);
        Assert.Equal(killed, Player._isAlive);
        Assert.Equal(!killed, rhino.gameObject.activeSelf);
        if (killed)
        {
            // A kill is worth 300, with up to 20 more earned while running for a second.
            Assert.InRange(Score - points, 300, 320);
            Assert.Contains("Rhino_Debris: state Death", log);
            Assert.Contains("DeathRhino._explosionSound: sound", log);
        }
        else Assert.Contains("SEKHEM._deathExplosion: particles", log);
    }

    /// <summary>
    /// Each radar shows the same RadarTourelle state but plays the warning for its own obstacle.
    /// </summary>
    [Theory]
    [InlineData("Chunk_Tourelle", 10, "RadarTourelle", "Radar._inComingFire: sound")]
    [InlineData("Chunk_Rhino", 0, "RadarRhino", "Radar._inComingRhino: sound")]
    public void Radar_warns_of_a_turret_or_a_rhino_ahead(string chunk, float x, string radar, string warning)
    {
        Meet(chunk, x);
        var log = Play.Then("wait 2");
        // Carriage returns are removed so the state line can be matched with a plain \n ending.
        Assert.Contains(radar + ": state RadarTourelle\n", log.Replace("\r", ""));
        Assert.Contains(radar + "._radarExplode: particles", log);
        Assert.Contains(warning, log);
        // Exactly one of the two warning clips has played in the run.
        var warnings = Play.Find<Radar>("Radar");
        Assert.Equal(1, warnings._inComingFire.Plays + warnings._inComingRhino.Plays);
    }

    [Fact]
    public void Props_swing_spin_fall_and_SEKHEM_climbs_the_walls()
    {
        // Five units into the decor chunk, within a second the chandelier swings and the gear has
        // turned, which shows as a non-zero euler z.
        var chunk = Meet("Chunk_Decor", 5);
        var gear = chunk.Find("Engrenage");
        var building = chunk.Find("Batiment");
        var log = Play.Then("wait 1");
        Assert.Contains("Lustre: state Lamp_Plafond", log);
        Assert.NotEqual(0, gear.eulerAngles.z);
        // Over 8 more seconds the building falls below y -1, and SEKHEM hits a wall with its sound
        // and debug line. He ends alive, more than 55 units past the chunk's origin.
        log = Play.Then("wait 8");
        Assert.True(building.position.y < -1);
        Assert.Contains("Vector._wallCollisionSound: sound", log);
        Assert.Contains("Debug: euké", log);
        Assert.True(Player._isAlive);
        Assert.True(Sekhem.position.x > chunk.position.x + 55);
    }
}
