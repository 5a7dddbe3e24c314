// Stand-in for RoR2's EntityStateMachine, NetworkStateMachine and SerializableEntityStateType: runs one EntityState at a time.
using System;
using EntityStates;
using UnityEngine;

namespace EntityStates
{
    [Serializable]
    public struct SerializableEntityStateType
    {
        public string typeName;
        public SerializableEntityStateType(Type stateType) { typeName = stateType?.AssemblyQualifiedName ?? ""; }
        public Type stateType
        {
            get
            {
                if (string.IsNullOrEmpty(typeName)) return null;
                var t = Type.GetType(typeName);
                if (t == null)
                    foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                        if ((t = asm.GetType(typeName)) != null) break;
                return t != null && typeof(EntityState).IsAssignableFrom(t) ? t : null;
            }
            set { typeName = value?.AssemblyQualifiedName ?? ""; }
        }
    }
}

namespace RoR2
{
    public class EntityStateMachine : MonoBehaviour
    {
        public string customName;
        public SerializableEntityStateType initialStateType;
        public SerializableEntityStateType mainStateType;
        public EntityState state { get; private set; }
        public EntityState nextState;
        public bool destroying;

        void Awake() { if (state == null) state = new Uninitialized { outer = this }; }

        void Start()
        {
            if (nextState != null) { SetState(nextState); return; }
            var t = initialStateType.stateType;
            if (state is Uninitialized && t != null) SetState(NewState(t));
        }

        public void SetNextState(EntityState newNextState) { if (newNextState != null) { newNextState.outer = this; nextState = newNextState; } }

        public void SetNextStateToMain() => SetNextState(NewState(mainStateType.stateType ?? typeof(Idle)));

        public bool CanInterruptState(InterruptPriority interruptPriority) => (nextState ?? state).GetMinimumInterruptPriority() <= interruptPriority;

        public bool SetInterruptState(EntityState newNextState, InterruptPriority interruptPriority)
        {
            if (!CanInterruptState(interruptPriority)) return false;
            SetNextState(newNextState);
            return true;
        }

        public void SetState(EntityState newState)
        {
            if (newState == null) return;
            nextState = null;
            newState.outer = this;
            var old = state;
            state = newState;
            if (old != null && old != newState) { old.ModifyNextState(newState); old.OnExit(); }
            newState.OnEnter();
        }

        static EntityState NewState(Type stateType) => stateType != null ? (EntityState)Activator.CreateInstance(stateType) : null;

        void ApplyNext() { if (nextState != null) SetState(nextState); }

        void FixedUpdate() { ApplyNext(); state?.FixedUpdate(); ApplyNext(); }

        void Update() { ApplyNext(); state?.Update(); }

        void OnDestroy() { if (state != null && !destroying) { destroying = true; state.OnExit(); } }

        public static EntityStateMachine FindByCustomName(GameObject gameObject, string customName)
        {
            if (!gameObject) return null;
            foreach (var m in gameObject.GetComponents<EntityStateMachine>()) if (m.customName == customName) return m;
            return null;
        }
    }

    public class NetworkStateMachine : MonoBehaviour
    {
        /// <summary>
        /// This stub only holds the list, unlike RoR2, whose component also syncs these machines'
        /// states over the network.
        /// </summary>
        public EntityStateMachine[] stateMachines = Array.Empty<EntityStateMachine>();
    }
}
