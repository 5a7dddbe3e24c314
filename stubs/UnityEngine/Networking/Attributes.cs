// Stand-in for UNet's attributes: sync vars, commands, RPCs and server/client guards (markers only).
using System;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Has no hook field, unlike UNet's SyncVarAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class SyncVarAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class CommandAttribute : Attribute { }
}
