using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Machining
{
    /// <summary>
    /// Receives the targets that CNCCodeParser.ParseSingleFile makes from one CNC file, and sorts
    /// them into program groups and operations.
    /// </summary>
    public interface PathGroupInterface
    {
        /// <summary>
        /// Called first, with the file being converted.
        /// </summary>
        void SetFileName(string fileName);

        /// <summary>
        /// Appends a target to the current operation.
        /// </summary>
        void AddTargetInfo(TargetInfo target);

        /// <summary>
        /// Starts a new program group when any attribute needs one, otherwise a new operation, before
        /// the targets that follow.
        /// </summary>
        void ChangeProgramGroupAndOperation(List<CLPathAttribute> pathAttrs);

        /// <summary>
        /// Called after the last target of the file.
        /// </summary>
        void CheckTheLastProgramGroup();
    }
}
