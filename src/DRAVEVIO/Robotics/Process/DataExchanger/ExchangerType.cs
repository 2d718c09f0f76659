/*
 * Names the two exchanger kinds, CAM as 0 and MPP as 1.
 */
namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    public enum ExchangerType
    {
        CAM=0,
        MPP=1
    }
}
