/*
 * Spawns each listed enemy prefab once, at its set position, after its own delay in seconds. Each
 * entry keeps its own timer and spawned flag, which Update advances every frame.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 今回のゲームの敵（ドローン）のステータスを操作したりするスクリプト
/// </summary>
public class Spawn : MonoBehaviour
{
    /// <summary>
    /// 生成する敵を管理するクラス
    /// このクラスを作ることでinspectorで配列の要素数を増やして一度に敵の情報を入力できます
    /// </summary>
    [System.Serializable]
    public class EnemyStatus
    {
        [Header("敵の種類")] public GameObject enemy_prefab;
        [Header("出現位置")] public Vector3 spawn_position;
        [Header("出現時間")] public int spawn_time;
        [Header("出現したかどうか")] public bool spawned;

        public float now_time;
    }

    public List<EnemyStatus> enemy;

    private void Update()
    {
        for (int i = 0; i < enemy.Count; i++)
        {
            if (!enemy[i].spawned)
            {
                enemy[i].now_time += Time.deltaTime;
            }
            // For example, with spawn_time 3 the enemy appears on the first frame that now_time
            // reaches 3; spawned then stops both the timer and any repeat spawn.
            if (enemy[i].spawn_time <= enemy[i].now_time && !enemy[i].spawned)
            {
                Instantiate(enemy[i].enemy_prefab, enemy[i].spawn_position, Quaternion.identity);
                enemy[i].spawned = true;
            }
        }
    }
}
