namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Flat display record for a subscription. The channel type and the endpoint are held as
    /// separate text fields.
    /// </summary>
    public class SubscriptionDto : BaseDto
    {
        /// <summary>
        /// The full standard resource behind these fields. End is copied out as text.
        /// </summary>
        public Hl7.Fhir.Model.Subscription FhirSubscription { get; set; }

		/// <summary>
		/// requested | active | error | off.
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Contact details for source (e.g. troubleshooting).
		/// </summary>
		public string Contact { get; set; }

		/// <summary>
		/// When to automatically delete the subscription.
		/// </summary>
		public string End { get; set; }

		/// <summary>
		/// Description of why this subscription was created.
		/// </summary>
		public string Reason { get; set; }

		/// <summary>
		/// Rule for server push.
		/// </summary>
		public string Criteria { get; set; }

		/// <summary>
		/// Latest error note.
		/// </summary>
		public string Error { get; set; }

		/// <summary>
		/// rest-hook | websocket | email | sms | message.
		/// </summary>
		public string ChannelType { get; set; }

		/// <summary>
		/// Where the channel points to.
		/// </summary>
		public string ChannelEndpoint { get; set; }
	}
}
