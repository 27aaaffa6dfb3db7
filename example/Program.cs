// The start: plays Unity's part in one scene holding every job, and prints what comes and goes.
using System.Collections.Generic;
using System.Linq;
using Unity.FPS.AI;
using Unity.FPS.Game;
using UnityEngine;

// Builds a player with a shield, a drone spawner and an enemy shield, then steps the scene by half
// seconds up to 40 seconds. It prints each object that joins or leaves, and kills the player
// shield at 2 and 20 seconds and the enemy shield at 5.
var shieldPrefab = new GameObject("Shield", prefab: true);
shieldPrefab.AddComponent<Health>();
shieldPrefab.AddComponent<Shield>();
var player = new GameObject("Player");
player.AddComponent<ShieldResporn>().shieldPrefab = shieldPrefab;
GameObject.Instantiate(shieldPrefab, player.transform);

var drone = new GameObject("Drone", prefab: true);
new GameObject("Spawner").AddComponent<Spawn>().enemy = new List<Spawn.EnemyStatus>
{
    new() { enemy_prefab = drone, spawn_position = new Vector3(0, 0, 10), spawn_time = 0 },
    new() { enemy_prefab = drone, spawn_position = new Vector3(5, 0, 20), spawn_time = 3 },
};

var enemyShield = new GameObject("EnemyShield") { transform = { parent = new GameObject("Enemy").transform } };
enemyShield.AddComponent<Health>();
enemyShield.AddComponent<EnemyShield>().DeathDuration = 2;

void Show(string what, GameObject o) => System.Console.WriteLine(
    $"{Time.time,5}s {what} {o.name} under {o.transform.parent?.gameObject.name ?? "-"} at {o.transform.position}");
var seen = new List<GameObject>();
while (Time.time <= 40)
{
    // Objects are compared by reference, and changes made during a Step print on the next pass,
    // stamped with the new time.
    foreach (var o in Scene.objects.Except(seen)) Show("+", o);
    foreach (var o in seen.Except(Scene.objects)) Show("-", o);
    seen = Scene.objects.ToList();
    // Half seconds add exactly in float, so these exact time checks hit 2, 5 and 20.
    var dying = GameObject.Find(Time.time is 2 or 20 ? "Shield" : Time.time == 5 ? "EnemyShield" : "");
    if (dying != null)
    {
        Show("kill", dying);
        dying.GetComponent<Health>().Kill();
    }
    Scene.Step(0.5f);
}
