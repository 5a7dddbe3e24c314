// Stand-in for R2API.Utils' reflection helpers on objects and types, done with System.Reflection.
using System;
using System.Reflection;

namespace R2API.Utils
{
    public static class Reflection
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        private static FieldInfo Field(Type t, string name)
        {
            for (; t != null; t = t.BaseType) { var f = t.GetField(name, All); if (f != null) return f; }
            throw new MissingFieldException(name);
        }
        private static PropertyInfo Property(Type t, string name)
        {
            for (; t != null; t = t.BaseType) { var p = t.GetProperty(name, All); if (p != null) return p; }
            throw new MissingMemberException(name);
        }
        private static MethodInfo Method(Type t, string name, object[] args)
        {
            for (; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(All))
                    if (m.Name == name && m.GetParameters().Length == args.Length) return m;
            throw new MissingMethodException(name);
        }

        public static T GetFieldValue<T>(this object instance, string fieldName) => (T)Field(instance.GetType(), fieldName).GetValue(instance);
        public static T GetFieldValue<T>(this Type staticType, string fieldName) => (T)Field(staticType, fieldName).GetValue(null);
        public static void SetFieldValue<T>(this object instance, string fieldName, T value) => Field(instance.GetType(), fieldName).SetValue(instance, value);
        public static void SetFieldValue<T>(this Type staticType, string fieldName, T value) => Field(staticType, fieldName).SetValue(null, value);
        public static T GetPropertyValue<T>(this object instance, string propName) => (T)Property(instance.GetType(), propName).GetValue(instance);
        public static void SetPropertyValue<T>(this object instance, string propName, T value) => Property(instance.GetType(), propName).SetValue(instance, value);
        public static T InvokeMethod<T>(this object instance, string methodName, params object[] methodParams) => (T)Method(instance.GetType(), methodName, methodParams).Invoke(instance, methodParams);
        public static void InvokeMethod(this object instance, string methodName, params object[] methodParams) => Method(instance.GetType(), methodName, methodParams).Invoke(instance, methodParams);
        public static T InvokeMethod<T>(this Type staticType, string methodName, params object[] methodParams) => (T)Method(staticType, methodName, methodParams).Invoke(null, methodParams);
        public static void InvokeMethod(this Type staticType, string methodName, params object[] methodParams) => Method(staticType, methodName, methodParams).Invoke(null, methodParams);
    }
}
