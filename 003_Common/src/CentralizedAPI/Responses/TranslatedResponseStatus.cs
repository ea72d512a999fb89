/*
 * Lists three outcome values a translated response can carry, including a too-many-requests case.
 */
namespace CentralizedAPI.Responses
{
	public enum TranslatedResponseStatus
	{
		Success,
		Error,
		TooManyRequest,
	}
}
