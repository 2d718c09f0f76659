/*
 * Flattens an object's instance fields into a SerializationInfo and restores them, naming each
 * entry by joining a base name and the field name with '_'. Matrix4, Vector3 and Quaternion fields
 * become numbered double entries, and other fields are passed to the SerializationInfo as they
 * are. The private AddValue and GetValue extend this to arrays and to types without
 * SerializableAttribute by recursing, storing an array's length and elements under derived names.
 * Entries are looked up by name, so reading succeeds only with the same base name and field set
 * that were used when writing.
 */
using DRAVEVIO.Robotics.Math;
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public class SerializationHelper
    {
        /// <summary>
        /// Fields marked NonSerialized are skipped. Types are matched by their full name string, so
        /// only these three exact types get the compact form. With base name "t", a Vector3 field p
        /// is stored as "t_p0", "t_p1" and "t_p2".
        /// </summary>
        public static void GetObjectData(SerializationInfo info, string name, Object obj)
        {
            FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (FieldInfo field in fields)
            {
                Object fieldValue = field.GetValue(obj);
                if (field.IsDefined(typeof(NonSerializedAttribute), false))
                {
                    continue;
                }

                string fullName = FullName(name, field.Name);

                switch (field.FieldType.FullName)
                {
                    case "DRAVEVIO.Robotics.Math.Matrix4":
                        AddMatrix4(info, fullName, (Matrix4)fieldValue);
                        break;

                    case "DRAVEVIO.Robotics.Math.Vector3":
                        AddVector3(info, fullName, (Vector3)fieldValue);
                        break;

                    case "DRAVEVIO.Robotics.Math.Quaternion":
                        AddQuaternion(info, fullName, (Quaternion)fieldValue);
                        break;

                    default:
                        info.AddValue(fullName, fieldValue);
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors GetObjectData. A missing entry makes SerializationInfo throw
        /// SerializationException, and each field is then set through reflection.
        /// </summary>
        public static void SetObjectData(SerializationInfo info, string name, Object obj)
        {
            FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (FieldInfo field in fields)
            {
                if (field.IsDefined(typeof(NonSerializedAttribute), false))
                {
                    continue;
                }

                string fullName = FullName(name, field.Name);
                Object fieldValue = null;
                switch (field.FieldType.FullName)
                {
                    case "DRAVEVIO.Robotics.Math.Matrix4":
                        fieldValue = GetMatrix4(info, fullName);
                        break;

                    case "DRAVEVIO.Robotics.Math.Vector3":
                        fieldValue = GetVector3(info, fullName);
                        break;

                    case "DRAVEVIO.Robotics.Math.Quaternion":
                        fieldValue = GetQuaternion(info, fullName);
                        break;

                    default:
                        fieldValue = info.GetValue(fullName, field.FieldType);
                        break;
                }
                field.SetValue(obj, fieldValue);
            }
        }

        /// <summary>
        /// Types carrying SerializableAttribute are stored whole. Arrays store their length under
        /// name_l and each element recursively under name_0, name_1 and so on. Anything else has
        /// its fields flattened under the same name. A two-element array named "pts" gives "pts_l"
        /// = 2, "pts_0" and "pts_1".
        /// </summary>
        private static void AddValue(SerializationInfo info, string name, Object obj)
        {
            Log("AddValue.store", "{0} - {1}", name, obj.GetType());
            Type type = obj.GetType();
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                info.AddValue(name, obj);
            }
            else if (type.IsArray)
            {
                Array arr = obj as Array;
                int i = 0;
                int len = arr == null ? 0 : arr.Length;
                info.AddValue(NameArrayLen(name), len);
                foreach (Object o in arr)
                {
                    AddValue(info, NameArrayElement(name, i), o);
                    i++;
                }
            }
            else
            {
                GetObjectData(info, name, obj);
            }
        }

        /// <summary>
        /// Reverses AddValue, except that a stored length of 0 returns null rather than an empty
        /// array. Other types are created with FormatterServices.GetUninitializedObject, which runs
        /// no constructor or field initializer, and are then filled by SetObjectData.
        /// </summary>
        private static Object GetValue(SerializationInfo info, string name, Type type)
        {
            Log("GetValue.store", "{0} - {1}", name, type);
            Object obj = null;
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                obj = info.GetValue(name, type);
            }
            else if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                int len = (int)info.GetValue(NameArrayLen(name), typeof(int));
                if (len > 0)
                {
                    Array arr = Array.CreateInstance(elementType, len);
                    for (int i = 0; i < len; i++)
                    {
                        arr.SetValue(GetValue(info, NameArrayElement(name, i), elementType), i);
                    }
                    obj = arr;
                }
            }
            else
            {
                obj = FormatterServices.GetUninitializedObject(type);
                SetObjectData(info, name, obj);
            }
            return obj;
        }

        /// <summary>
        /// A null or empty base name leaves the field name as it is.
        /// </summary>
        private static string FullName(string baseName, string name)
        {
            if (!String.IsNullOrEmpty(baseName))
                return baseName + "_" + name;
            else
                return name;
        }

        private static string NameArrayLen(string baseName)
        {
            return baseName + "_l";
        }

        private static string NameArrayElement(string baseName, int i)
        {
            return baseName + "_" + i.ToString();
        }

        /// <summary>
        /// Index digits are appended without a separator: name "v" gives "v0", "v1" and "v2".
        /// </summary>
        public static void AddVector3(SerializationInfo info, string name, Vector3 v)
        {
            for (int i = 0; i < 3; i++)
            {
                info.AddValue(name + i.ToString(), v[i]);
            }
        }

        public static Vector3 GetVector3(SerializationInfo info, string name)
        {
            Vector3 v = new Vector3(0d, 0d, 0d);
            for (int i = 0; i < 3; i++)
            {
                v[i] = info.GetDouble(name + i.ToString());
            }
            return v;
        }

        public static void AddQuaternion(SerializationInfo info, string name, Quaternion q)
        {
            for (int i = 0; i < 4; i++)
            {
                info.AddValue(name + i.ToString(), q[i]);
            }
        }

        public static Quaternion GetQuaternion(SerializationInfo info, string name)
        {
            Quaternion q = new Quaternion(0d, 0d, 0d, 0d);
            for (int i = 0; i < 4; i++)
            {
                q[i] = info.GetDouble(name + i.ToString());
            }
            return q;
        }

        /// <summary>
        /// Stores six doubles: entries 0 to 2 hold the translation and entries 3 to 5 the ZYX Euler
        /// angles. Anything in the matrix that these six values do not capture, such as scale, is
        /// not kept.
        /// </summary>
        public static void AddMatrix4(SerializationInfo info, string name, Matrix4 m)
        {
            Vector3 pos = m.Translation;
            Vector3 rot = m.EulerZYX;
            for (int i = 0; i < 3; i++)
            {
                info.AddValue(name + i.ToString(), pos[i]);
            }
            for (int i = 0; i < 3; i++)
            {
                info.AddValue(name + (i + 3).ToString(), rot[i]);
            }
        }

        /// <summary>
        /// Rebuilds the matrix by passing the stored translation and angles to the Matrix4(Vector3,
        /// Vector3) constructor.
        /// </summary>
        public static Matrix4 GetMatrix4(SerializationInfo info, string name)
        {
            Vector3 pos = Vector3.ZeroVector;
            Vector3 rot = Vector3.ZeroVector;
            for (int i = 0; i < 3; i++)
            {
                pos[i] = info.GetDouble(name + i.ToString());
            }
            for (int i = 0; i < 3; i++)
            {
                rot[i] = info.GetDouble(name + (i + 3).ToString());
            }
            return new Matrix4(pos, rot);
        }

        /// <summary>
        /// The body is empty, so the calls in AddValue and GetValue have no effect.
        /// </summary>
        public static void Log(string filename, string format, params Object[] args)
        {
        }
    }
}
