/*
 * Shared machining declarations: an interface that takes a robot base frame, a target list to
 * prepare and single targets with their index, enums for move kinds and event sources, and two
 * line-numbered message callbacks.
 */
using DRAVEVIO.Robotics.Math;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace DRAVEVIO.Robotics.Process.Machining
{
    public interface ITranslateOriginMat2Wobj0
    {
        void SetRobotBaseFrame(Matrix4 MatRobotBaseFrame);

        void Prepare(List<TargetInfo> targets);

        void Translate(TargetInfo target, int targetIndex);
    }

    public enum CL_MoveType
    {
        Linear,
        Joint,
        Circular,
    }
    
    public enum EventWhence
    {
        RAPID,
        ActionInstruction
    }

    public delegate void AddErrorTextHandler(int lineNo, List<string> keyWords);
    public delegate void AddWarningTextHandler(int lineNo, List<string> keyWords);
}
