namespace SolneNix.Fhir.Data.Dto.Core
{
	/// <summary>
	/// Fhir server capability information class
	/// </summary>
	public class ServerCapability : BaseQuery
	{


		/// <summary>
		/// list of supported resources by server
		/// </summary>
		public List<string> SupportedResources { get; set; }

		/// <summary>
		/// indicate whther the server is active
		/// </summary>
		public bool Active { get; set; }

		/// <summary>
		/// constructor
		/// </summary>
		public ServerCapability()
		{
			// The list starts empty, and Active keeps its default of false until it is set.
			SupportedResources = new List<string>();
		}

	}
}
