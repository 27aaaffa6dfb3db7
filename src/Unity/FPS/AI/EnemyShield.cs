/*
 * Destroys its GameObject DeathDuration seconds after the required Health component reports death.
 * On Start it caches Health, subscribes OnDie to Health.OnDie and, if the object has a parent,
 * looks up a ShieldResporn on that parent. OnDie only schedules destruction and does not call the
 * stored ShieldResporn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Unity.FPS.Game;
using Unity.FPS.Gameplay;
using UnityEngine.AI;
using UnityEngine.Serialization;



namespace Unity.FPS.AI
{
    /// <summary>
    /// Unity adds a Health component when this script is added in the editor, so GetComponent in
    /// Start can find one.
    /// </summary>
    [RequireComponent(typeof(Health))]
    public class EnemyShield : MonoBehaviour
    {
        [System.Serializable]
        public struct RendererIndexData
        {
            public Renderer Renderer;
            public int MaterialIndex;
        }

        [Header("Parameters")] [Tooltip("Delay after death where the GameObject is destroyed (to allow for animation)")]
        public float DeathDuration = 0f;

        public UnityAction onAttack;
        public UnityAction onDetectedTarget;
        public UnityAction onLostTarget;
        public UnityAction onDamaged;

        public DetectionModule DetectionModule { get; private set; }

        List<RendererIndexData> m_BodyRenderers = new List<RendererIndexData>();

        MaterialPropertyBlock m_BodyFlashMaterialPropertyBlock;

        Health m_Health;

        ShieldResporn sr;

        void Start()
        {
            // リソース取得
            m_Health = GetComponent<Health>();
            DebugUtility.HandleErrorIfNullGetComponent<Health, EnemyShield>(m_Health, this, gameObject);

            // The subscription happens in Start, so OnDie only handles deaths reported after Start
            // has run.
            m_Health.OnDie += OnDie;

            // The parent check guards root objects; sr stays null when there is no parent or the
            // parent has no ShieldResporn.
            if (gameObject.transform.parent != null)
            {
                // 親オブジェクトが子に引き継がれているか確認
                sr = gameObject.transform.parent.gameObject.GetComponent<ShieldResporn>();
            }
            
        }

        /// <summary>
        /// 死亡時の処理
        /// </summary>
        void OnDie()
        {
            // With the default DeathDuration of 0, the object is destroyed at the end of the
            // current frame.
            Destroy(gameObject, DeathDuration);
        }
    }
}
