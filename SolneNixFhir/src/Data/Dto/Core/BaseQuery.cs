using SolneNix.Common.Data;
using System.Text.Json.Serialization;

namespace SolneNix.Fhir.Data.Dto.Core
{
	/// <summary>
	/// Base query for fhir response containing result info
	/// </summary>
	public class BaseQuery
	{

		/// <summary>
		/// Messages telling whether query succeeded / failed
		/// </summary>
		public List<Alert> Messages { get; set; }

		/// <summary>
		/// Add message to query
		/// </summary>
		/// <param name="message"></param>
		/// <param name="type">type of message (default is Error)</param>
		public void AddMessage(string message, AlertType type = AlertType.Error)
		{
			// Messages is created in the constructor, so adding works at once; when no type is
			// given, the message is recorded as an Error.
			Messages.Add(new Alert() { Message = message, Type = type });
		}

		/// <summary>
		/// constructor
		/// </summary>
		public BaseQuery()
		{
			// Starting with an empty list lets subclasses and callers add messages without null
			// checks.
			Messages = new List<Alert>();
		}
	}
}
