/*
 * Stores and reads typed values in a project object's attribute collection by key. Each reader
 * checks the key first and returns a fallback (0, 0.0, false, empty string, null or the caller's
 * default) when the key is missing or reading throws; a thrown exception is also logged as a
 * warning through OutputLog. The int, double and bool writers read the current value through the
 * matching reader, and they remove and re-add it only when it differs, while WriteString always
 * replaces it. RsProcessDefinitionIsPrivate builds on ReadInt to interpret a Private flag.
 */
using System;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.Process.App
{
	public class ObjAttributes
	{
		/// <summary>
		/// Joins header and text with one space, so a header like "ReadInt Attribute Key: Speed"
		/// and the exception message become a single warning line.
		/// </summary>
		private static void OutputLog(LogMessageSeverity severity, string header, string text)
		{
		   Logger.AddMessage(new LogMessage(header + " " + text, severity));
		}

		public static bool RsProcessDefinitionIsPrivate(ProjectObject Obj)
		{
		    // This sits outside any try block, so a null Obj or a failing key check throws to the
		    // caller. It returns true only when Private reads as int 1; a value of 2, or a non-int
		    // value that ReadInt turns into 0, gives false.
		    if(Obj.Attributes.ContainsAttributeKey("Private")==true)
            {
                if(ReadInt(Obj, "Private")==1)
                    return true;
                return false;
            }
            return false;
		}

		public static bool Exists(ProjectObject po, string key)
		{
			// Unlike the readers and writers, this has no try block, so exceptions from the key
			// check reach the caller.
			bool result = po.Attributes.ContainsAttributeKey(key);
			return result;
		}

		public static object Read(ProjectObject Obj, string Key)
		{
            object result = null;
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					// A missing key and a caught exception both leave result null, so callers
					// cannot tell the two apart.
					result = Obj.Attributes[Key];
				}
			}
			catch (Exception ex)
			{
				OutputLog(LogMessageSeverity.Warning, "Read Attribute Key: " + Key, ex.Message);
			}
			return result;
		}

		public static void WriteString(ProjectObject Obj, string key, string value)
		{
			try
			{
				// Removes any existing entry before adding, so the value is replaced on every
				// call, even when it is unchanged.
				if (Obj.Attributes.ContainsAttributeKey(key))
				{
					Obj.Attributes.Remove(key);
				}
                Obj.Attributes.Add(key, value);
			}
			catch (Exception ex)
			{
				OutputLog(LogMessageSeverity.Warning, "WriteString Attribute Key: " + key, ex.Message);
			}
		}

		public static void Remove(ProjectObject Obj, string Key)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					Obj.Attributes.Remove(Key);
				}
			}
			catch (Exception ex)
			{
                OutputLog(LogMessageSeverity.Warning, "Remove Attribute Key: " + Key, ex.Message);
			}
		}

		public static string ReadString(ProjectObject Obj, string Key)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					// The as cast yields null, not the empty string, when the stored value is not
					// a string.
					return Obj.Attributes[Key] as string;
				}
				return string.Empty;
			}
			catch (Exception ex)
			{
				OutputLog(LogMessageSeverity.Warning, "ReadString Attribute Key: " + Key, ex.Message);
			}
			return string.Empty;
		}

		public static string ReadString(ProjectObject Obj, string Key, string Default)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					return Obj.Attributes[Key] as string;
				}
				return Default;
			}
			catch (Exception ex)
			{
                OutputLog(LogMessageSeverity.Warning, "ReadString Attribute Key: " + Key, ex.Message);
			}
			return Default;
		}

		public static void WriteInt(ProjectObject Obj, string Key, int value)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					// Compares against the value as ReadInt sees it, so writing an equal value
					// leaves the attribute untouched.
					if(value != ReadInt(Obj, Key))
                    {
                        Obj.Attributes.Remove(Key);
                        Obj.Attributes.Add(Key, value);
                    }
				}
                else
				    Obj.Attributes.Add(Key, value);
			}
			catch (Exception ex)
			{
                OutputLog(LogMessageSeverity.Warning, "WriteInt Attribute Key: " + Key, ex.Message);
			}
		}
		public static int ReadInt(ProjectObject Obj, string Key)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					// Unboxing needs a boxed int; a stored double or string throws
					// InvalidCastException, which is logged and yields 0.
					return (int)Obj.Attributes[Key];
				}
				return 0;
			}
			catch (Exception ex)
			{
                OutputLog(LogMessageSeverity.Warning, "ReadInt Attribute Key: " + Key, ex.Message);
			}
			return 0;
		}

		public static int ReadInt(ProjectObject Obj, string Key, int Default)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					return (int)Obj.Attributes[Key];
				}
				return Default;
			}
			catch (Exception ex)
			{
				OutputLog(LogMessageSeverity.Warning, "ReadInt Attribute Key: " + Key, ex.Message);
			}
			return Default;
		}

		public static void WriteDouble(ProjectObject Obj, string Key, double value)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					// Uses exact equality, and NaN never equals itself, so writing NaN always
					// removes and re-adds the entry.
					if (value != ReadDouble(Obj, Key))
					{
						Obj.Attributes.Remove(Key);
						Obj.Attributes.Add(Key, value);
					}
				}
				else
				{
					Obj.Attributes.Add(Key, value);
				}
			}
			catch (Exception ex)
			{
				OutputLog(LogMessageSeverity.Warning, "WriteDouble Attribute Key: " + Key, ex.Message);
			}
		}
		public static double ReadDouble(ProjectObject Obj, string Key)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					return (double)Obj.Attributes[Key];
				}
				return 0.0;
			}
			catch (Exception ex)
			{
				OutputLog(LogMessageSeverity.Warning, "ReadDouble Attribute Key: " + Key, ex.Message);
			}
			return 0.0;
		}

		public static double ReadDouble(ProjectObject Obj, string Key, double Default)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					return (double)Obj.Attributes[Key];
				}
				return Default;
			}
			catch (Exception ex)
			{
				OutputLog(LogMessageSeverity.Warning, "ReadDouble Attribute Key: " + Key, ex.Message);
			}
			return Default;
		}

		public static void WriteBool(ProjectObject Obj, string Key, bool value)
        {
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					if(value != ReadBool(Obj, Key))
                    {
                        Obj.Attributes.Remove(Key);
                        Obj.Attributes.Add(Key, value);
                    }
				}
                else
				    Obj.Attributes.Add(Key, value);
			}
			catch (Exception ex)
			{
                OutputLog(LogMessageSeverity.Warning, "WriteBool Attribute Key: " + Key, ex.Message);
			}
        }

		public static bool ReadBool(ProjectObject Obj, string Key)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					return (bool)Obj.Attributes[Key];
				}

				return false;
			}
			catch (Exception ex)
			{
				OutputLog(LogMessageSeverity.Warning, "ReadBool Attribute Key: " + Key, ex.Message);
			}
			return false;
		}

		public static bool ReadBool(ProjectObject Obj, string Key, bool Default)
		{
			try
			{
				if (Obj.Attributes.ContainsAttributeKey(Key))
				{
					// A stored value that is not a bool throws on the cast, is logged, and returns
					// Default.
					return (bool)Obj.Attributes[Key];
				}
				return Default;
			}
			catch (Exception ex)
			{
				OutputLog(LogMessageSeverity.Warning, "ReadBool Attribute Key: " + Key, ex.Message);
			}
			return Default;
		}
	}
}
