// Stand-in for RoR2.Orbs: OrbManager starts an orb and calls its OnArrival once its duration has passed.
using System.Collections.Generic;
using UnityEngine;

namespace RoR2.Orbs
{
    public abstract class Orb
    {
        public Vector3 origin;
        public HurtBox target;
        public float duration;
        internal float arrivalTime;
        public float distanceToTarget => target ? Vector3.Distance(target.transform.position, origin) : 0f;
        public virtual void Begin() { }
        public virtual void OnArrival() { }
    }

    public class OrbManager : MonoBehaviour
    {
        static OrbManager current;
        public static OrbManager instance => current ? current : (current = new GameObject("OrbManager").AddComponent<OrbManager>());
        readonly List<Orb> travelling = new List<Orb>();
        public float time => Time.fixedTime;

        public void AddOrb(Orb orb)
        {
            orb.Begin();
            orb.arrivalTime = time + Mathf.Max(orb.duration, 0f);
            if (orb.duration <= 0f) { orb.OnArrival(); return; }
            travelling.Add(orb);
        }

        void FixedUpdate()
        {
            for (int i = travelling.Count - 1; i >= 0; i--)
                if (travelling[i].arrivalTime <= time) { var o = travelling[i]; travelling.RemoveAt(i); o.OnArrival(); }
        }
    }
}
