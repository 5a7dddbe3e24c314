// Stand-in for JetBrains.Annotations: the code-analysis attributes the mod marks its members with.
using System;

namespace JetBrains.Annotations
{
    [AttributeUsage(AttributeTargets.All)] public sealed class CanBeNullAttribute : Attribute { }
}
