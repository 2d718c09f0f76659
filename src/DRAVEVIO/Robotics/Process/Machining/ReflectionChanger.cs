/*
 * Reads and writes fields of objects by name through reflection, private ones included, and offers
 * a reflection-based deep copy. The get and set helpers first check that the name is among the
 * type's fields, and return null or do nothing when it is not. EventConverter uses them to carry
 * the private cached values of RsInstructionArgument in and out.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Policy;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public static class ReflectionChanger
    {
        internal static object GetInstanceField(Type type, object instance, string fieldName)
        {
            BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            bool exist = false;
            foreach (FieldInfo item in GetAllField(type, instance))
            {
                if (item.Name == fieldName)
                {
                    exist = true;
                    break;
                }
            }
            if (exist)
            {
                // The field is looked up on type but read from instance, so instance must be of
                // that type or a subtype.
                return type.GetField(fieldName, bindingFlags).GetValue(instance);
            }
            else
            {
                return null;
            }
        }

        internal static void ChangeInstanceField(Type type, object instance, string fieldName, object value)
        {
            bool exist = false;
            foreach (FieldInfo item in GetAllField(type, instance))
            {
                if (item.Name == fieldName)
                {
                    exist = true;
                    break;
                }
            }
            if (exist)
            {
                BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.ExactBinding;
                // Here the field is looked up on the instance's runtime type, while the existence
                // check used type; EventConverter passes the same type for both. value must be
                // assignable to the field's type, or SetValue throws ArgumentException.
                instance.GetType().GetField(fieldName, bindingFlags).SetValue(instance, value);
            }
        }



        internal static object GetInstanceMethod(Type type, object instance, string methodName, object[] parameters)
        {
            try
            {
                BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

                // The method is invoked only when its parameter count equals parameters.Length. On
                // a mismatch null is returned, which is also the result of a void method, so
                // callers cannot tell the two apart.
                MethodInfo method = type.GetMethod(methodName, bindingFlags);

                if (method.GetParameters().Length == parameters.Length)
                {
                    return method.Invoke(instance, bindingFlags, Type.DefaultBinder, parameters, null);
                }
                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #region GetMethod

        /// <summary>
        /// 获取类的所有字段
        /// </summary>
        /// <param name="type"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        internal static FieldInfo[] GetAllField(Type type, object instance)
        {
            List<String> fieldNames = new List<string>();
            BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            // Returns public and non-public, instance and static fields of type; private fields
            // declared on base classes are not included.
            return type.GetFields(bindingFlags);

        }

        /// <summary>
        /// C#实现原型深拷贝（使用反射）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T DeepCopyByReflection<T>(T obj)
        {
            //如果是字符串或值类型则直接返回
            if (obj is string || obj.GetType().IsValueType) return obj;

            // The runtime type needs a parameterless constructor, or Activator throws. Every
            // field, static ones included, is copied recursively. A field whose copy throws is
            // left at its default in the result; a null field ends up null this way, because the
            // recursive call throws on null and the catch skips it.
            object retval = Activator.CreateInstance(obj.GetType());
            FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            foreach (FieldInfo field in fields)
            {
                try { field.SetValue(retval, DeepCopyByReflection(field.GetValue(obj))); }
                catch { }
            }
            return (T)retval;
        }

        #endregion GetMethod
    }
}
