/*
 * Fires the Ultrantenna self-shock within a single tick. OnEnter raises the game's character-death
 * event for a throwaway health object, with this character as the attacker. It then spawns
 * lightning bursts shaped to each mesh of the character model and plays a sound. On the authority
 * client it also fires a shock blast around the character, whose damage scales with the stack
 * count of listed items. FixedUpdate then hands control straight to ShockCooldown.
 */
using EntityStates;
using RoR2;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._PRIMARY.Ultrantenna
{
    internal class ActivateSelfShock : BasicSkillBase
    {
        private BlastAttack attack;

        public override void OnEnter()
        {
            base.OnEnter();

            // A temporary object with a HealthComponent, placed at the character's position,
            // serves as the victim in the damage report.
            HealthComponent health = new GameObject("TempHealth").AddComponent<HealthComponent>();

            health.transform.position = this.transform.position;

            DamageInfo damageInfo = new DamageInfo();
            damageInfo.damage = 1f;
            damageInfo.crit = base.RollCrit();
            damageInfo.attacker = this.gameObject;
            damageInfo.inflictor = this.gameObject;
            // The report uses 1 damage and the character's own combined health. This character is
            // both attacker and inflictor, so kill-triggered effects credit it.
            DamageReport damageReport = new DamageReport(damageInfo, health, damageInfo.damage, base.healthComponent.combinedHealth);


            // Raising the death event here runs the game's on-kill handling without any enemy
            // dying. It runs on every client, not only the authority.
            GlobalEventManager.instance.OnCharacterDeath(damageReport);

            health.Suicide();
            // The temporary object is killed and destroyed right after, so it exists only within
            // this call.
            UnityEngine.Object.Destroy(health.gameObject);

            // Spawns one burst per MeshRenderer, emitted from that renderer's surface. Each burst
            // destroys itself when it stops, and is destroyed after 5 s in any case.
            foreach (MeshRenderer meshRenderer in this.characterBody.modelLocator.modelTransform.GetComponentsInChildren<MeshRenderer>())
            {
                GameObject burstEffect = UnityEngine.Object.Instantiate(Modules.Assets.lightningBurstEffect, this.transform.position, this.transform.rotation);
                ParticleSystem particleSystem = burstEffect.GetComponent<ParticleSystem>();
                ParticleSystem.MainModule main = particleSystem.main;
                main.stopAction = ParticleSystemStopAction.Destroy;
                ParticleSystem.TrailModule trails = particleSystem.trails;
                // Trail colors follow the current glow color from the color runtime.
                trails.colorOverLifetime = GetColorRuntime().currentGlowColor;
                trails.colorOverTrail = GetColorRuntime().currentGlowColor;
                ParticleSystem.ShapeModule shape = particleSystem.shape;
                shape.meshRenderer = meshRenderer;
                UnityEngine.Object.Destroy(burstEffect, 5f);
            }

            // Skinned meshes need the SkinnedMeshRenderer shape type set explicitly; otherwise
            // this loop matches the one above.
            foreach (SkinnedMeshRenderer meshRenderer in this.characterBody.modelLocator.modelTransform.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                GameObject burstEffect = UnityEngine.Object.Instantiate(Modules.Assets.lightningBurstEffect, this.transform.position, this.transform.rotation);
                ParticleSystem particleSystem = burstEffect.GetComponent<ParticleSystem>();
                ParticleSystem.MainModule main = particleSystem.main;
                main.stopAction = ParticleSystemStopAction.Destroy;
                ParticleSystem.TrailModule trails = particleSystem.trails;
                trails.colorOverLifetime = GetColorRuntime().currentGlowColor;
                trails.colorOverTrail = GetColorRuntime().currentGlowColor;
                ParticleSystem.ShapeModule shape = particleSystem.shape;
                shape.shapeType = ParticleSystemShapeType.SkinnedMeshRenderer;
                shape.skinnedMeshRenderer = meshRenderer;
                UnityEngine.Object.Destroy(burstEffect, 5f);
            }

            Util.PlaySound("Play_Ultrantenna", base.gameObject);

            if (base.isAuthority)
            {
                attack = new BlastAttack();
                attack.attacker = this.gameObject;
                attack.inflictor = this.gameObject;
                attack.teamIndex = this.characterBody.teamComponent.teamIndex;
                attack.position = this.gameObject.transform.position;
                attack.radius = StaticValues.ultrantenna_BlastRadius;
                // With no falloff, every target inside the radius takes the full damage.
                attack.falloffModel = BlastAttack.FalloffModel.None;
                // Damage is multiplied by the summed item stacks. Two Tooth and one Bandolier give
                // 3, so the damage is damageStat × coefficient × 3; with none of the items the sum
                // is 0, and so is the base damage.
                attack.baseDamage = damageStat * StaticValues.ultrantenna_Damage_Coefficient * GetDamageFromItems();
                attack.crit = base.RollCrit();
                attack.damageType = DamageType.Shock5s;
                attack.procCoefficient = 1;
                attack.damageType.damageSource = DamageSource.Primary;

                attack.Fire();
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (base.isAuthority)
            {
                // Every authority tick moves on, so this state lasts a single fixed update.
                outer.SetNextState(new ShockCooldown());
            }
        }

        public override void OnExit()
        {
            base.OnExit();
        }

        private int GetDamageFromItems()
        {
            // Sums the stack counts of thirteen items; each copy of a stacked item counts once.
            int total = 0;

            total += GetBonusFromItemInInventory(RoR2.RoR2Content.Items.IgniteOnKill);
            total += GetBonusFromItemInInventory(RoR2.RoR2Content.Items.Tooth);
            total += GetBonusFromItemInInventory(RoR2.RoR2Content.Items.ExplodeOnDeath);
            total += GetBonusFromItemInInventory(RoR2.RoR2Content.Items.Talisman);
            total += GetBonusFromItemInInventory(RoR2.DLC2Content.Items.IncreaseDamageOnMultiKill);
            total += GetBonusFromItemInInventory(RoR2.RoR2Content.Items.WarCryOnMultiKill);
            total += GetBonusFromItemInInventory(RoR2.DLC1Content.Items.MoveSpeedOnKill);
            total += GetBonusFromItemInInventory(RoR2.RoR2Content.Items.BonusGoldPackOnKill);
            total += GetBonusFromItemInInventory(RoR2.RoR2Content.Items.Bandolier);
            total += GetBonusFromItemInInventory(RoR2.RoR2Content.Items.KillEliteFrenzy);
            total += GetBonusFromItemInInventory(RoR2.RoR2Content.Items.HeadHunter);
            total += GetBonusFromItemInInventory(RoR2.RoR2Content.Items.GhostOnKill);
            total += GetBonusFromItemInInventory(RoR2.RoR2Content.Items.BarrierOnKill);

            return total;
        }

        private int GetBonusFromItemInInventory(ItemDef item)
        {
            int bonus = 0;
            // Returns the raw stack count, which is 0 when the item is absent.
            int itemCount = this.characterBody.inventory.GetItemCount(item);

            bonus += itemCount;

            return bonus;
        }
    }
}
