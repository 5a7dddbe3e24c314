/*
 * Drives the per-frame visuals of a tank character. Awake gathers the sibling components. Start
 * finds the model's root, an optional extra root and a weight-point rigidbody that it detaches
 * from the hierarchy, then caches the active identifiers from the model's ComponentsHandler twice:
 * once at once and again one second later. Each frame Update animates turrets, guns, wheels and
 * track belts while the body is alive, unfrozen and not crashed, then tints dust to the ground
 * surface, refreshes overlay flags and hides charge sparks. Other components call the public
 * thruster, fire-trail and minigun-heat methods and the lookup helpers, which search only the
 * cached arrays. Damage taken on the server pushes the weight point away from the attacker.
 */
using RoR2;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using TanksMod.Modules.Components.User;
using System.Collections.Generic;

namespace TanksMod.Modules.Components.BasicTank
{
    /// <summary>
    /// Implementing IOnTakeDamageServerReceiver makes the health component hand each server-side
    /// damage report to OnTakeDamageServer. The component expects TankController, CharacterBody,
    /// HealthComponent, ModelLocator and the others to sit on the same GameObject.
    /// </summary>
    public class VisualRuntime : NetworkBehaviour, IOnTakeDamageServerReceiver
    {
        // Components:
        public float previousHealth;
        // The Handler Holder
        public ComponentsHandler handler;
        // Syncing
        public CheesePlayerHandler sync;
        // Tank main component
        public TankController tank;
        // Tank configuration runtime component
        public TankConfiguration config;
        // Tank mesh component
        public MeshRuntime mesh;
        // Color component
        public ColorRuntime color;
        // Character body component
        public CharacterBody charBody;
        /// <summary>
        /// Update and GroundDustEffect read the motor's velocity and grounded state without a null
        /// check, so a tank body needs this component.
        /// </summary>
        public CharacterMotor motor;
        public CharacterDirection direction;
        public HealthComponent health;
        public ModelLocator modelLocator;
        public ChildLocator childLocator;
        /// <summary>
        /// Supplies the item bonus that UpdateGeneratedTankAnimations adds to the main turret's
        /// rotate speed. It must be present whenever mainTurret is set.
        /// </summary>
        public TankBonuses bonuses;

        // Gameobjects:
        // Root object
        public GameObject root;
        /// <summary>
        /// Stays null when the model's ChildLocator has no "ROOTEXTRA" entry.
        /// </summary>
        public GameObject rootExtra;
        /// <summary>
        /// UpdateGeneratedTankAnimations writes this onto the root every animated frame, so scaling
        /// the root directly is overwritten. Change this field instead.
        /// </summary>
        public Vector3 rootScale = Vector3.one;
        /// <summary>
        /// Written to the root's localPosition every animated frame. The default of zero pins the
        /// root to its parent's origin.
        /// </summary>
        public Vector3 rootPosition;
        // Weight point
        public Rigidbody weightPoint;
        public bool resetRootRotationToGround;
        // Turrets:
        // Main turret object
        public Turret mainTurret;
        // All turrets in the array
        public Turret[] turrets;
        // All guns in the array
        public Gun[] guns;

        // Arrays of the different handler types
        private ObjectHandler[] objectHandlers;
        /// <summary>
        /// This array and the ones below stay null until GetIdentifiers runs in Start. The lookup
        /// and effect methods iterate them directly, so they should not be called before then.
        /// </summary>
        private ParticleIdentifier[] particleIdentifiers;
        private PointIdentifier[] pointIdentifiers;
        private ObjectIdentifier[] objectIdentifiers;
        private AnimationIdentifier[] animationIdentifiers;
        private TrackBeltRender[] trackBeltRenders;
        private WheelsManager[] wheelsManagers;
        /// <summary>
        /// Holds the ThrusterJump-typed subset of particleIdentifiers, used by JumpThrusterEffects
        /// and JumpThrusterEffectScale.
        /// </summary>
        private ParticleIdentifier[] jumpThrusterIdentifiers;
        /// <summary>
        /// Holds the JumpBoostSupport-typed subset of objectIdentifiers, whose "BoosterHinge"
        /// children JumpBoosterLid swings.
        /// </summary>
        private ObjectIdentifier[] jumpThrusterSupportIdentifiers;
        // Minigun Specials
        public Transform minigunBarrel;
        /// <summary>
        /// Looked up lazily in UpdateGeneratedTankAnimations and only for bodies that pass
        /// Helpers.HasRequiredTankBody. MinigunOverheatEffect dereferences it, so that lookup has
        /// to have succeeded first.
        /// </summary>
        public Transform minigunBarrelHeat;
        // Missile Launcher Specials
        public Gun missileLauncherLeft;
        /// <summary>
        /// The first active gun named "MissleLauncherLeft" or "MissleLauncherRight" is captured
        /// into these fields and frozen, so it no longer follows the aim direction.
        /// </summary>
        public Gun missileLauncherRight;
        // Effects processes:
        // Thruster Effects processed state
        private bool playingJumpThrusters;
        // Thruster Effects scale level 
        private float jumpThrusterScale;
        // Support Thruster Effects processed state
        private bool playingJumpSupportThrusters;
        // Support Thruster Effects scale level
        private float jumpSupportThrusterScale;
        // Ground related effects color
        public Color groundColor;
        // Rotation locks for making tank rotation more smooth
        public bool lockTurret;
        public bool lockTurretManually;

        // Charge Sparks for resetting them when enabled lol
        private Transform ChargeSparks;

        /// <summary>
        /// Runs before OnEnable and Start, so charBody is already set when OnEnable subscribes. The
        /// handler is read from the model transform, which must exist if a ModelLocator does.
        /// </summary>
        private void Awake()
        {
            #region Get Components
            // Components
            tank = GetComponent<TankController>();
            config = GetComponent<TankConfiguration>();
            direction = GetComponent<CharacterDirection>();
            mesh = GetComponent<MeshRuntime>();
            color = GetComponent<ColorRuntime>();
            charBody = GetComponent<CharacterBody>();
            motor = GetComponent<CharacterMotor>();
            health = GetComponent<HealthComponent>();
            modelLocator = GetComponent<ModelLocator>();
            bonuses = GetComponent<TankBonuses>();

            // Get handler from the model
            if (modelLocator) handler = modelLocator.modelTransform.GetComponent<ComponentsHandler>();
            #endregion
        }

        private void Start()
        {
            #region Get ChildLocator
            if (modelLocator)
            {
                // The model is expected to have a ChildLocator with a "ROOT" entry, because the
                // next line dereferences both without checks.
                childLocator = modelLocator.modelTransform.GetComponent<ChildLocator>();


                // Find the root objects of the model
                root = childLocator.FindChild("ROOT").gameObject;
                // FindChild is called twice, so the extra root is optional and is looked up only
                // when the entry exists.
                if (childLocator.FindChild("ROOTEXTRA") != null) rootExtra = childLocator.FindChild("ROOTEXTRA").gameObject;

                // GetIdentifiers needs the handler taken from the model. The delayed second call
                // rebuilds every array from what is active one second later, adding objects
                // switched on in that time and dropping ones switched off.
                if (modelLocator.modelTransform)
                {
                    // Find required handlers and identifiers
                    GetIdentifiers(); StartCoroutine(GetIdentifiersDelayed());
                }
            }

            // For getting children stuff, later will add more stuff
            if (childLocator)
            {
                if (childLocator.FindChild("WeightPoint"))
                {
                    // The entry must carry a Rigidbody. It is detached right after, so OnDestroy
                    // has to clean it up.
                    weightPoint = childLocator.FindChild("WeightPoint").GetComponent<Rigidbody>();

                    // Parenting it bad, when it is parented, it breaks and updates from character movement
                    // So do not parent it :)
                    weightPoint.transform.parent = null;
                }
            }
            #endregion
        }

        private IEnumerator GetIdentifiersDelayed()
        {
            // Each cached array is replaced wholesale after this wait, so references taken from
            // the old arrays are not updated.
            yield return new WaitForSeconds(1f);
            GetIdentifiers();
        }

        /// <summary>
        /// Takes a snapshot filtered by activeInHierarchy. Objects activated later are invisible to
        /// every lookup until this runs again. The handler must be non-null.
        /// </summary>
        private void GetIdentifiers()
        {
            objectHandlers = handler.objectHandlers.Where(t => t.gameObject.activeInHierarchy).ToArray();
            turrets = handler.turrets.Where(t => t.gameObject.activeInHierarchy).ToArray();
            guns = handler.guns.Where(g => g.gameObject.activeInHierarchy).ToArray();
            particleIdentifiers = handler.particleIdentifiers.Where(w => w.gameObject.activeInHierarchy).ToArray();
            pointIdentifiers = handler.pointIdentifiers.Where(w => w.gameObject.activeInHierarchy).ToArray();
            objectIdentifiers = handler.objectIdentifiers.Where(w => w.gameObject.activeInHierarchy).ToArray();
            animationIdentifiers = handler.animationIdentifiers.Where(w => w.gameObject.activeInHierarchy).ToArray();
            trackBeltRenders = handler.trackBeltRenders.Where(w => w.gameObject.activeInHierarchy).ToArray();
            wheelsManagers = handler.wheelsManagers.Where(w => w.gameObject.activeInHierarchy).ToArray();

            // Separate similar identifiers from normal ones:
            jumpThrusterIdentifiers = particleIdentifiers.Where(p => p.gameObject.activeInHierarchy && p.type == ParticleIdentifier.ParticleType.ThrusterJump).ToArray();
            // Both thruster subsets are filtered from the already-filtered arrays by type only, so
            // they shrink or grow only when GetIdentifiers reruns.
            jumpThrusterSupportIdentifiers = objectIdentifiers.Where(p => p.gameObject.activeInHierarchy && p.type == ObjectIdentifier.ObjectType.JumpBoostSupport).ToArray();
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps ParticleSystemFix from running on
        /// a disabled component. It also stops a second subscription from piling up when the
        /// component is re-enabled.
        /// </summary>
        private void OnEnable()
        {
            // Use this to fix particle systems
            if (charBody) charBody.onRecalculateStats += ParticleSystemFix;
        }

        private void OnDisable()
        {
            // Use this to fix particle systems
            if (charBody) charBody.onRecalculateStats -= ParticleSystemFix;
        }

        /// <summary>
        /// Required because the weight point was unparented in Start, so destroying the tank would
        /// not take it with it.
        /// </summary>
        private void OnDestroy()
        {
            // Destroy the weight point, since it is not parented to the tank
            if (weightPoint) Destroy(weightPoint.gameObject);
        }

        /// <summary>
        /// The first block needs charBody. The Griffon basket check at the end runs even without
        /// it.
        /// </summary>
        private void Update()
        {
            if (charBody)
            {
                // Important: do not remove !isInFrozenState
                if (health)
                {
                    // Animation stops while dead or frozen. The ground, overlay and VFX calls
                    // below still run in those states.
                    if (!health.isInFrozenState && health.alive)
                    {
                        if (modelLocator)
                        {
                            if (modelLocator.modelTransform)
                            {
                                // tank is dereferenced here without a check, so a TankController
                                // is required on animated bodies.
                                if (tank.IsNotCrashed())
                                {
                                    // Update tank model states
                                    UpdateGeneratedTankAnimations();
                                }
                            }
                        }
                    }
                }

                if (config)
                {
                    if (config.currentActiveHull)
                    {
                        // Runs every frame while the hull has a TankStabilizer. It reassigns the
                        // TankMotor and keeps modelLocator.normalizeToFloor off, so anything that
                        // turns normalization back on is undone on the next frame.
                        if (config.currentActiveHull.GetComponent<TankStabilizer>())
                        {
                            TankStabilizer stabilizer = config.currentActiveHull.GetComponent<TankStabilizer>();
                            stabilizer.motor = GetComponent<TankMotor>();

                            // Turn off floor normalization from model locator so we don't upset the stabilizer
                            modelLocator.normalizeToFloor = false;
                        }
                    }
                }

                // The order matters: GroundDustEffect sets groundColor before anything reads it,
                // and FixVFX runs last so charge sparks enabled elsewhere this frame are hidden
                // again.
                GroundDustEffect();
                AdjustModelOverlays();
                FixVFX();
            }

            // The hull's "GriffonBasketModel" is shown only while no turret is active, and is
            // hidden as soon as one is.
            if (config)
            {
                if (config.currentActiveHull)
                {
                    if (config.currentActiveHull.GetComponent<ChildLocator>())
                    {
                        ChildLocator hullChildLocator = config.currentActiveHull.GetComponent<ChildLocator>();

                        if (hullChildLocator.FindChild("GriffonBasketModel"))
                        {
                            GameObject basket = hullChildLocator.FindChild("GriffonBasketModel").gameObject;
                            if (!config.currentActiveTurret)
                            {
                                if (!basket.gameObject.activeSelf) basket.gameObject.SetActive(true);
                            }
                            else
                            {
                                if (basket.gameObject.activeSelf) basket.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The child search runs only on frames where stats are dirty and only until a match is
        /// found. After that the cached transform is simply kept inactive every frame.
        /// </summary>
        private void FixVFX()
        {
            if (charBody.statsDirty) // get the object only if it's null
            {
                if (ChargeSparks == null)
                {
                    foreach (ChildLocator child in GetComponentsInChildren<ChildLocator>())
                    {
                        if (!child.gameObject.activeInHierarchy) continue;

                        // The loop does not break, so when several active attachments match, the
                        // last one visited wins. Its FindChild result may also be null, in which
                        // case nothing is hidden.
                        if (!child.gameObject.name.Contains("VagrantNovaItemBodyAttachment")) continue;

                        if (child.gameObject.name.Contains("VagrantNovaItemBodyAttachment")) ChargeSparks = child.FindChild("ChargeSparks");
                    }
                }
            }

            if (ChargeSparks)
            {
                if (ChargeSparks.gameObject.activeSelf) ChargeSparks.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// On stat-recalculation frames, each renderer active in the hierarchy gets ignoreOverlays
        /// set to false only if its ModelIdentifier is in color.configurableModels. Item and buff
        /// overlays therefore draw only on configurable parts. Renderers inactive in the hierarchy
        /// are skipped and keep their previous flag.
        /// </summary>
        private void AdjustModelOverlays()
        {
            if (charBody.statsDirty) // same reason as above calling it fixed update is bad for this
            {
                ModelLocator modelLocator = transform.GetComponent<ModelLocator>(); // just get model
                CharacterModel currentModel = modelLocator.modelTransform.GetComponent<CharacterModel>(); // get model component from model

                for (int i = 0; i < currentModel.baseRendererInfos.Length; i++) // om nom nom
                {
                    if (!currentModel.baseRendererInfos[i].renderer.gameObject.activeInHierarchy) continue; // in case some renderer is in disabled overlays and etc

                    // The ref lets the assignment below write straight into the array element,
                    // without copying the renderer info and assigning it back.
                    ref CharacterModel.RendererInfo currentRenderer = ref currentModel.baseRendererInfos[i]; // reference to the currently looped renderer info
                    currentRenderer.ignoreOverlays = // bool true or false - if the renderer info is configurable and enabled - true else - false
                        !(currentRenderer.renderer.gameObject.activeSelf &&
                          currentRenderer.renderer.gameObject.activeInHierarchy &&
                          color.configurableModels.Contains(currentRenderer.renderer.GetComponent<ModelIdentifier>()));
                }

                // forceUpdate makes UpdateMaterials reapply materials this call, so the new
                // ignoreOverlays flags take effect now.
                currentModel.forceUpdate = true; // sync new stuff
                currentModel.UpdateMaterials(); 
            }
        }

        /// <summary>
        /// Runs on every stat recalculation in three passes. First, NormalizeParticleScale
        /// components under "MainHurtbox" that normalize against a skinned mesh are switched off
        /// and their systems are zeroed in scale. Then every particle system under "MainHurtbox",
        /// and then every one under this object, is rescaled to 0.01 with fixed start and lifetime
        /// sizes.
        /// </summary>
        private void ParticleSystemFix(CharacterBody characterBody)
        {
            ChildLocator childLocator = modelLocator.modelTransform.GetComponent<ChildLocator>();

            NormalizeParticleScale[] normalizeParticles = childLocator.FindChild("MainHurtbox").GetComponentsInChildren<NormalizeParticleScale>();
            if (normalizeParticles.Length > 0)
            {
                foreach (NormalizeParticleScale normalizeParticle in normalizeParticles)
                {
                    if (normalizeParticle == null) continue;
                    if (normalizeParticle.particleSystem == null) continue;

                    if (!normalizeParticle.normalizeWithSkinnedMeshRendererInstead) continue;
                    // Clearing the flag on the first pass means later recalculations skip this
                    // component at the check above, so the zero scale is applied once.
                    normalizeParticle.normalizeWithSkinnedMeshRendererInstead = false; // fix broken particle system
                    normalizeParticle.particleSystem.transform.localScale = Vector3.zero; // reset scale on the broken particle system
                }
            }

            ParticleSystem[] m_hurtboxParticleSystem = childLocator.FindChild("MainHurtbox").GetComponentsInChildren<ParticleSystem>();
            if (m_hurtboxParticleSystem.Length > 0)
            {
                foreach (ParticleSystem hurtboxparticleSystem in m_hurtboxParticleSystem)
                {
                    if (hurtboxparticleSystem == null) continue;
                    // Unity's vector equality is approximate, so systems already at 0.01 are
                    // skipped and repeated recalculations do not reapply the sizes.
                    if (hurtboxparticleSystem.transform.localScale == Vector3.one * 0.01f) continue;

                    hurtboxparticleSystem.transform.localScale = Vector3.one * 0.01f; // prevent the particle system from resizing itself based on your character radius

                    var main = hurtboxparticleSystem.main; // otherwise its gonna be a different size no matter what
                    var startSize = main.startSize;
                    startSize.constantMin = 0.01f;
                    // The start size is randomised between 0.01 and 0.075, which replaces any
                    // curve or single constant set on the prefab.
                    startSize.constantMax = 0.075f;
                    var sizeOverLifetime = hurtboxparticleSystem.sizeOverLifetime;
                    sizeOverLifetime.sizeMultiplier = 0.025f;
                    // startSize is a value copy, so it has to be assigned back. The main and
                    // sizeOverLifetime modules write through to the particle system directly.
                    main.startSize = startSize;
                }
            }

            ParticleSystem[] runtimeParticleSystems = GetComponentsInChildren<ParticleSystem>();
            if (runtimeParticleSystems.Length > 0)
            {
                foreach (ParticleSystem runtimeParticle in runtimeParticleSystems)
                {
                    if (runtimeParticle == null) continue;
                    if (runtimeParticle.transform.localScale == Vector3.one * 0.01f) continue;

                    runtimeParticle.transform.localScale = Vector3.one * 0.01f;
                    var main = runtimeParticle.main;
                    var startSize = main.startSize;
                    startSize.constantMin = 0.01f;
                    startSize.constantMax = 0.075f;
                    var sizeOverLifetime = runtimeParticle.sizeOverLifetime;
                    sizeOverLifetime.sizeMultiplier = 0.025f;

                    main.startSize = startSize;

                    // Charge sparks are switched off only on the pass that first rescales them,
                    // because systems already at 0.01 continue at the scale check above.
                    if (!runtimeParticle.gameObject.name.Contains("ChargeSparks")) continue;
                    runtimeParticle.gameObject.SetActive(false);
                }
            }
        }

        // Pushes the weight point away from the attacker, scaled by the damage taken
        public void OnTakeDamageServer(DamageReport damageReport)
        {
            // Zero-damage hits and hits with no attacker leave the weight point alone.
            if (damageReport.damageDealt > 0 && damageReport.attacker != null)
            {
                // For example, an attacker at (0,0,0) hitting a tank at (10,0,0) for 50 damage
                // gives a direction of (1,0,0) and a push of (50,0,0). If both positions coincide,
                // normalized yields zero and nothing moves.
                Vector3 forceDirection = (transform.position - damageReport.attacker.transform.position).normalized;

                AddForceToWeight(forceDirection * damageReport.damageDealt);
            }
        }

        // Weight point related force addition
        public void AddForceToWeight(Vector3 force)
        {
            if (weightPoint)
            {
                weightPoint.AddForce(force, ForceMode.VelocityChange);
            }
        }

        // Rotation method for all rotating parts
        public void RotateTowardVectorDirection(Vector3 moveVector, GameObject objectPlane, GameObject objectToRotate,
            Vector3 lockAxises, Vector3 limitAxis, string driveAxis, float speed, bool useRotateTowards = false, bool freeAxis = false)
        {
            // A frozen tank keeps its parts where they are. This method skips both the turn and
            // the clamps.
            if (tank) if (tank.healthComponent) if (tank.healthComponent.isInFrozenState) return;

            Vector3 objectToRotateForward = objectPlane.transform.forward;
            switch (driveAxis)
            {
                case "Up":
                    objectToRotateForward = Vector3.ProjectOnPlane(moveVector - objectToRotate.transform.position, objectPlane.transform.up);
                    break;
                case "Right":
                    objectToRotateForward = Vector3.ProjectOnPlane(moveVector - objectToRotate.transform.position, objectPlane.transform.right);
                    break;
            }

            // Starting position for the rotation
            Quaternion rotation = Quaternion.LookRotation(objectToRotateForward, objectPlane.transform.up);

            if (!lockTurret && !lockTurretManually)
            {
                // The Lerp factor is speed times deltaTime, so a turret with speed 5 at 60 fps
                // closes about 8% of the gap each frame. RotateTowards instead caps the turn at
                // speed × 10 degrees per second.
                if (!useRotateTowards) objectToRotate.transform.rotation = Quaternion.Lerp(objectToRotate.transform.rotation, rotation, speed * Time.deltaTime);
                else objectToRotate.transform.rotation = Quaternion.RotateTowards(objectToRotate.transform.rotation, rotation, speed * 10f * Time.deltaTime);
            }

            // Axis locking works on the raw quaternion components of the local rotation, not on
            // Euler angles. A flag of exactly 1 zeroes that component.
            Quaternion localRotationRetain = objectToRotate.transform.localRotation;

            if (freeAxis)
            {
                // With freeAxis set, these assignments leave the rotation as it is, so only the
                // clamps below constrain it.
                if (lockAxises.x == 1) { localRotationRetain.x = localRotationRetain.x; }
                if (lockAxises.y == 1) { localRotationRetain.y = localRotationRetain.y; }
                if (lockAxises.z == 1) { localRotationRetain.z = localRotationRetain.z; }
            }
            else
            {
                if (lockAxises.x == 1) { localRotationRetain.x = 0f; }
                if (lockAxises.y == 1) { localRotationRetain.y = 0f; }
                if (lockAxises.z == 1) { localRotationRetain.z = 0f; }
            }

            objectToRotate.transform.localRotation = localRotationRetain;

            // Clamping
            if (limitAxis != Vector3.zero)
            {
                // X axis
                if (!(limitAxis.x == 0)) // skip if value is 0
                {
                    // X is clamped to the range from -limit.x to a fixed +20. With limit 15, a
                    // local angle of 350 becomes -10 and is kept, while 30 becomes 20. Y and Z are
                    // reset to zero.
                    float cAngle = objectToRotate.transform.localEulerAngles.x;

                    // Convert to -180-180
                    cAngle = cAngle > 180 ? cAngle - 360 : cAngle;

                    objectToRotate.transform.localRotation = 
                        Quaternion.Euler(Mathf.Clamp(cAngle, -limitAxis.x, 20), 0, 0);
                }
                // Y axis
                if (!(limitAxis.y == 0)) // skip if value is 0
                {
                    // Y is clamped to ±limit.y and X and Z are reset to zero. With a limit of 90,
                    // a yaw of 300 becomes -60 and is kept, while 120 is clamped to 90. Both
                    // clamps are skipped for a zero limit.
                    float cAngle = objectToRotate.transform.localEulerAngles.y;

                    // Convert to -180-180
                    cAngle = cAngle > 180 ? cAngle - 360 : cAngle;

                    objectToRotate.transform.localRotation =
                        Quaternion.Euler(0, Mathf.Clamp(cAngle, -limitAxis.y, limitAxis.y), 0);
                }
            }
        }

        // This section is pretty simple, since it controls animations for non-animatable parts
        private void UpdateGeneratedTankAnimations()
        {
            #region Parts Rotation

            // Find needed components
            InputBankTest inputBank = transform.GetComponent<InputBankTest>();
            // The "Body" and "BodyLerp" entries must exist. Root position and scale are re-pinned
            // every frame before any part is rotated.
            GameObject tankModelBody = childLocator.FindChild("Body").gameObject;
            GameObject tankModelBodyLerp = childLocator.FindChild("BodyLerp").gameObject;

            // Keep root transform
            root.transform.localPosition = rootPosition;
            root.transform.localScale = rootScale;

            tankModelBody.transform.localPosition = Vector3.zero;
            tankModelBodyLerp.transform.localPosition = Vector3.zero;
            // BodyLerp trails Body with a factor of 20 × deltaTime, which is about a third of the
            // gap per frame at 60 fps. The factor reaches 1, an instant snap, below 20 fps.
            tankModelBodyLerp.transform.rotation = Quaternion.Lerp
                (tankModelBodyLerp.transform.rotation, tankModelBody.transform.rotation, 20 * Time.deltaTime);

            // Rotate the main turret, if there is one
            if (mainTurret)
            {
                // Only the main turret gets the item bonus. Other turrets use their bare
                // rotateSpeed.
                float turretRotateSpeed = mainTurret.rotateSpeed + bonuses.TurretRotationSpeedBonusFromItems();

                // Rotating based on if the turret is rotating by 360 degrees
                if (mainTurret.maxAngle >= 360)
                {
                    RotateTowardVectorDirection(mainTurret.transform.position + inputBank.aimDirection, tankModelBody,
                        mainTurret.gameObject, new Vector3(1, 0, 1), Vector3.zero,
                        "Up", turretRotateSpeed, true);
                }
                else
                {
                    RotateTowardVectorDirection(mainTurret.transform.position + inputBank.aimDirection, tankModelBody,
                        mainTurret.gameObject, new Vector3(1, 0, 1), new Vector3(0, mainTurret.maxAngle, 0),
                        "Up", turretRotateSpeed, true);
                }

                if (Helpers.HasRequiredTankBody(charBody))
                {
                    // Each lookup repeats every frame until it finds its object, then the field is
                    // reused. FindHandler searches with SkillType.None.
                    if (!minigunBarrel) if (FindHandler("MinigunBarrel") != null) minigunBarrel = FindHandler("MinigunBarrel");
                    if (!minigunBarrelHeat) if (FindHandler("MinigunBarrelsHeat") != null) minigunBarrelHeat = FindHandler("MinigunBarrelsHeat");
                }
            }

            for (int i = 0; i < turrets.Length; i++)
            {
                if (turrets[i] == null) continue;

                if (turrets[i].type == Turret.TurretType.Main) continue;

                // Secondary turrets turn on their parent's plane, not on the tank body, so a
                // turret mounted on another turret follows that turret.
                if (turrets[i].maxAngle >= 360)
                {
                    RotateTowardVectorDirection(turrets[i].transform.position + inputBank.aimDirection, turrets[i].transform.parent.gameObject,
                        turrets[i].gameObject, new Vector3(1, 0, 1), Vector3.zero,
                        "Up", turrets[i].rotateSpeed, true);
                }
                else
                {
                    RotateTowardVectorDirection(turrets[i].transform.position + inputBank.aimDirection, turrets[i].transform.parent.gameObject,
                        turrets[i].gameObject, new Vector3(1, 0, 1), new Vector3(0, turrets[i].maxAngle, 0), 
                        "Up", turrets[i].rotateSpeed, true);
                }
            }

            // Rotate guns, if there is any
            for (int i = 0; i < guns.Length; i++)
            {
                if (guns[i] == null) continue;

                // Guns lock the quaternion's y and z, keeping pitch, and clamp X between -maxAngle
                // and +20. Frozen guns keep their current rotation.
                if (!guns[i].freeze) RotateTowardVectorDirection(
                    guns[i].transform.position + inputBank.aimDirection, guns[i].transform.parent.gameObject, guns[i].gameObject,
                    new Vector3(0, 1, 1), new Vector3(guns[i].maxAngle, 0, 0),
                    "Right", guns[i].rotateSpeed);

                // Capture happens after this frame's rotation, so the launcher aims once before
                // freezing. Later guns with the same name are left unfrozen.
                if (guns[i].gameObject.name == "MissleLauncherLeft")
                {
                    if (!missileLauncherLeft)
                    {
                        guns[i].freeze = true;
                        missileLauncherLeft = guns[i];
                    }
                }

                if (guns[i].gameObject.name == "MissleLauncherRight")
                {
                    if (!missileLauncherRight)
                    {
                        guns[i].freeze = true;
                        missileLauncherRight = guns[i];
                    }
                }
            }

            // This block requires both the tank and the mesh's active hull. Wheel managers are
            // wired lazily, filling only the references that are still empty.
            if (tank && mesh.currentActiveHull)
            {
                // Rotate wheels, if there is any
                if (wheelsManagers.Length > 0)
                {
                    for (int i = 0; i < wheelsManagers.Length; i++)
                    {
                        if (wheelsManagers[i] == null) continue;

                        if (!wheelsManagers[i].tank) wheelsManagers[i].tank = tank;
                        if (!wheelsManagers[i].runtime) wheelsManagers[i].runtime = this;
                        if (!wheelsManagers[i].root) wheelsManagers[i].root = root.transform;
                    }
                }

                if (trackBeltRenders.Length > 0)
                {
                    for (int i = 0; i < trackBeltRenders.Length; i++)
                    {
                        if (trackBeltRenders[i] == null) continue;

                        // Sync belt movement to forward velocity
                        trackBeltRenders[i].offset = tank.forwardVelocity;

                        if (tank) if (tank.healthComponent) if (tank.healthComponent.isInFrozenState) trackBeltRenders[i].offset = 0f;

                        if (!health.alive) trackBeltRenders[i].offset = 0f;

                        if (health.isInFrozenState) trackBeltRenders[i].offset = 0f;
                    }
                }
            }

            #endregion
        }

        // Ground effects
        private void GroundDustEffect()
        {
            // groundColor falls back to transparent black whenever the downward ray hits nothing
            // or the hit has no surface definition.
            bool grounded = false; // Used to determinate if the raycast ground detection is detecting the ground
            groundColor = new Color(0f, 0f, 0f, 0f);

            // Shoot ray to the ground
            if (Physics.Raycast(new Ray(motor.transform.position, Vector3.down), out var hitInfo, 4f, LayerIndex.world.mask | LayerIndex.water.mask, QueryTriggerInteraction.Collide))
            {
                // The ray is cast 4 units straight down from the motor against world and water
                // layers, trigger colliders included.
                SurfaceDef objectSurfaceDef = SurfaceDefProvider.GetObjectSurfaceDef(hitInfo.collider, hitInfo.point);
                if (objectSurfaceDef) // If found an objects surface def and not null, do stuff
                {
                    if (groundColor != objectSurfaceDef.approximateColor) groundColor =
                            objectSurfaceDef.approximateColor; // Scrap the material color for something else

                    if (!grounded) grounded = true; // Enable the checker
                }
            }

            // With ground VFX disabled, dust is neither tinted nor played, but the digging effects
            // below are still recoloured.
            if (!Config.disableGroundVFX.Value)
            {
                // Play effect if found surface def
                foreach (ParticleSystem dustEffect in GetParticles("Dust", ParticleIdentifier.ParticleType.Moving))
                {
                    if (dustEffect == null) continue;

                    dustEffect.startColor = groundColor;

                    // The first idle "Dust" emitter found while moving is started and the loop
                    // breaks, so at most one emitter starts per frame and the rest are neither
                    // tinted nor stopped on that frame.
                    if (!dustEffect.isPlaying && motor.velocity.magnitude > .1f)
                    {
                        dustEffect.Play();
                        break;
                    }

                    // Dust stops when speed drops below 0.1, when the ray found no surface, when
                    // the motor is airborne, or when the tank's generated velocity falls below
                    // 0.1.
                    if (motor.velocity.magnitude < .1f || !grounded) dustEffect.Stop();
                    if (!motor.isGrounded) dustEffect.Stop();
                    if (tank.generatedVelocity.magnitude < 0.1f) dustEffect.Stop();
                }
            }

            // This changes whole particle based on ground the color where tank is driving on
            if (childLocator.FindChild("DiggingRockEffects") != null)
                childLocator.FindChild("DiggingRockEffects").GetComponent<ParticleSystem>().startColor = groundColor;

            // Both digging effects, when present, take the same ground colour, including
            // transparent black when no surface was hit.
            if (childLocator.FindChild("DiggingDustEffects") != null)
                childLocator.FindChild("DiggingDustEffects").GetComponent<ParticleSystem>().startColor = groundColor;
        }

        /// <summary>
        /// Acts only on active "FireTrail" particles typed Weapon with the Utility skill. Play and
        /// Stop are issued only when the current state differs, so calling this every frame does
        /// not restart the effect.
        /// </summary>
        public void GroundFireTrailEffect(bool play)
        {
            foreach (ParticleSystem fireTrailEffect in GetParticles("FireTrail", ParticleIdentifier.ParticleType.Weapon, ParticleIdentifier.SkillType.Utility))
            {
                if (fireTrailEffect == null) continue;

                if (play)
                {
                    if (!fireTrailEffect.isPlaying) 
                    { 
                        fireTrailEffect.Play();
                    }
                }
                else
                {
                    if (fireTrailEffect.isPlaying)
                    {
                        fireTrailEffect.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// heatLevel becomes the material's alpha: 0.5 gives a half-transparent glow, and 0 or
        /// below hides the renderer. Accessing .material gives this renderer its own material
        /// instance.
        /// </summary>
        public void MinigunOverheatEffect(float heatLevel)
        {
            GameObject minigunBarrelHeatObj = minigunBarrelHeat.gameObject;

            MeshRenderer materialToChange = minigunBarrelHeatObj.GetComponent<MeshRenderer>();
            Material material = materialToChange.material;

            if (heatLevel > 0)
                materialToChange.enabled = true;
            else
                materialToChange.enabled = false;

            Color currentColor = material.color;
            material.SetColor("_Color", new Color(currentColor.r, currentColor.g, currentColor.b, heatLevel));
        }

        // Wheels thrusters
        public void GroundThrusterEffects(bool play, bool loop)
        {
            // Particles side effects
            foreach (ParticleIdentifier particleEffect in particleIdentifiers)
            {
                if (particleEffect == null) continue;
                if (particleEffect.type != ParticleIdentifier.ParticleType.Thruster) continue;

                ParticleSystem particle = particleEffect.particleSystem;
                particle.loop = loop;
                if (play)
                {
                    if (!particle.isPlaying) particle.Play();
                }
                else
                {
                    if (particle.isPlaying) particle.Stop();
                }
            }
        }

        // Jump thrusters
        public void JumpThrusterEffects(bool play, bool loop)
        {
            if (play)
            {
                if (!playingJumpThrusters)
                {
                    foreach (ParticleIdentifier particleEffect in jumpThrusterIdentifiers)
                    {
                        if (particleEffect == null) continue;
                        if (particleEffect.type != ParticleIdentifier.ParticleType.ThrusterJump) continue;

                        ParticleSystem particle = particleEffect.particleSystem;
                        particle.loop = loop;
                        particle.Play();
                    }

                    playingJumpThrusters = true;
                }
            }
            else
            {
                if (playingJumpThrusters)
                {
                    foreach (ParticleIdentifier particleEffect in jumpThrusterIdentifiers)
                    {
                        if (particleEffect == null) continue;
                        if (particleEffect.type != ParticleIdentifier.ParticleType.ThrusterJump) continue;

                        ParticleSystem particle = particleEffect.particleSystem;
                        particle.loop = loop;
                        particle.Stop();
                    }

                    playingJumpThrusters = false;
                }
            }
        }

        /// <summary>
        /// Only the Y scale is replaced, and X and Z are kept. The cached value is updated only
        /// when jump thrusters exist, so with none it stays put and the comparison repeats on later
        /// calls.
        /// </summary>
        public void JumpThrusterEffectScale(float scale)
        {
            // ScaleEffects
            if (jumpThrusterScale != scale)
            {
                if (jumpThrusterIdentifiers.Length > 0)
                {
                    foreach (ParticleIdentifier thruster in jumpThrusterIdentifiers)
                    {
                        if (thruster == null || thruster.particleSystem == null) continue;

                        ParticleSystem particle = thruster.particleSystem;

                        if (particle)
                        {
                            particle.transform.localScale = new Vector3(particle.transform.localScale.x,
                                scale, particle.transform.localScale.z);
                        }
                    }

                    jumpThrusterScale = scale;
                }
            }
        }


        /// <summary>
        /// Support thrusters are taken from the full particle array by type, not from a cached
        /// subset, and they always loop whatever the caller wants.
        /// </summary>
        public void JumpBoosterEffects(bool play)
        {
            if (play)
            {
                if (!playingJumpSupportThrusters)
                {
                    foreach (ParticleIdentifier particleEffect in particleIdentifiers)
                    {
                        if (particleEffect == null) continue;
                        if (particleEffect.type != ParticleIdentifier.ParticleType.ThrusterJumpSupport) continue;

                        ParticleSystem particle = particleEffect.particleSystem;
                        particle.loop = true;
                        particle.Play();
                    }

                    playingJumpSupportThrusters = true;
                }
            }
            else
            {
                if (playingJumpSupportThrusters)
                {
                    foreach (ParticleIdentifier particleEffect in particleIdentifiers)
                    {
                        if (particleEffect == null) continue;
                        if (particleEffect.type != ParticleIdentifier.ParticleType.ThrusterJumpSupport) continue;

                        ParticleSystem particle = particleEffect.particleSystem;
                        particle.loop = true;
                        particle.Stop();
                    }

                    playingJumpSupportThrusters = false;
                }
            }
        }

        /// <summary>
        /// Sets the Y scale of every ThrusterJumpSupport particle. Since the cache is then updated
        /// unconditionally, repeating the same scale is a no-op.
        /// </summary>
        public void JumpBoosterEffectScale(float scale)
        {
            if (jumpSupportThrusterScale != scale)
            {
                foreach (ParticleIdentifier thruster in particleIdentifiers)
                {
                    if (thruster == null) continue;
                    if (thruster.particleSystem == null) continue;

                    if (thruster.type == ParticleIdentifier.ParticleType.ThrusterJumpSupport)
                    {
                        ParticleSystem particle = thruster.particleSystem;

                        particle.transform.localScale = new Vector3(particle.transform.localScale.x,
                            scale, particle.transform.localScale.z);
                    }
                }

                jumpSupportThrusterScale = scale;
            }
        }

        // Jump booster lid effect, which opens when tank jumps
        public void JumpBoosterLid(bool openLid)
        {
            // Hella fix
            foreach (ObjectIdentifier jumpThruster in jumpThrusterSupportIdentifiers)
            {
                if (jumpThruster == null) continue;
                if (jumpThruster.type != ObjectIdentifier.ObjectType.JumpBoostSupport) continue;

                string jumpThrusterPartName = "BoosterHinge";

                if (jumpThruster.transform.Find(jumpThrusterPartName) == null) continue;
                Transform jumpThrusterPart = jumpThruster.transform.Find(jumpThrusterPartName);

                if (jumpThrusterPart == null) continue;

                if (openLid)
                {
                    jumpThrusterPart.localRotation = Quaternion.Lerp(jumpThrusterPart.localRotation, Quaternion.Euler
                        (0f, 0f, 30), 20 * Time.deltaTime);
                }
                else
                {
                    jumpThrusterPart.localRotation = Quaternion.Lerp(jumpThrusterPart.localRotation, Quaternion.Euler
                        (0f, 0f, 0), 20 * Time.deltaTime);
                }
            }
        }

        // All thruster effects in one
        public void ThrusterEffects(bool play, bool loop, float scale, bool open = false)
        {
            JumpThrusterEffects(play, loop);
            JumpThrusterEffectScale(scale);

            JumpBoosterEffects(play);
            JumpBoosterEffectScale(scale);
            JumpBoosterLid(open);
        }

        // GetParticle
        public ParticleSystem[] GetParticles(string name, ParticleIdentifier.ParticleType type)
        {
            List<ParticleSystem> particleSystemList = new List<ParticleSystem>();

            foreach (ParticleIdentifier particle in particleIdentifiers)
            {
                if (particle.name == name && particle.type == type &&
                    particle.gameObject.activeInHierarchy)
                {
                    if (!particle.particleSystem) continue;

                    particleSystemList.Add(particle.particleSystem);
                }
            }

            return particleSystemList.ToArray();
        }

        // GetParticle
        public ParticleSystem[] GetParticles(string name, ParticleIdentifier.ParticleType type, ParticleIdentifier.SkillType skill)
        {
            List<ParticleSystem> particleSystemList = new List<ParticleSystem>();

            foreach (ParticleIdentifier particle in particleIdentifiers)
            {
                if (particle.name == name && particle.type == type && particle.skillType == skill &&
                    particle.gameObject.activeInHierarchy)
                {
                    if (!particle.particleSystem) continue;

                    particleSystemList.Add(particle.particleSystem);
                }
            }

            return particleSystemList.ToArray();
        }

        // GetParticle
        public ParticleSystem GetParticle(string name, ParticleIdentifier.ParticleType type)
        {
            ParticleSystem determinedParticleSystem = null;

            foreach (ParticleIdentifier particle in particleIdentifiers)
            {
                if (particle.name == name && particle.type == type &&
                    particle.gameObject.activeInHierarchy)
                {
                    if (!particle.particleSystem) continue;

                    determinedParticleSystem = particle.particleSystem;
                }
            }

            return determinedParticleSystem;
        }

        // GetParticle
        public ParticleSystem GetParticle(string name, ParticleIdentifier.ParticleType type, ParticleIdentifier.SkillType skill)
        {
            ParticleSystem determinedParticleSystem = null;

            foreach (ParticleIdentifier particle in particleIdentifiers)
            {
                if (particle.name == name && particle.type == type && particle.skillType == skill &&
                    particle.gameObject.activeInHierarchy)
                {
                    if (!particle.particleSystem) continue;

                    determinedParticleSystem = particle.particleSystem;
                }
            }

            return determinedParticleSystem;
        }

        // Find handler
        public Transform FindHandler(string name)
        {
            return FindHandler(name, ObjectHandler.SkillType.None);
        }

        /// <summary>
        /// Returns the first active handler whose GameObject name and skill type both match, or
        /// null. Inactive handlers are skipped even when they were cached.
        /// </summary>
        public Transform FindHandler(string name, ObjectHandler.SkillType type)
        {
            Transform outputObject = null;

            foreach (var objectHandler in objectHandlers)
            {
                if (objectHandler == null) continue;
                if (objectHandler.skillType != type || objectHandler.gameObject.name != name ||
                    !objectHandler.gameObject.activeInHierarchy) continue;

                if (objectHandler.skillType == type && objectHandler.gameObject.name == name &&
                    objectHandler.gameObject.activeInHierarchy)
                {
                    outputObject = objectHandler.transform;
                    break;
                }
            }

            return outputObject;
        }

        // GetPoint
        public Transform FindPoint(string name, PointIdentifier.PointType type, PointIdentifier.SkillType skill)
        {
            Transform outPoint = null;

            foreach (PointIdentifier point in pointIdentifiers)
            {
                if (point.type == type && point.skill == skill && point.name == name && point.gameObject.activeInHierarchy)
                {
                    outPoint = point.transform;
                }
            }

            return outPoint;
        }

        // Find Animator from AnimationIdentifier components
        public Animator FindAnimator(string name, AnimationIdentifier.AnimationType type)
        {
            Animator outputAnimator = null;

            foreach (AnimationIdentifier animationObject in animationIdentifiers)
            {
                if (animationObject == null) continue;

                if (animationObject.type != type ||
                    animationObject.name != name ||
                    !animationObject.gameObject.activeInHierarchy) continue;

                if (animationObject.type == type && animationObject.name == name &&
                    animationObject.gameObject.activeInHierarchy)
                {
                    outputAnimator = animationObject.animator;
                }
            }

            return outputAnimator;
        }
    }
}
