/*
 * Looks up images by key in the embedded resource set named below, loaded from this assembly by
 * one shared static ResourceManager. GetImage returns null when the key has no entry or when the
 * lookup or the cast to Image throws, writing the exception message to the console in the latter
 * case.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Resources;

namespace DRAVEVIO.Robotics.MachiningPlus
{    
    public class ResManager
    {
        /// <summary>
        /// The private constructor leaves only the static member to use.
        /// </summary>
        private ResManager() { }

        public static Image GetImage(string keyName)
        {
            try
            {
                object resourceObj = null;

                if (_rm != null)
                {
                    resourceObj = _rm.GetObject(keyName);
                    Image retValue = (Image)resourceObj;

                    if (retValue != null)
                    {
                        return retValue;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Created once, when the class is first used, and shared by every GetImage call.
        /// </summary>
        private static ResourceManager _rm = new ResourceManager("DRAVEVIO.Robotics.MachiningPlus.Resources.mppImages", Assembly.GetExecutingAssembly());
    }
}
