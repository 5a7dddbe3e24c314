// Stand-in for the game's own assets behind LegacyResourcesAPI and Addressables: one plain object per path, made on first request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RoR2.CharacterAI;
using UnityEngine;

namespace RoR2
{
    public static class LegacyResourcesAPI
    {
        public static T Load<T>(string path) where T : UnityEngine.Object => GameAssets.Get<T>(path);
    }

    internal static class GameAssets
    {
        static readonly Dictionary<string, UnityEngine.Object> made = new Dictionary<string, UnityEngine.Object>();

        internal static T Get<T>(string path) where T : UnityEngine.Object
        {
            if (path == null) return null;
            bool wantsComponent = typeof(Component).IsAssignableFrom(typeof(T));
            Type type = wantsComponent ? typeof(GameObject) : typeof(T);
            string key = type.FullName + ":" + path;
            if (!made.TryGetValue(key, out var obj)) made[key] = obj = Make(type, path);
            // Asking for a component type builds the GameObject under that path and returns its
            // component of that type, or null if the built object has none.
            if (wantsComponent) return obj is GameObject go ? go.GetComponent<T>() : null;
            return obj as T;
        }

        static string NameOf(string path)
        {
            string n = path.Replace('\\', '/');
            n = n.Substring(n.LastIndexOf('/') + 1);
            int dot = n.LastIndexOf('.');
            return dot > 0 ? n.Substring(0, dot) : n;
        }

        static UnityEngine.Object Make(Type type, string path)
        {
            string name = NameOf(path);
            if (type == typeof(GameObject) || type == typeof(UnityEngine.Object))
            {
                // The kind of prefab is picked from words in the file name: a name holding Body
                // but not Display gets a body, then Master, then Projectile, else an empty prefab.
                if (name.Contains("Body") && !name.Contains("Display")) return MakeBody(name);
                if (name.Contains("Master")) return MakeMaster(name);
                if (name.Contains("Projectile")) return MakeProjectile(name);
                return Host.CreatePrefab(name);
            }
            // Item, equipment and buff defs come from Catalogs.VanillaDefs when one has the file's
            // name; otherwise a blank instance is made.
            if (type == typeof(ItemDef)) { var d = Catalogs.VanillaDefs<ItemDef>("Items").FirstOrDefault(i => i.name == name); if (d) return d; }
            if (type == typeof(EquipmentDef)) { var d = Catalogs.VanillaDefs<EquipmentDef>("Equipment").FirstOrDefault(i => i.name == name); if (d) return d; }
            if (type == typeof(BuffDef)) { var d = Catalogs.VanillaDefs<BuffDef>("Buffs").FirstOrDefault(i => i.name == name); if (d) return d; }
            var o = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (UnityEngine.Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        static Type Find(string fullName) => typeof(GameAssets).Assembly.GetType(fullName);

        static Component Add(GameObject go, string typeName)
        {
            var t = Find(typeName);
            return t != null ? go.AddComponent(t) : null;
        }

        static void Set(object target, string member, object value)
        {
            if (target == null) return;
            var t = target.GetType();
            var f = t.GetField(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (f != null && (value == null || f.FieldType.IsInstanceOfType(value))) { f.SetValue(target, value); return; }
            var p = t.GetProperty(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (p != null && p.CanWrite && (value == null || p.PropertyType.IsInstanceOfType(value))) p.SetValue(target, value);
        }

        static object StateType(string typeName)
        {
            var st = Find("EntityStates.SerializableEntityStateType");
            var state = Find(typeName);
            return st != null && state != null ? Activator.CreateInstance(st, state) : null;
        }

        static Component StateMachine(GameObject go, string customName, string initial, string main)
        {
            var esm = Add(go, "RoR2.EntityStateMachine");
            Set(esm, "customName", customName);
            Set(esm, "initialStateType", StateType(initial));
            Set(esm, "mainStateType", StateType(main));
            return esm;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // A body prefab with the standard body components, its model under ModelBase, a hurt box, CameraPivot and AimOrigin.
        static GameObject MakeBody(string name)
        {
            var root = Host.CreatePrefab(name);
            Add(root, "UnityEngine.Networking.NetworkIdentity");
            var body = Add(root, "RoR2.CharacterBody");
            var health = Add(root, "RoR2.HealthComponent");
            Set(health, "body", body);
            root.AddComponent<Rigidbody>().isKinematic = true;
            var capsule = root.AddComponent<CapsuleCollider>();
            capsule.radius = 0.5f; capsule.height = 1.8f;
            var kcm = Add(root, "KinematicCharacterController.KinematicCharacterMotor");
            Set(kcm, "Capsule", capsule);
            var motor = Add(root, "RoR2.CharacterMotor");
            Set(motor, "Motor", kcm);
            Set(kcm, "CharacterController", motor);
            var direction = Add(root, "RoR2.CharacterDirection");
            Add(root, "RoR2.InputBankTest");
            Add(root, "RoR2.SkillLocator");
            Add(root, "RoR2.TeamComponent");
            Add(root, "RoR2.CameraTargetParams");
            Add(root, "RoR2.Interactor");
            Add(root, "RoR2.SfxLocator");
            var bodyEsm = Add(root, "RoR2.EntityStateMachine");
            Set(bodyEsm, "customName", "Body");
            var weaponEsm = StateMachine(root, "Weapon", "EntityStates.Idle", "EntityStates.Idle");
            var nsm = Add(root, "RoR2.NetworkStateMachine");
            var esmType = Find("RoR2.EntityStateMachine");
            if (esmType != null)
            {
                var arr = Array.CreateInstance(esmType, 2); arr.SetValue(bodyEsm, 0); arr.SetValue(weaponEsm, 1);
                Set(nsm, "stateMachines", arr);
                var idle = Array.CreateInstance(esmType, 1); idle.SetValue(weaponEsm, 0);
                var death = Add(root, "RoR2.CharacterDeathBehavior");
                Set(death, "deathStateMachine", bodyEsm); Set(death, "idleStateMachine", idle); Set(death, "deathState", StateType("EntityStates.GenericCharacterDeath"));
            }

            var modelBase = Child(root, "ModelBase");
            var model = Child(modelBase, "mdl" + name.Replace("Body", ""));
            var characterModel = Add(model, "RoR2.CharacterModel");
            Set(characterModel, "body", body);
            Add(model, "RoR2.ChildLocator");
            var hurtBoxGroup = Add(model, "RoR2.HurtBoxGroup");
            var hurtBoxObject = Child(model, "MainHurtbox");
            var hurtCollider = hurtBoxObject.AddComponent<CapsuleCollider>();
            hurtCollider.radius = 0.5f; hurtCollider.height = 1.8f;
            var hurtBox = Add(hurtBoxObject, "RoR2.HurtBox");
            Set(hurtBox, "healthComponent", health); Set(hurtBox, "hurtBoxGroup", hurtBoxGroup); Set(hurtBox, "collider", hurtCollider); Set(hurtBox, "isBullseye", true);
            var hurtBoxType = Find("RoR2.HurtBox");
            if (hurtBoxType != null) { var hbs = Array.CreateInstance(hurtBoxType, 1); hbs.SetValue(hurtBox, 0); Set(hurtBoxGroup, "hurtBoxes", hbs); }
            Set(hurtBoxGroup, "mainHurtBox", hurtBox);
            Set(hurtBoxGroup, "bullseyeCount", 1);

            var modelLocator = Add(root, "RoR2.ModelLocator");
            Set(modelLocator, "modelTransform", model.transform);
            Set(modelLocator, "modelBaseTransform", modelBase.transform);
            Set(direction, "targetTransform", modelBase.transform);
            var cameraPivot = Child(root, "CameraPivot");
            cameraPivot.transform.localPosition = new Vector3(0f, 1.6f, 0f);
            var aimOrigin = Child(root, "AimOrigin");
            aimOrigin.transform.localPosition = new Vector3(0f, 1.4f, 0f);
            Set(body, "aimOriginTransform", aimOrigin.transform);
            // For a file named ExampleBody this gives the model mdlExample and the token
            // EXAMPLE_BODY_NAME; the real prefab's own model and token are not reproduced.
            Set(body, "baseNameToken", name.Replace("Body", "").ToUpperInvariant() + "_BODY_NAME");
            return root;
        }

        // A projectile prefab: controller, damage, team, flight and a collider; a damage zone for a dot-zone projectile, else an impact explosion.
        static GameObject MakeProjectile(string name)
        {
            var root = Host.CreatePrefab(name);
            Add(root, "UnityEngine.Networking.NetworkIdentity");
            Add(root, "RoR2.TeamFilter");
            Add(root, "RoR2.Projectile.ProjectileController");
            Add(root, "RoR2.Projectile.ProjectileDamage");
            Add(root, "RoR2.Projectile.ProjectileSimple");
            var rb = root.AddComponent<Rigidbody>(); rb.useGravity = false;
            root.AddComponent<SphereCollider>();
            Add(root, name.Contains("DotZone") ? "RoR2.Projectile.ProjectileDotZone" : "RoR2.Projectile.ProjectileImpactExplosion");
            return root;
        }

        // A master prefab: a CharacterMaster with its inventory, its minion ownership, its AI and two skill drivers.
        static GameObject MakeMaster(string name)
        {
            var root = Host.CreatePrefab(name);
            Add(root, "UnityEngine.Networking.NetworkIdentity");
            Add(root, "RoR2.Inventory");
            Add(root, "RoR2.CharacterMaster");
            Add(root, "RoR2.MinionOwnership");
            StateMachine(root, "AI", "EntityStates.AI.Walker.Wander", "EntityStates.AI.Walker.Wander");
            root.AddComponent<BaseAI>();
            var shoot = root.AddComponent<AISkillDriver>();
            shoot.customName = "Shoot"; shoot.skillSlot = SkillSlot.Primary; shoot.movementType = AISkillDriver.MovementType.ChaseMoveTarget; shoot.maxDistance = 50f;
            var chase = root.AddComponent<AISkillDriver>();
            chase.customName = "Chase"; chase.movementType = AISkillDriver.MovementType.ChaseMoveTarget;
            return root;
        }
    }
}
