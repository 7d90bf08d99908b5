/*
 * Holds a message header with destination, reason and source as text. Sender and author are
 * references, each shown through a labelled Str column that ToStringHelper formats on every read.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Dto;

public class MessageHeaderDto : BaseDto
{
    public Hl7.Fhir.Model.MessageHeader? FhirMessageHeader { get; set; }

    public string? Destination { get; set; }

    public string? Reason { get; set; }

    public string? Source { get; set; }

    public ReferenceDetailsDto? Sender { get; set; }

    [Display(Name = "Sender")]
    public string? SenderStr => ToStringHelper.ResourceToCellString(Sender);

    public ReferenceDetailsDto? Author { get; set; }

    [Display(Name = "Author")]
    public string? AuthorStr => ToStringHelper.ResourceToCellString(Author);

}
