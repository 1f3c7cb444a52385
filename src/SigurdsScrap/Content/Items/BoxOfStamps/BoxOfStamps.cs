/*
 * A pickable scrap item loses value in steps as stamps are shaken out. Stamps shake out when the
 * box is jiggled while its holder sprints, or after several drops that land far enough apart.
 * Neither happens in the ship phase or on the level whose ID is 3. The owner fixes a base of a
 * tenth of the scrap value and sends it with the next step to every peer, and each peer sets the
 * value to base × (10 − step) and plays the animation. Only the base is saved. On load the step is
 * worked back from the scrap value, and clients that join later ask the server for the base and
 * step.
 */
using GameNetcodeStuff;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.Serialization;

namespace SigurdsScrap.Content.Items.BoxOfStamps
{
    public class BoxOfStamps : GrabbableObject
    {
        [Header("Stamps visuals")]
        [SerializeField]
        private Animator anim;
        [SerializeField]
        private ParticleSystem particles;

        [Header("Stamps audio")]
        [SerializeField]
        private AudioClip[] fallAudios;

        [Header("Stamps tuning")]
        [SerializeField]
        [Tooltip("What is the chance that stamps will be shaken out each time the box is jiggled while sprinting?")]
        private float jiggleChance = 100f;
        [SerializeField]
        [Tooltip("How much horizontal distance between drops reduces stability?")]
        private float juggleDistance;
        [SerializeField]
        [Tooltip("How much stability is lost from a juggle? At 0% stability, some item value is lost.")]
        private float instability = 0.3f;
        [SerializeField]
        [Tooltip("How much stability is restored per second?")]
        private float stability = 0.05f;

        /// <summary>
        /// A tenth of the original scrap value. Zero means the box has not been shaken yet. It is
        /// the only value saved.
        /// </summary>
        private int baseValue;
        /// <summary>
        /// Current shake step, from 0 to 6, copied into the Animator's Progress parameter.
        /// </summary>
        private int animProgress;

        private float juggleProgress;
        /// <summary>
        /// Horizontal (x, z) position of the previous drop; it starts at the origin.
        /// </summary>
        private Vector2 lastDropPos;

        private AudioSource itemAudio;

        public override void Start()
        {
            base.Start();
            this.itemAudio = this.GetComponent<AudioSource>();
        }

        public override void OnNetworkSpawn()
        {
            base.OnNetworkSpawn();
            // Only the server loaded the save, so a client asks it for the base and step.
            if (!this.IsServer)
            {
                this.RequestStampBoxRpc();
            }
        }

        public override void JiggleItemEffect(float audioVolume)
        {
            base.JiggleItemEffect(audioVolume);
            if (
                this.AreStampsLoose()
                && this.playerHeldBy != null
                && this.playerHeldBy.isSprinting
                && UnityEngine.Random.Range(0f, 100f) <= this.jiggleChance
            )
            {
                this.ShakeOutStamps();
            }
        }

        private bool AreStampsLoose()
        {
            if (StartOfRound.Instance != null)
            {
                if (StartOfRound.Instance.inShipPhase)
                {
                    return false;
                }
                if (StartOfRound.Instance.currentLevelID == 3)
                {
                    return false;
                }
            }
            return true;
        }

        private void ShakeOutStamps()
        {
            if (this.IsOwner)
            {
                // The base is fixed on the first shake: a scrap value of 85 truncates to a base of
                // 8, so step 1 already sets the value to 72.
                if (baseValue == 0 && this.scrapValue > 0)
                {
                    baseValue = (int)(this.scrapValue * 0.1f);
                }
                // The step is capped at 6, which leaves four times the base. The owner only sends
                // the RPC, and its own state changes when the RPC runs on it as well.
                if (baseValue > 0 && animProgress < 6)
                {
                    this.SyncStampBoxRpc(baseValue, animProgress + 1);
                }
            }
        }

        [Rpc(SendTo.Everyone)]
        private void SyncStampBoxRpc(int syncValue, int syncAnim)
        {
            // Example: base 8 and step 3 give 8 × 7 = 56.
            int value = syncValue * (10 - syncAnim);
            this.SetScrapValue(value);
            this.baseValue = syncValue;
            this.UpdateAnimation(syncAnim);
        }

        [Rpc(SendTo.Server)]
        private void RequestStampBoxRpc()
        {
            // As on load, zero means the box was never shaken and there is nothing to send.
            if (this.baseValue > 0)
            {
                this.LoadStampBoxRpc(this.baseValue, this.animProgress);
            }
        }

        [Rpc(SendTo.NotServer)]
        private void LoadStampBoxRpc(int syncValue, int syncAnim)
        {
            this.baseValue = syncValue;
            // Restores the base and the step without playing a fall sound.
            this.UpdateAnimation(syncAnim, false);
        }

        private void UpdateAnimation(int progress, bool fresh = true)
        {
            if (fresh)
            {
                // Only fresh shakes play a random clip from fallAudios.
                RoundManager.PlayRandomClip(this.itemAudio, this.fallAudios, true, 0.75f, -1, 1000);
            }
            this.animProgress = progress;
            this.anim.SetInteger("Progress", this.animProgress);
            this.anim.SetTrigger("Jiggle");
        }

        public override void PlayDropSFX()
        {
            base.PlayDropSFX();
            Vector2 dropPosition = new Vector2(this.transform.position.x, this.transform.position.z);
            if (this.AreStampsLoose())
            {
                float distance = Vector2.Distance(dropPosition, this.lastDropPos);
                // Drops closer than juggleDistance to the previous one add nothing; with
                // juggleDistance at zero, every drop counts.
                if (distance >= this.juggleDistance)
                {
                    this.juggleProgress += this.instability;
                    if (this.juggleProgress >= 1f)
                    {
                        // Reset before shaking, so one drop that goes past 1 triggers only one
                        // shake.
                        this.juggleProgress = 0f;
                        this.ShakeOutStamps();
                    }
                }
            }
            // Updated even when stamps are not loose, so distance is always measured from the
            // latest drop.
            this.lastDropPos = dropPosition;
        }

        public override void Update()
        {
            base.Update();
            if (this.juggleProgress > 0f)
            {
                this.juggleProgress = Mathf.Max(this.juggleProgress - (this.stability * Time.deltaTime), 0f);
            }
        }

        public override int GetItemDataToSave()
        {
            // The base class result is discarded; only baseValue is stored.
            base.GetItemDataToSave();
            return this.baseValue;
        }

        public override void LoadItemSaveData(int saveData)
        {
            base.LoadItemSaveData(saveData);
            this.baseValue = saveData;
            if (this.baseValue == 0)
            {
                return;
            }
            // The step is worked back from the loaded scrap value: base 8 with value 56 gives (80
            // − 56) / 8 = 3.
            this.StartCoroutine(
                this.SetAnimationAfterDelay(
                    (this.baseValue * 10 - this.scrapValue) / this.baseValue,
                    false
                )
            );
        }

        private IEnumerator SetAnimationAfterDelay(int progress, bool fresh = true)
        {
            // Waits for the next physics step and the end of that frame before applying the
            // animation.
            yield return new WaitForFixedUpdate();
            yield return new WaitForEndOfFrame();
            this.UpdateAnimation(progress, fresh);
        }
    }
}
