using SolneNix.Fhir.Data.Serializers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.Dto.Core
{
	/// <summary>
	/// Description of ResourceDto
	/// </summary>
	public class ResourceDto : BaseQuery
	{
		/// <summary>
		/// Parse errors encountered while parsing resource
		/// </summary>
		public List<ParseDataError> ParseErrors { get;set; }

		/// <summary>
		/// list of dto resources
		/// </summary>
		public List<BaseDto> Entries { get; set; }

		/// <summary>
		/// total items used in  paging and total for non-paging context
		/// </summary>
		public int TotalCount { get; set; }

		/// <summary>
		/// next offset -1:means no next values
		/// </summary>
		public int NextOffset { get; set; }

		/// <summary>
		/// previous offset value  used for previous query  -1: means no previous values
		/// </summary>
		public int PreviousOffset { get; set; }

		/// <summary>
		/// next resource url from entries resources
		/// </summary>
		public string NextUrl { get; set; }

		/// <summary>
		/// previous resource url
		/// </summary>
		public string PreviousUrl { get; set; }

		/// <summary>
		/// self resource url
		/// </summary>
		public string SelfUrl { get; set; }

		/// <summary>
		/// entry version introduce when _history request is invoked
		/// </summary>
		public string Version { get; set; }

		/// <summary>
		/// constructor no-paging
		/// </summary>
		public ResourceDto()
		{
            // All lists start empty and both offsets start at -1, meaning no next or previous
            // page, until a paged query fills them in.
            Entries = new List<BaseDto>();
            NextOffset = -1;
            PreviousOffset = -1;
            TotalCount = 0;
            // Version stays null unless a _history request sets it.
            Version = null;
            ParseErrors = new List<ParseDataError>();
        }
	}
}
