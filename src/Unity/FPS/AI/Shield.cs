/*
 * Destroys a shield GameObject when its Health reports death and asks a ShieldResporn on its
 * parent to respawn one. Start caches Health, hooks OnDie to Health.OnDie and finds the parent's
 * ShieldResporn. OnDie then calls Timer, which schedules a new shield fifteen seconds later,
 * before destroying this object after DeathDuration.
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
    [RequireComponent(typeof(Health))]
    public class Shield : MonoBehaviour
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
            DebugUtility.HandleErrorIfNullGetComponent<Health, Shield>(m_Health, this, gameObject);
        
            m_Health.OnDie += OnDie;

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
            // Without a parent that has ShieldResporn, sr is null and the shield is destroyed
            // without a respawn.
            if (sr != null)
            {
                sr.Timer();
            }
            // The respawn is scheduled on the parent's component, so destroying this child does
            // not cancel the pending Invoke.
            Destroy(gameObject, DeathDuration);
        }
    }
}
