/*
 * Maps an ExchangerType to a new CAM or MPP data exchanger and returns null for any other value,
 * so callers must check.
 */
namespace DRAVEVIO.Robotics.Process.DataExchanger
{
    public class DataExchangerFactory
    {
        public DataExchanger CreateDataExchanger(ExchangerType FactoryFlag)
        {
            switch (FactoryFlag)
            {
                case ExchangerType.CAM:
                    return new CAMDataExchanger();
                case ExchangerType.MPP:
                    return new MPPDataExchanger();
            }
            return null;
        }
    }
}
