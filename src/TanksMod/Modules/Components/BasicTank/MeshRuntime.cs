/*
 * Shows one variant of each tank part (hull, turret, small gun, cannon, plow, special, which are
 * picked by integer ids) and then rebuilds the model's ChildLocator table so other code can look
 * up muzzles, the hull, the turret, the antenna tip and hurtboxes by name. Start calls ApplyModel,
 * which gathers ObjectHandlers and hulls and calls SetModel. SetModel runs UpdateMeshes to switch
 * the parts on or off and record the active ones. ApplyModel then starts a coroutine that, after a
 * short delay, restores the ChildLocator pairs captured in Awake, destroys the muzzle objects
 * spawned last time and appends fresh pairs. After changing any current id, call ApplyModel;
 * SetModel on its own does not rebuild the lookup table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RoR2;
using TanksMod.Modules.Components.User;
using UnityEngine;

namespace TanksMod.Modules.Components.BasicTank
{
    /// <summary>
    /// Lives on the tank body; its ChildLocator pairs are rewritten at runtime, so lookups by name
    /// only see the new entries after the coroutine finishes.
    /// </summary>
    public class MeshRuntime : MonoBehaviour
    {
        /// <summary>
        /// The ChildLocator whose transformPairs array is replaced on every rebuild.
        /// </summary>
        private ChildLocator cLocator;
        private ModelLocator mLocator;
        
        /// <summary>
        /// Set from outside to pick the variant for each part; UpdateMeshes passes each id to the
        /// ObjectHandlers of the matching skill type.
        /// </summary>
        public int currentBodyId;
        /// <summary>
        /// Each previous id is copied from its current id in SetModel when any id differs and a
        /// ModelLocator exists.
        /// </summary>
        private int previousBodyId;

        public int currentTurretId;
        private int previousTurretId;

        public int currentSmallGunId;
        private int previousSmallGunId;

        public int currentCannonId;
        private int previousCannonId;

        public int currentPlowId;
        private int previousPlowId;

        public int currentSpecialId;
        private int previousSpecialId;

        public int currentTurretlessOptionId;
        private int previousTurretlessOptionId;

        /// <summary>
        ///     The currently active main Tank Hull.
        /// </summary>
        public TankModel currentActiveHull;

        /// <summary>
        ///     The currently active main <see cref="Turret" /> on this <see cref="TankController" />'s <see cref="TankModel" />.
        /// </summary>
        public Turret currentActiveTurret;

        /// <summary>
        ///     The currently active main <see cref="Turret" />'s <see cref="GameObject" />
        /// </summary>
        public GameObject currentActivePrimary;

        /// <summary>
        ///     The currently active main <see cref="Turret" />'s <see cref="TankController" />'s Cannon <see cref="GameObject" />
        /// </summary>
        public GameObject currentActiveCannon;

        /// <summary>
        ///     The currently active main <see cref="Turret" />'s Antenna <see cref="GameObject" />
        /// </summary>
        public GameObject currentActiveAntennaObject;

        /// <summary>
        /// Filled by the coroutine with every HurtBoxGroup under the target model, including
        /// inactive ones.
        /// </summary>
        public HurtBoxGroup[] hurtBoxGroups;

        public TankModel[] hulls;
        public Turret[] turrets;
        /// <summary>
        /// Every ObjectHandler under the ChildLocator, inactive ones included, so hidden variants
        /// can be switched on later.
        /// </summary>
        public ObjectHandler[] handlers;

        /// <summary>
        /// These four lists hold the muzzle GameObjects that CreateTransformPair spawned, so the
        /// next rebuild can destroy them before making new ones.
        /// </summary>
        private List<GameObject> smallGunMuzzles = new List<GameObject>();
        private List<GameObject> frontalGunMuzzles = new List<GameObject>();
        private List<GameObject> cannonMuzzles = new List<GameObject>();
        private List<GameObject> specialMuzzles = new List<GameObject>();

        /// <summary>
        /// Snapshot of the pairs as authored, so each rebuild starts from the same base and added
        /// entries do not pile up.
        /// </summary>
        private ChildLocator.NameTransformPair[] initialTransformPairs;

        /// <summary>
        /// Finds the ChildLocator in a set order: first a child or this object, then the model
        /// transform, then this object only.
        /// </summary>
        private void Awake()
        {
            mLocator = GetComponent<ModelLocator>();

            if (GetComponentInChildren<ChildLocator>())
                cLocator = GetComponentInChildren<ChildLocator>();
            else if (mLocator)
                cLocator = mLocator.modelTransform.GetComponentInChildren<ChildLocator>();
            else
                cLocator = GetComponent<ChildLocator>();

            // Keeps the array reference itself, and the coroutine compares against that reference.
            initialTransformPairs = cLocator.transformPairs;
        }

        private void Start()
        {
            ApplyModel();
        }

        /// <summary>
        /// Gathers handlers and hulls first because SetModel and UpdateMeshes loop over them, then
        /// schedules the lookup rebuild on the model transform, or on this transform when there is
        /// no ModelLocator.
        /// </summary>
        public void ApplyModel()
        {
            if (cLocator)
                handlers = cLocator.GetComponentsInChildren<ObjectHandler>(true);
            else
                handlers = GetComponentsInChildren<ObjectHandler>(true);

            hulls = cLocator.GetComponentsInChildren<TankModel>(true);

            SetModel();

            if (mLocator)
                StartCoroutine(RecreateChildLocatorList(mLocator.modelTransform));
            else
                StartCoroutine(RecreateChildLocatorList(transform));
        }

        /// <summary>
        /// Applies the ids to the meshes, then places each main turret on the active hull.
        /// </summary>
        public void SetModel()
        {
            UpdateMeshes();

            if (mLocator)
                if (previousBodyId != currentBodyId || previousTurretId != currentTurretId ||
                    previousSmallGunId != currentSmallGunId || previousCannonId != currentCannonId ||
                    previousPlowId != currentPlowId || previousSpecialId != currentSpecialId ||
                    previousTurretlessOptionId != currentTurretlessOptionId)
                {
                    previousBodyId = currentBodyId;
                    previousTurretId = currentTurretId;
                    previousSmallGunId = currentSmallGunId;
                    previousCannonId = currentCannonId;
                    previousPlowId = currentPlowId;
                    previousSpecialId = currentSpecialId;
                    previousTurretlessOptionId = currentTurretlessOptionId;
                }

            // Only turrets of type Main are placed, and each one gets the local position of the
            // hull's "TurretPosRef" child, not its world position.
            turrets = cLocator.GetComponentsInChildren<Turret>(true).Where(t => t.type == Turret.TurretType.Main).ToArray();
            foreach (var turret in turrets)
            {
                if (!currentActiveHull) continue;

                var turretPos = currentActiveHull.transform.Find("TurretPosRef");
                if (turretPos)
                    turret.transform.localPosition = turretPos.localPosition;
            }
        }

        /// <summary>
        /// Waits 0.1 seconds, then builds the new pairs in a list and assigns the list to the
        /// ChildLocator in one step at the end.
        /// </summary>
        private IEnumerator RecreateChildLocatorList(Transform targetModel)
        {
            yield return new WaitForSeconds(0.1f);
            if (cLocator.transformPairs == null)
            {
                Log.Error("Unable to set transform pairs!  ChildLocator TransformPairs is empty or null!");

                yield return null;
            }

            // This is a reference check. After the first rebuild the ChildLocator holds the array
            // made at the end of this method, so every later rebuild enters this branch, destroys
            // the old muzzles and restores the snapshot.
            if (cLocator.transformPairs != initialTransformPairs)
            {
                Log.Warning("Reseting TransformPairs...");
                ResetTransformPairsLists();
                cLocator.transformPairs = initialTransformPairs;
                Log.Warning($"TransformPair Count: {cLocator.transformPairs.Length}");
            }

            // New entries go into this copy, so the ChildLocator keeps its old array until the
            // final assignment.
            var pairList = cLocator.transformPairs.ToList();

            // Each group numbers its matches from zero, for example "SmallGunMuzzle0" and
            // "SmallGunMuzzle1" for two matching points.
            CreateTransformPairGroup(targetModel, smallGunMuzzles, "SmallGunMuzzle", pairList);

            CreateTransformPairGroup(targetModel, frontalGunMuzzles, "FrontalMachineGunMuzzle", pairList);

            CreateTransformPairGroup(targetModel, cannonMuzzles, "CannonMuzzle", pairList);

            CreateTransformPairGroup(targetModel, specialMuzzles, "SpecialMuzzle", pairList);

            // For a hull object named "X", the entry is named "X_Hull".
            if (currentActiveHull)
            {
                var hullPair = new ChildLocator.NameTransformPair
                {
                    transform = currentActiveHull.transform,
                    name = currentActiveHull.name + "_Hull"
                };

                pairList.Add(hullPair);
                Log.Info($"[currentActiveHull: {currentActiveHull.gameObject.name}]: Added {hullPair.name} object to {gameObject.name}'s ChildLocator TransformPairs List.");
                hullPair = new ChildLocator.NameTransformPair();
            }

            if (currentActiveTurret)
            {
                var newPair = new ChildLocator.NameTransformPair
                {
                    transform = currentActiveTurret.transform,
                    name = currentActiveTurret.name.Replace(" Turret", "_Turret")
                };

                pairList.Add(newPair);
                Log.Info($"[currentActiveTurret: {currentActiveTurret.gameObject.name}]: Added {newPair.name} object to {gameObject.name}'s ChildLocator TransformPairs List.");

                // Only identifiers that are active in the hierarchy are considered, and when
                // several are named "Antenna" the last one wins; the field is assigned only when a
                // match is found.
                var objectIdentifiers = currentActiveTurret.GetComponentsInChildren<ObjectIdentifier>();
                for (var i = 0; i < objectIdentifiers.Length; i++)
                {
                    var objectIdentifier = objectIdentifiers[i];
                    if (objectIdentifier == null)
                        continue;

                    if (!objectIdentifier.gameObject.activeSelf)
                        continue;

                    if (!objectIdentifier.gameObject.activeInHierarchy)
                        continue;

                    if (objectIdentifier.name == "Antenna")
                        currentActiveAntennaObject = objectIdentifier.gameObject;

                    objectIdentifier = null;
                }

                objectIdentifiers = null;
                newPair = new ChildLocator.NameTransformPair();
            }

            if (currentActivePrimary)
            {
                // Points at the primary's "Pivot" child but stores the entry under the primary
                // object's own name.
                var newPair = new ChildLocator.NameTransformPair
                {
                    transform = currentActivePrimary.transform.Find("Pivot"),
                    name = currentActivePrimary.gameObject.name
                };

                pairList.Add(newPair);
                Log.Info($"[currentActivePrimary: {currentActivePrimary.gameObject.name}]: Added {newPair.name} object to {gameObject.name}'s ChildLocator TransformPairs List.");
                newPair = new ChildLocator.NameTransformPair();
            }

            if (currentActiveCannon)
            {
                var newPair = new ChildLocator.NameTransformPair
                {
                    transform = currentActiveCannon.transform,
                    name = currentActiveCannon.gameObject.name
                };

                pairList.Add(newPair);
                Log.Info($"[currentActiveCannon: {currentActiveCannon.gameObject.name}]: Added {newPair.name} object to {gameObject.name}'s ChildLocator TransformPairs List.");
                newPair = new ChildLocator.NameTransformPair();
            }

            if (currentActiveAntennaObject)
            {
                var newPair = new ChildLocator.NameTransformPair
                {
                    transform = currentActiveAntennaObject.GetComponent<ChildLocator>().FindChild("EndPoint"),
                    name = "AntennaEndPoint"
                };

                pairList.Add(newPair);
                Log.Info($"Added {newPair.name} object to {gameObject.name}'s ChildLocator TransformPairs List.");
                newPair = new ChildLocator.NameTransformPair();
            }

            // Every hurtbox in every group gets an entry named "Hurtbox_" plus its GameObject
            // name.
            hurtBoxGroups = targetModel.gameObject.GetComponentsInChildren<HurtBoxGroup>(true);
            foreach (var i in hurtBoxGroups)
                foreach (var j in i.hurtBoxes)
                {
                    var newPair = new ChildLocator.NameTransformPair();
                    var name = j.gameObject.name;
                    var transform = j.transform;

                    newPair.name = $"Hurtbox_{name}";
                    newPair.transform = transform;

                    pairList.Add(newPair);
                    Log.Info($"[Hurtbox Groups]: Added {newPair.name} object to {gameObject.name}'s ChildLocator TransformPairs List.");

                    newPair = new ChildLocator.NameTransformPair();
                    name = null;
                    transform = null;
                }

            // Logs the length of the array still in place, before it is replaced on the next line.
            Log.Warning($"TransformPair New Count: {cLocator.transformPairs.Length}");
            cLocator.transformPairs = pairList.ToArray();
        }

        /// <summary>
        /// Clears all four muzzle lists so that new muzzle objects can be made without leaving
        /// duplicates behind.
        /// </summary>
        private void ResetTransformPairsLists()
        {
            DestroyAndClearList(smallGunMuzzles);

            DestroyAndClearList(frontalGunMuzzles);

            DestroyAndClearList(cannonMuzzles);

            DestroyAndClearList(specialMuzzles);
        }

        /// <summary>
        /// Skips entries already destroyed; Unity's Destroy takes effect at the end of the frame,
        /// but the list is emptied right away.
        /// </summary>
        private void DestroyAndClearList(List<GameObject> list)
        {
            foreach (var i in list)
            {
                if (i == null)
                    continue;
                Destroy(i.gameObject);
            }

            list.Clear();
        }

        /// <summary>
        /// Each handler shows the variant for its own skill type. The gun and cannon handlers are
        /// recorded when active in the hierarchy, and the hull and turret handlers when active
        /// themselves. A field keeps its old value when no handler of its type is active.
        /// </summary>
        public void UpdateMeshes()
        {
            foreach (var m in handlers)
            {
                switch (m.skillType)
                {
                    case ObjectHandler.SkillType.Primary:
                        m.SetActiveById(currentSmallGunId);
                        if (m.gameObject.activeInHierarchy)
                            currentActivePrimary = m.gameObject;
                        break;
                    case ObjectHandler.SkillType.Secondary:
                        m.SetActiveById(currentCannonId);
                        if (m.gameObject.activeInHierarchy)
                            currentActiveCannon = m.gameObject;
                        break;
                    case ObjectHandler.SkillType.Utility:
                        m.SetActiveById(currentPlowId);
                        break;
                    case ObjectHandler.SkillType.Special:
                        m.SetActiveById(currentSpecialId);
                        break;
                    case ObjectHandler.SkillType.Hull:
                        m.SetActiveById(currentBodyId);
                        if (m.gameObject.activeSelf)
                            currentActiveHull = m.GetComponent<TankModel>();
                        break;
                    case ObjectHandler.SkillType.Turret:
                        m.SetActiveById(currentTurretId);
                        if (m.gameObject.activeSelf)
                            currentActiveTurret = m.GetComponent<Turret>();
                        break;
                    default: continue;
                }
            }
        }

        /// <summary>
        /// Collects points that have a GameObject named exactly pairName, have type Muzzle and are
        /// active in the hierarchy. It then spawns one child at each point, numbered in the order
        /// found.
        /// </summary>
        private void CreateTransformPairGroup(Transform targetModel, List<GameObject> objs, string pairName,
            List<ChildLocator.NameTransformPair> pairs)
        {
            var points = targetModel.GetComponentsInChildren<PointIdentifier>();
            var muzzlePoints = new List<PointIdentifier>();

            foreach (var point in points)
            {
                if (point == null)
                    continue;

                if (point.name != pairName)
                    continue;

                if (point.type != PointIdentifier.PointType.Muzzle)
                    continue;

                if (!point.gameObject.activeInHierarchy)
                    continue;

                muzzlePoints.Add(point);
            }

            for (var j = 0; j < muzzlePoints.Count; j++)
            {
                if (muzzlePoints[j] == null)
                    continue;
                objs.Add(CreateTransformPair(pairName + j, pairs, muzzlePoints[j].gameObject));
            }
        }

        /// <summary>
        /// The new child sits at zero local position and rotation, so it follows its parent point.
        /// The pair is added to the shared list and the object is returned so it can be destroyed
        /// later.
        /// </summary>
        private GameObject CreateTransformPair(string pairName, List<ChildLocator.NameTransformPair> pairs,
            GameObject parent)
        {
            var newTrans = new GameObject(pairName);
            newTrans.transform.parent = parent.transform;
            newTrans.transform.localPosition = Vector3.zero;
            newTrans.transform.localRotation = Quaternion.Euler(Vector3.zero);
            var newPair = new ChildLocator.NameTransformPair { name = pairName, transform = newTrans.transform };

            pairs.Add(newPair);

            Log.Info($"Created and Added {pairName} object to {parent.gameObject.name}'s ChildLocator TransformPairs List.");

            return newTrans;
        }
    }
}
