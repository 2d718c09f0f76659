/*
 * Declares a preview type that inherits PreviewerBase, implements IDisposable and adds only an
 * empty public constructor.
 */
using System;
using DRAVEVIO.Robotics.MachiningApplication;
using DRAVEVIO.Robotics.Math;
using DRAVEVIO.Robotics.RobotStudio.Environment;

namespace DRAVEVIO.Robotics.MachiningPlus
{
    class GeometryElementPreview : PreviewerBase, IDisposable
    {
        public GeometryElementPreview()
        {

        }
    }
}
