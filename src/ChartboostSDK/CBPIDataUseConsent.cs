/*
 * Data-use consent states; Unknown is -1, so the next two are 0 and 1.
 */
namespace ChartboostSDK
{		
	public enum CBPIDataUseConsent
	{
		Unknown = -1,
		NoBehavioral,
		YesBehavioral,
	}
}
