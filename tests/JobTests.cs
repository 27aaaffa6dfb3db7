using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Unity.FPS.AI;
using Unity.FPS.Game;
using UnityEngine;
using Xunit;

// The stand-in's scene is static: the tests stay in this one class, so xunit runs them one at a time.
public class JobTests
{
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        Scene.Clear();
        Console.SetOut(log);
        Console.SetError(log);
    }

    /// <summary>
    /// Each step adds one second, so Time.time equals the total seconds run so far in the test.
    /// </summary>
    static void Run(int seconds)
    {
        for (int i = 0; i < seconds; i++) Scene.Step(1);
    }

    static GameObject ShieldUnder(GameObject parent, float deathDuration = 0, bool prefab = false)
    {
        var shield = new GameObject("Shield", prefab);
        shield.transform.parent = parent?.transform;
        shield.AddComponent<Health>();
        shield.AddComponent<Shield>().DeathDuration = deathDuration;
        return shield;
    }

    static GameObject Player()
    {
        var player = new GameObject("Player");
        // The respawner's shield is a prefab outside the scene, so Find("Shield") only ever sees
        // instances.
        player.AddComponent<ShieldResporn>().shieldPrefab = ShieldUnder(null, prefab: true);
        return player;
    }

    [Fact]
    public void SpawnerSpawnsEachEntryOnceAtItsTimeAndPlace()
    {
        var drone = new GameObject("Drone", prefab: true);
        new GameObject("Spawner").AddComponent<Spawn>().enemy = new List<Spawn.EnemyStatus>
        {
            new() { enemy_prefab = drone, spawn_position = new Vector3(1, 0, 0), spawn_time = 0 },
            new() { enemy_prefab = drone, spawn_position = new Vector3(0, 0, 5), spawn_time = 2 },
        };
        IEnumerable<Vector3> drones() => Scene.objects.Where(o => o.name == "Drone").Select(o => o.transform.position);
        // At 1 second only the entry due at 0 has spawned; at 6 seconds both have, and the exact
        // sequence shows that neither spawned twice.
        Run(1);
        Assert.Equal(new[] { new Vector3(1, 0, 0) }, drones());
        Run(5);
        Assert.Equal(new[] { new Vector3(1, 0, 0), new Vector3(0, 0, 5) }, drones());
    }

    [Fact]
    public void PlayerShieldComesBackUnderPlayer15SecondsAfterEachDeath()
    {
        var player = Player();
        ShieldUnder(player);
        // The first kill is at 1 second: the shield is still gone at 15 and back at 16. The extra
        // Run(1) lets the new shield's Start run before the second kill at 17, which is checked at
        // 31 and 32.
        Run(1);
        for (int death = 0; death < 2; death++)
        {
            var dead = GameObject.Find("Shield");
            dead.GetComponent<Health>().Kill();
            Run(14);
            Assert.Null(GameObject.Find("Shield"));
            Run(1);
            var back = GameObject.Find("Shield");
            Assert.NotSame(dead, back);
            Assert.Same(player.transform, back.transform.parent);
            Run(1);
        }
        Assert.Contains("shield respawn", log.ToString());
    }

    [Fact]
    public void EnemyShieldIsGoneAfterItsDeathDurationAndNeverBack()
    {
        var shield = new GameObject("EnemyShield") { transform = { parent = new GameObject("Enemy").transform } };
        shield.AddComponent<Health>();
        shield.AddComponent<EnemyShield>().DeathDuration = 2;
        // Killed at 1 second, still found at 2, gone by 22.
        Run(1);
        shield.GetComponent<Health>().Kill();
        Run(1);
        Assert.NotNull(GameObject.Find("EnemyShield"));
        Run(20);
        Assert.Null(GameObject.Find("EnemyShield"));
    }

    [Fact]
    public void ShieldNotDirectlyUnderARespawnerStaysForItsDeathDurationAndNeverComesBack()
    {
        // A respawner is in the scene, but neither shield is parented to it.
        Player();
        var loose = ShieldUnder(null, deathDuration: 2);
        var underEnemy = ShieldUnder(new GameObject("Enemy"), deathDuration: 2);
        Run(1);
        loose.GetComponent<Health>().Kill();
        underEnemy.GetComponent<Health>().Kill();
        Run(1);
        Assert.NotNull(GameObject.Find("Shield"));
        Run(20);
        Assert.Null(GameObject.Find("Shield"));
        Assert.DoesNotContain("shield respawn", log.ToString());
    }

    [Fact]
    public void EnemyShieldWithoutHealthNamesItselfInTheError()
    {
        // With no Health, the message comes from DebugUtility and names the EnemyShield's own
        // object twice.
        new GameObject("Drone").AddComponent<EnemyShield>();
        Run(1);
        Assert.Contains("EnemyShield on Drone found no Health on Drone", log.ToString());
    }
}
