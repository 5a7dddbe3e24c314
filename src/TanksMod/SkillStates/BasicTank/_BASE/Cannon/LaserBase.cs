/*
 * Runs a hitscan laser skill in one of two modes chosen by the continuous flag. In single-shot
 * mode it fires one BulletAttack after an attack-speed-scaled delay, or at once on entry, draws a
 * shrinking line with muzzle and impact effects, and leaves after the delay plus the duration. In
 * continuous mode it fires again every duration seconds for as long as the state runs, and keeps a
 * looping muzzle, line and impact on a laserEffectHandler component that it finds or adds on the
 * controller, matched by skillName, and removes again in OnExit. Damage goes out only on the
 * authority; recoil, sound, knockback and visuals run on every peer that runs the state.
 */
using EntityStates;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules.Components.FX;

namespace TanksMod.SkillStates.BasicTank._BASE.Cannon
{
    class LaserBase : BasicSkillBase
    {

        /// <summary>
        /// Key used to match this skill to its laserEffectHandler in continuous mode; OnEnter and
        /// OnExit both compare handler names against it.
        /// </summary>
        public string skillName;

        public float damageCoefficient;
        /// <summary>
        /// True makes the state fire repeatedly with a persistent beam; false fires once and
        /// leaves.
        /// </summary>
        public bool continuous;

        public laserEffectHandler laserEffectHandler;

        //balance
        public float procCoefficient = 1f;
        public float range = 1000f;
        public DamageType damageType = DamageType.Generic;
        public BulletAttack.FalloffModel falloffModel = BulletAttack.FalloffModel.DefaultBullet;
        public LayerMask stopperMask = LayerIndex.CommonMasks.bullet;
        /// <summary>
        /// smartCollision, sniper, hitScanRadius, range and stopperMask are passed straight into
        /// the BulletAttack.
        /// </summary>
        public bool smartCollision;

        public bool sniper;

        public float hitScanRadius = 0.75f;

        public string sound;

        public string impactSound;

        //appearance
        public GameObject laserPrefab = Modules.Assets.laserEffect;

        public GameObject laserMuzzlePrefab = Modules.Assets.laserMuzzleEffect;

        public GameObject laserImpactPrefab = Modules.Assets.laserImpactEffect;

        /// <summary>
        /// Passed to the LineRenderer_ShrinkOverTime added to each single-shot line.
        /// </summary>
        public float shrinkRate = 2;

        public float laserScale = 1f;

        public Color laserColor = Color.white;

        public float laserMuzzleSize = 1f;

        public float laserImpactSize = 1f;

        /// <summary>
        /// In single-shot mode this holds the last line drawn; OnExit destroys it five seconds
        /// after the state ends.
        /// </summary>
        public LineRenderer laserLine;

        GameObject newMuzzlePrefab;

        GameObject newImpactPrefab;

        // Effector: Cast Origin
        public Transform targetMuzzle;

        // Other
        public float minSpread = 0f;
        public float maxSpread = 0.1f;
        public float recoilAmplitude = 3f;
        public float characterKnockbackForce;

        // Durations
        protected float baseDuration = 0.25f;
        /// <summary>
        /// Fires inside OnEnter and queues the main state at once, skipping the delayed shot in
        /// FixedUpdate.
        /// </summary>
        public bool fireOnEnter = false;

        // Base skill class specific
        private float duration;

        // Primary cannon specific
        public float baseDelayBeforeFiringProjectile = 0f;
        /// <summary>
        /// Base delay divided by attack speed, e.g. 0.5 s at attack speed 2 gives 0.25 s.
        /// </summary>
        protected float delayBeforeFiringProjectile;
        private bool firedProjectile;

        // Other
        public bool AOEOnHit = false;
        public float blastRadius = 1f;
        public float blastForce = 0f;

        public override void OnEnter()
        {
            base.OnEnter();
            if (targetMuzzle == null)
                targetMuzzle = GetSecondaryMuzzle();
            duration = baseDuration / attackSpeedStat;
            delayBeforeFiringProjectile = baseDelayBeforeFiringProjectile / attackSpeedStat;

            // Handle continuity of laser
            if (continuous)
            {
                // When the controller has no handler at all, one is added and named for this
                // skill.
                if (controller.GetComponents<laserEffectHandler>().Length == 0)
                {
                    if (!laserEffectHandler)
                    {
                        laserEffectHandler = controller.gameObject.AddComponent<laserEffectHandler>();
                        laserEffectHandler.laserName = skillName;
                    }
                }
                // Reuses a handler whose name matches skillName; when a handler with another name
                // is met and none is assigned yet, a new one is added for this skill.
                foreach (laserEffectHandler l in controller.GetComponents<laserEffectHandler>())
                {
                    if (l.laserName != skillName)
                    {
                        if (!laserEffectHandler)
                        {
                            laserEffectHandler = controller.gameObject.AddComponent<laserEffectHandler>();
                            laserEffectHandler.laserName = skillName;
                        }
                    }
                    else
                    {
                        laserEffectHandler = l;
                    }
                }
            }
            else
            {
                // With fireOnEnter set, firedProjectile stays false, so the exit check in
                // FixedUpdate never passes; leaving is driven by the SetNextStateToMain call here.
                if (fireOnEnter)
                {
                    FireLaser();
                    outer.SetNextStateToMain();
                }
            }
            
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (continuous)
            {
                // fixedAge starts at 0, so the first continuous shot waits a full duration.
                // Resetting it makes the state repeat with no exit of its own. Example: 0.25 s at
                // attack speed 1.25 is 0.2 s, or five shots per second.
                if (base.fixedAge >= duration)
                {
                    FireLaserContinuous();
                    base.fixedAge = 0;
                }
                // The beam visuals update every tick, not only on the ticks that fire.
                LaserEffectContinuous(GetAimRay());
            }
            else
            {
                if (base.fixedAge >= delayBeforeFiringProjectile && !firedProjectile)
                {
                    if (!fireOnEnter)
                    {
                        // Fire laser
                        FireLaser();
                        firedProjectile = true;
                    }    
                }
                // Example: a 0.25 s delay plus a 0.25 s duration leaves the state 0.5 s after
                // entry.
                if (firedProjectile && base.fixedAge >= delayBeforeFiringProjectile + duration) outer.SetNextStateToMain();
            }  
        }

        public override void OnExit()
        {
            base.OnExit();
            if (continuous)
            {
                // Removes every handler named for this skill; the muzzle, line and impact objects
                // it references are not destroyed here.
                foreach (laserEffectHandler l in controller.GetComponents<laserEffectHandler>())
                {
                    if (l.laserName == skillName)
                        Destroy(l);
                }
            }
            else
            {
                if (laserLine)
                {
                    // The delays keep the last line and effects in the scene a little while after
                    // the state ends.
                    Destroy(laserLine.gameObject, 5);
                }
                if (newMuzzlePrefab)
                {
                    Destroy(newMuzzlePrefab.gameObject, 10);
                }
                if (newImpactPrefab)
                {
                    Destroy(newImpactPrefab.gameObject, 10);
                }
                
            }
        }

        private void FireLaserContinuous()
        {
            Ray aimRay = GetAimRay();

            // Recoil, sound and the knockback below run on every peer that runs the state; only
            // the BulletAttack is limited to the authority.
            AddRecoil(-1f * recoilAmplitude, -2f * recoilAmplitude, -0.5f * recoilAmplitude, 0.5f * recoilAmplitude);

            Util.PlaySound(sound, gameObject);

            if (base.isAuthority)
            {
                new BulletAttack
                {
                    bulletCount = 1,
                    aimVector = GetMainGunDirection(aimRay),
                    origin = aimRay.origin,

                    //damage
                    damage = damageCoefficient * base.characterBody.damage,
                    damageColorIndex = DamageColorIndex.Default,
                    damageType = damageType,

                    procChainMask = new ProcChainMask(),
                    procCoefficient = procCoefficient,

                    //falloff
                    falloffModel = falloffModel,
                    maxDistance = range,

                    // Mask and hit detection
                    hitMask = LayerIndex.CommonMasks.bullet,
                    minSpread = minSpread,
                    maxSpread = maxSpread,
                    isCrit = base.RollCrit(),
                    owner = base.gameObject,
                    radius = hitScanRadius,
                    sniper = sniper,
                    smartCollision = smartCollision,
                    stopperMask = stopperMask,
                    weapon = null,

                    //tracers n hit effects
                    tracerEffectPrefab = null,
                    spreadPitchScale = 0.25f,
                    spreadYawScale = 0.25f,
                    queryTriggerInteraction = QueryTriggerInteraction.UseGlobal,
                    hitEffectPrefab = null
                }.Fire();
            }

            // Pushes the body opposite the gun direction; with the default force of 0 nothing
            // changes.
            base.characterMotor.velocity -= GetMainGunDirection(aimRay) * characterKnockbackForce;
        }

        private void FireLaser()
        {
            Transform muzzle = targetMuzzle;
            Ray aimRay = GetAimRay();

            AddRecoil(-1f * recoilAmplitude, -2f * recoilAmplitude, -0.5f * recoilAmplitude, 0.5f * recoilAmplitude);

            Util.PlaySound(sound, gameObject);

            if (base.isAuthority)
            {
                new BulletAttack
                {
                    bulletCount = 1,
                    aimVector = GetMainGunDirection(aimRay),
                    origin = aimRay.origin,

                    //damage
                    damage = damageCoefficient * base.characterBody.damage,
                    damageColorIndex = DamageColorIndex.Default,
                    damageType = damageType,

                    procChainMask = new ProcChainMask(),
                    procCoefficient = procCoefficient,

                    //falloff
                    falloffModel = falloffModel,
                    maxDistance = range,

                    // Mask and hit detection
                    hitMask = LayerIndex.CommonMasks.bullet,
                    minSpread = minSpread,
                    maxSpread = maxSpread,
                    isCrit = base.RollCrit(),
                    owner = base.gameObject,
                    radius = hitScanRadius,
                    sniper = sniper,
                    smartCollision = smartCollision,
                    stopperMask = stopperMask,
                    weapon = null,

                    //tracers n hit effects
                    tracerEffectPrefab = null,
                    spreadPitchScale = 0.25f,
                    spreadYawScale = 0.25f,
                    queryTriggerInteraction = QueryTriggerInteraction.UseGlobal,
                    hitEffectPrefab = null
                }.Fire();

                if (AOEOnHit)
                {
                    Vector3 vect = GetSecondaryMuzzle().position;

                    // Fallback blast point: 1000 units along the gun direction from the aim
                    // origin, used when the raycast from the secondary muzzle misses or hits the
                    // body's own transform.
                    Vector3 position = aimRay.origin + GetMainGunDirection(aimRay).normalized * 1000;

                    RaycastHit raycastHit;

                    if (Physics.Raycast(vect, GetMainGunDirection(aimRay), out raycastHit))
                    {
                        if (raycastHit.transform != base.characterBody.transform)
                        {
                            position = raycastHit.point;
                        }
                    }

                    new BlastAttack
                    {
                        position = position,
                        baseDamage = damageCoefficient * base.characterBody.damage / 2,
                        damageType = DamageType.Generic,
                        damageColorIndex = DamageColorIndex.Default,
                        teamIndex = base.characterBody.teamComponent.teamIndex,
                        baseForce = blastForce,
                        bonusForce = new Vector3(0, 1000, 0),
                        radius = blastRadius,
                        falloffModel = BlastAttack.FalloffModel.None,
                        procCoefficient = 1f,
                        attacker = base.gameObject,
                        inflictor = base.gameObject,
                        crit = base.RollCrit(),
                        procChainMask = new ProcChainMask()
                    }.Fire();
                }
            }

            base.characterMotor.velocity -= GetMainGunDirection(aimRay) * characterKnockbackForce;

            if (laserMuzzlePrefab)
            {
                // The muzzle flash is made once per state, and only if the prefab has a Recolor is
                // it tinted.
                if (!newMuzzlePrefab)
                {
                    newMuzzlePrefab = GameObject.Instantiate(laserMuzzlePrefab, muzzle.position, muzzle.rotation);
                    if (newMuzzlePrefab.GetComponent<Recolor>())
                        newMuzzlePrefab.GetComponent<Recolor>().newColor = laserColor;
                    newMuzzlePrefab.transform.localScale *= laserMuzzleSize;
                }  
            }

            LaserEffect(aimRay);
        }

        private void LaserEffect(Ray aimRay)
        {
            if (laserPrefab)
            {
                // Each call makes a new line parented to the muzzle at local zero, so the line's
                // start follows the muzzle.
                laserLine = GameObject.Instantiate(laserPrefab, targetMuzzle.position, targetMuzzle.rotation).GetComponent<LineRenderer>();
                laserLine.gameObject.transform.parent = targetMuzzle.transform;
                laserLine.transform.localPosition = Vector3.zero;

            }
            if (laserLine)
            {
                laserLine.startColor = this.laserColor;
                laserLine.endColor = this.laserColor;

                LineRenderer_ShrinkOverTime shrink = laserLine.gameObject.AddComponent<LineRenderer_ShrinkOverTime>();
                shrink.rate = shrinkRate;
                shrink.SetScale(laserScale);

                // The line runs from the secondary muzzle to the raycast hit, or to 1000 units out
                // from the aim origin when the ray misses or only hits the body itself.
                Vector3 vect = GetSecondaryMuzzle().position;

                Vector3 position = aimRay.origin + GetMainGunDirection(aimRay).normalized * 1000;

                RaycastHit raycastHit;

                if (Physics.Raycast(vect, GetMainGunDirection(aimRay), out raycastHit))
                {
                    if (raycastHit.transform != base.characterBody.transform)
                    {
                        position = raycastHit.point;

                        if (laserImpactPrefab)
                        {
                            // The impact effect is made once per state, at the first valid hit.
                            if (!newImpactPrefab)
                            {
                                newImpactPrefab = GameObject.Instantiate(laserImpactPrefab, raycastHit.point, Quaternion.identity);
                                if (newImpactPrefab.GetComponent<Recolor>())
                                    newImpactPrefab.GetComponent<Recolor>().newColor = laserColor;
                                newImpactPrefab.transform.localScale *= laserImpactSize;
                            }
                        }
                    }
                }

                laserLine.SetPosition(0, vect);
                laserLine.SetPosition(1, position);

                // Plays whether or not the ray hit anything.
                Util.PlaySound(impactSound, gameObject);
            }
        }

        private void LaserEffectContinuous(Ray aimRay)
        {
            // The first tick makes a looping muzzle effect; later ticks move it to the muzzle.
            // Unlike the single-shot path, scale is set to an absolute size and Recolor is assumed
            // present.
            if (laserEffectHandler.muzzle == null)
            {
                laserEffectHandler.muzzle = GameObject.Instantiate(laserMuzzlePrefab, targetMuzzle.position, targetMuzzle.rotation);
                laserEffectHandler.muzzle.GetComponent<Recolor>().newColor = laserColor;
                laserEffectHandler.muzzle.transform.localScale = Vector3.one * laserMuzzleSize;
                laserEffectHandler.muzzle.GetComponent<ParticleSystem>().loop = true;
                // Adding Color.black * 2 raises only the alpha by 2.
                laserEffectHandler.muzzle.GetComponent<ParticleSystem>().startColor = laserColor + (Color.black * 2);
            }
            else
            {
                laserEffectHandler.muzzle.transform.position = targetMuzzle.position;
            }

            if (!laserEffectHandler.laserLine)
            {
                // On the tick the line is created, its ends are not placed yet; they are set from
                // the next tick on.
                laserEffectHandler.laserLine = GameObject.Instantiate(laserPrefab, targetMuzzle.position, targetMuzzle.rotation).GetComponent<LineRenderer>();
                laserEffectHandler.laserLine.gameObject.transform.parent = targetMuzzle.transform;
                laserEffectHandler.laserLine.transform.localPosition = Vector3.zero;
            }
            else
            {
                laserEffectHandler.laserLine.startColor = this.laserColor;
                laserEffectHandler.laserLine.endColor = this.laserColor;

                Vector3 vect = GetSecondaryMuzzle().position;

                Vector3 position = aimRay.origin + GetMainGunDirection(aimRay).normalized * 1000;

                RaycastHit raycastHit;

                if (Physics.Raycast(vect, GetMainGunDirection(aimRay), out raycastHit))
                {
                    if (raycastHit.transform != base.characterBody.transform)
                    {
                        position = raycastHit.point;

                        if (laserEffectHandler.impact == null)
                        {
                            // The impact is made on the first tick that hits something other than
                            // the body, then reused.
                            laserEffectHandler.impact = GameObject.Instantiate(laserImpactPrefab, raycastHit.point, Quaternion.identity);
                            laserEffectHandler.impact.GetComponent<Recolor>().newColor = laserColor;
                            laserEffectHandler.impact.transform.localScale = Vector3.one * laserImpactSize;
                            laserEffectHandler.impact.GetComponent<ParticleSystem>().loop = true;
                        }
                    }
                }

                // Once it exists, the impact follows the end point every tick, including the
                // 1000-unit fallback when nothing is hit.
                if (laserEffectHandler.impact)
                    laserEffectHandler.impact.transform.position = position;

                laserEffectHandler.laserLine.SetPosition(0, vect);
                laserEffectHandler.laserLine.SetPosition(1, position);
            }
        }

        /// <summary>
        /// Only interrupts at PrioritySkill or higher can cut this state short.
        /// </summary>
        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.PrioritySkill;
        }
    }
}
