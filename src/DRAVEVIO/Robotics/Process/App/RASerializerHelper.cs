/*
 * Persists objects as XML text in a string attribute on the active station task and restores them
 * by name. SaveObjectToStation serializes with XmlSerializer for the given type and stores the
 * text through ObjAttributes.WriteString. LoadObjectFromStation reads the text back and
 * deserializes it with the same type. Both log failures through RALogger instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using DRAVEVIO.Robotics.RobotStudio.Stations;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.Process.App
{
	/// <summary>
	/// Xml shares Document's underlying value of 1, so the two compare equal.
	/// </summary>
	public enum SerializedFormat
	{
		Binary,
		Document,
		
		/// <summary>The name 002's test explorer uses for Document.</summary>
		Xml = Document
	}

	public class RASerializerHelper
	{
		public static bool Exists(string name)
		{
			return ObjAttributes.Exists(Station.ActiveStation.ActiveTask, name);
		}

		public static void SaveObjectToStation(string name, Type type, object obj)
		{
			if (obj == null)
			{
				// A null object writes nothing, so any value already stored under name stays as it
				// was.
				return;
			}
			try
			{
                Station station = Project.ActiveProject as Station;
				XmlSerializer xmlSerializer = new XmlSerializer(type);
				StringBuilder stringBuilder = new StringBuilder();
				xmlSerializer.Serialize(new StringWriter(stringBuilder), obj);
                ObjAttributes.WriteString(station.ActiveTask, name, stringBuilder.ToString());
			}
			catch (Exception ex)
			{
                RALogger.Error("SaveObjectToStation ex:{0}", ex.Message);
			}
		}

		public static object LoadObjectFromStation(string name, Type type)
		{
            object obj = null;
			try
			{
				string text = ObjAttributes.ReadString(Station.ActiveStation.ActiveTask, name, string.Empty);
				if (text != string.Empty)
				{
					XmlSerializer xmlSerializer = new XmlSerializer(type);
					obj = xmlSerializer.Deserialize(new StringReader(text));
				}
			}
			catch (Exception ex)
			{
                RALogger.Error("GetObjectFromStation ex:{0}", ex.Message);
			}
			return obj;
		}
	}
}
