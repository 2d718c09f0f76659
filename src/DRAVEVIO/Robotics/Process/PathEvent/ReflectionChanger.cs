/*
 * Provides reflection helpers that read and write fields and call methods by name, including
 * non-public and static members, plus a reflection-based deep copy. GetInstanceField and
 * ChangeInstanceField first confirm the name is among the fields GetAllField lists for the given
 * type, and only then look the field up. An unknown name therefore gives null or no change rather
 * than an exception. DeepCopyByReflection walks an object graph field by field, keyed by reference
 * identity.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DRAVEVIO.Robotics.Process.PathEvent
{
    public static class ReflectionChanger
	{
        /// <summary>
        /// Returns the field's value on instance, or null when type has no field of that name among
        /// those GetAllField lists.
        /// </summary>
        internal static object GetInstanceField(Type type, object instance, string fieldName)
        {
            BindingFlags bindflags = BindingFlags.Instance | BindingFlags.Static| BindingFlags.Public
                | BindingFlags.NonPublic;
            var found = false;
            var allFields = GetAllField(type, instance);
            foreach(var allField in allFields)
            {
                if(allField.Name == fieldName)
                {
                    found = true;
                    break;
                }
            }
            if(found)
                return type.GetField(fieldName, bindflags).GetValue(instance);
            else
                return null;
        }

        /// <summary>
        /// The name is checked against type, and the value is set through the same type with
        /// ExactBinding. The value must match the field type exactly, with no conversion.
        /// </summary>
        internal static void ChangeInstanceField(Type type, object instance, string fieldName, Object value)
        {
            var found = false;
            var allFields = GetAllField(type, instance);
            foreach (var allField in allFields)
            {
                if (allField.Name == fieldName)
                {
                    found = true;
                    break;
                }
            }
            if (found)
                type
                .GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.GetField | BindingFlags.ExactBinding)
                .SetValue(instance, value);
        }

        /// <summary>
        /// We need provide specificate type and specificate instance to invoke method
        /// </summary>
        /// <param name="type"></param>
        /// <param name="instance"></param>
        /// <param name="methodName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        internal static object GetInstanceMethod(Type type,  object instance, string methodName, Object[] parameters)
        {
            try
            {
                BindingFlags bindflags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
                | BindingFlags.NonPublic;
                // The lookup uses the name only, so methodName must name a single method on type;
                // the parameter array does not choose between overloads.
                var method = type.GetMethod(methodName, bindflags);
                // A count mismatch returns null without calling the method. On a match the array
                // is passed, so by-reference arguments are written back into it.
                if (method.GetParameters().Length == parameters.Length) 
                    return method.Invoke(instance, bindflags, null, parameters, null);
                else
                    return null;
            }
            catch (Exception)
            {
                // Rethrows the caught exception unchanged, keeping its original stack trace.
                throw;
            }
         }

        /// <summary>
        /// Lists the public and non-public, instance and static fields of type.
        /// </summary>
        internal static FieldInfo[] GetAllField(Type type, Object instance)
        {
            BindingFlags flags = BindingFlags.Instance|BindingFlags.Static | BindingFlags.Public
                  | BindingFlags.NonPublic;
            return type.GetFields(flags);
        }

        /// <summary>
        /// Starts a deep copy with a fresh identity map, so an object reached twice in the graph is
        /// copied only once.
        /// </summary>
        public static T DeepCopyByReflection<T>(T obj)
        {
            return DeepCopyByReflection(obj, new Dictionary<object, object>(new ReferenceComparer()));
        }

        private static T DeepCopyByReflection<T>(T obj, Dictionary<object, object> copies)
        {
            //如果是字符串或值类型则直接返回
            if (obj is string || obj.GetType().IsValueType) return obj;

            object existing;
            // An object already being copied returns its copy, which also ends cycles.
            if (copies.TryGetValue(obj, out existing)) return (T)existing;
            // Needs a parameterless constructor on the runtime type. The copy is registered before
            // its fields are filled, so references back to obj resolve to the copy.
            object retval = Activator.CreateInstance(obj.GetType());
            copies[obj] = retval;
            FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            foreach (FieldInfo field in fields)
            {
                // Copies each field recursively. A field whose copy or set throws keeps the value
                // the constructor gave it.
                try { field.SetValue(retval, DeepCopyByReflection(field.GetValue(obj), copies)); }
                catch {  }
            }
            return (T)retval;
        }

        /// <summary>
        /// Compares keys by reference and hashes by identity, so types that override Equals or
        /// GetHashCode can't merge distinct objects in the copy map.
        /// </summary>
        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            bool IEqualityComparer<object>.Equals(object x, object y) { return object.ReferenceEquals(x, y); }
            int IEqualityComparer<object>.GetHashCode(object obj) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj); }
        }
    }
}
