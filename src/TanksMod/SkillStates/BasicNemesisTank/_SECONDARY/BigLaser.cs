/*
 * Declares BigLaser as a subclass of BasicSkillBase that adds no fields or overrides, only an
 * empty public constructor.
 */
using TanksMod.SkillStates.BasicTank._BASE;
using EntityStates;
using RoR2;
using TanksMod.Modules.Components.FX;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules;

namespace TanksMod.SkillStates.BasicNemesisTank._SECONDARY
{
    class BigLaser : BasicSkillBase
    {
        /// <summary>
        /// The empty body means construction runs only the base class's parameterless constructor.
        /// </summary>
        public BigLaser()
        {
        }
    }
}
