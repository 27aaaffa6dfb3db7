/*
 * Respawns a shield prefab under the object named Player, fifteen seconds after Timer is called.
 */
using UnityEngine;

public class ShieldResporn : MonoBehaviour
{
    public GameObject shieldPrefab;

    GameObject shieldObject;
    GameObject player; // player情報を取得

    void Start()
    {
        // プレイヤーを取得
        player = GameObject.Find("Player");
    }

    public void Timer() //15秒経ったらShieldの再生成を呼び出す関数
    {
        // Invoke finds Destroy by its name string, so renaming that method silently stops
        // respawns.
        Invoke("Destroy", 15f);
    }

    public void Destroy()
    {
        Debug.Log("shield respawn");
        Instantiate(shieldPrefab, player.transform);
    }
}
