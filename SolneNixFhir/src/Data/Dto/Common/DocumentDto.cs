using Cyvoto.Client.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.Dto.Common
{

	/// <summary>
	/// Dto document
	/// </summary>
	public class DocumentDto
	{

		/// <summary>
		/// base 64 encoded data
		/// </summary>
		public string Base64Data { get; set; }

		/// <summary>
		/// optional parent resource id
		/// </summary>
		public string ParentId { get; set; }

		/// <summary>
		/// file url
		/// </summary>
		public string Url { get; set; }

		/// <summary>
		/// content type
		/// </summary>
		public string ContentType { get; set; }

		/// <summary>
		/// indicates whether document is on current server or not
		/// </summary>
		public bool IsExternal
		{
			// A missing Url counts as external; otherwise the document is local only when the Url
			// starts with the active server's Url, compared without regard to case.
			get { return String.IsNullOrEmpty(Url) || !Url.ToLower().StartsWith(ServerProvider.ActiveServer.Url.ToLower()); }
		}
	}
}
