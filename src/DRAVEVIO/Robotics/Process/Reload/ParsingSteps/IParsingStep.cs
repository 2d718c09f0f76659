/*
 * Contract for a parsing step: a numeric Order, plus an Execute that fills the folder from rapid
 * text.
 */
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Process.Reload.ParsingSteps
{
    public interface IParsingStep
    {
        double Order { get; }
        void Execute(MppRapidFilesFolder mppRapidFilesFolder, string rapid, Dictionary<string, string> dataBag);
    }
}
