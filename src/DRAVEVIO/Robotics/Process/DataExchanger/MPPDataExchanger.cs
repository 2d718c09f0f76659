/*
 * Fills in the base exchanger's mapping hooks, reading the project through MPPDataExtracter and
 * writing a loaded entity back through MPPDataAppender.
 */
using DRAVEVIO.Robotics.Process.Machining.CommonData;
namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    public class MPPDataExchanger : DataExchanger
    {
        public override ProcessEntity  MapProcess2Context()
        {
            return MPPDataExtracter.ProcessExtractFunc();
        }
        public override void MapContext2Process(ProcessEntity entity)
        {
             MPPDataAppender.ProcessAppendFunc(entity);
        }
    }
}
