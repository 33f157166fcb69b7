namespace Talrotro.OfficeTools.DataModel
{
    public interface IFundamentalsRow
	{
		int SECURITY_TYPED { get; }
		int SECURITY_NAME { get; }
		int START_DATE { get; }
		int END_DATE { get; }
		int PERIODICITY { get; }
		int DISPLAY { get; }
		int CURRENCY { get; }
		int DATA_TYPE { get; }
		int REPORTED_STATUS { get; }
		int CONSOLIDATION_LEVEL { get; }
        int SCALING_FACTOR { get; }
        int ROW_END { get; }
	}
}
