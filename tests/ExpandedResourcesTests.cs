/*
 * Checks the web application's details view for FHIR resource types. For a few types it checks
 * that stored values appear in the returned markup, and for every type in three lists it checks
 * that the details open. A class fixture seeds one server with some resources that carry values
 * and a minimal resource for each listed type. Each test instance creates a new app, connects it
 * to that server through the server form and disposes of it afterwards. Details follows the
 * window's flow: load the grid, read its cache id, then post the row key to GetSelectedResource.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Cyvoto.Tests;

/// <summary>
/// The stand-in FHIR server holding an Encounter, a Condition and a VerificationResult with values,
/// and one minimal resource of every type whose details view is checked.
/// </summary>
public class DetailsFhirServer : FhirServerFixture
{
    public DetailsFhirServer()
    {
        // These resources carry the values the detail tests look for, under the ids those tests
        // pass to Details.
        Put("Encounter", "enc-1", "{\"resourceType\":\"Encounter\",\"id\":\"enc-1\",\"status\":\"finished\",\"class\":{\"code\":\"AMB\",\"display\":\"ambulatory\"},\"serviceType\":{\"text\":\"Cardiology\"},\"subject\":{\"reference\":\"Patient/p-1\",\"display\":\"Ada Lovelace\"}}");
        Put("Condition", "cond-1", "{\"resourceType\":\"Condition\",\"id\":\"cond-1\",\"code\":{\"text\":\"Seasonal asthma\"},\"subject\":{\"reference\":\"Patient/p-1\",\"display\":\"Ada Lovelace\"},\"note\":[{\"text\":\"Worse in spring\"}]}");
        Put("Observation", "obs-1", "{\"resourceType\":\"Observation\",\"id\":\"obs-1\",\"status\":\"final\",\"code\":{\"text\":\"Glucose\"},\"referenceRange\":[{\"low\":{\"value\":3.9,\"unit\":\"mmol/L\"},\"high\":{\"value\":7.8,\"unit\":\"mmol/L\"}}]}");
        Put("Goal", "goal-1", "{\"resourceType\":\"Goal\",\"id\":\"goal-1\",\"lifecycleStatus\":\"active\",\"description\":{\"text\":\"Walk daily\"},\"subject\":{\"reference\":\"Patient/p-1\"},\"startDate\":\"2024-03-01\"}");
        Put("Procedure", "proc-1", "{\"resourceType\":\"Procedure\",\"id\":\"proc-1\",\"status\":\"completed\",\"subject\":{\"reference\":\"Patient/p-1\"},\"complication\":[{\"text\":\"Bleeding\"}]}");
        Put("CapabilityStatement", "cs-1", "{\"resourceType\":\"CapabilityStatement\",\"id\":\"cs-1\",\"status\":\"active\",\"date\":\"2024-01-01\",\"kind\":\"instance\",\"fhirVersion\":\"4.0.1\",\"format\":[\"json\"],\"rest\":[{\"mode\":\"server\",\"operation\":[{\"name\":\"everything\",\"definition\":\"http://127.0.0.1/OperationDefinition/everything\"}]}]}");
        Put("VerificationResult", "vr-1", "{\"resourceType\":\"VerificationResult\",\"id\":\"vr-1\",\"status\":\"attested\",\"primarySource\":[{\"type\":[{\"text\":\"Board\"}],\"communicationMethod\":[{\"text\":\"Mail\"}]}]}");
        // Every listed type gets a minimal resource with the id min-<Type>, except Encounter and
        // Condition, which AllDetailsOpen skips. Types that also have a resource with values
        // above, such as Observation, then hold both.
        foreach (var type in ExpandedResourcesTests.Part1.Concat(ExpandedResourcesTests.Part2).Concat(ExpandedResourcesTests.Part3))
        {
            if (type is not ("Encounter" or "Condition"))
            {
                Put(type, $"min-{type}", $"{{\"resourceType\":\"{type}\",\"id\":\"min-{type}\"}}");
            }
        }
    }
}

public class ExpandedResourcesTests : IClassFixture<DetailsFhirServer>, IDisposable
{
    /// <summary>
    /// The type names are split into three lists so that each part is its own test and reports its
    /// own failing types. The fixture seeds from the same lists.
    /// </summary>
    public static readonly string[] Part1 = "Account ActivityDefinition AdverseEvent AllergyIntolerance Appointment AppointmentResponse AuditEvent Basic Binary BiologicallyDerivedProduct BodyStructure Bundle CapabilityStatement CarePlan CareTeam ClaimResponse ClinicalImpression CodeSystem Communication CommunicationRequest CompartmentDefinition Composition ConceptMap Condition Consent Contract Coverage CoverageEligibilityRequest CoverageEligibilityResponse DetectedIssue Device DeviceDefinition DeviceMetric DeviceRequest DeviceUseStatement DiagnosticReport DocumentManifest DocumentReference EffectEvidenceSynthesis Encounter Endpoint EnrollmentRequest EnrollmentResponse EpisodeOfCare".Split(' ');
    public static readonly string[] Part2 = "EventDefinition Evidence EvidenceVariable GraphDefinition Group GuidanceResponse HealthcareService ImagingStudy Immunization ImmunizationEvaluation ImmunizationRecommendation ImplementationGuide InsurancePlan Invoice Library Linkage List Location Measure MeasureReport Media Medication MedicationAdministration MedicationDispense MedicationKnowledge MedicationRequest MedicationStatement MedicinalProduct MedicinalProductAuthorization MedicinalProductContraindication MedicinalProductIndication MedicinalProductIngredient MedicinalProductInteraction MedicinalProductManufactured MedicinalProductPackaged MedicinalProductPharmaceutical MedicinalProductUndesirableEffect MessageDefinition MessageHeader MolecularSequence NamingSystem NutritionOrder Observation ObservationDefinition".Split(' ');
    public static readonly string[] Part3 = "OperationDefinition OperationOutcome Organization OrganizationAffiliation Parameters Patient PaymentNotice PaymentReconciliation Provenance Questionnaire QuestionnaireResponse RelatedPerson RequestGroup ResearchDefinition ResearchElementDefinition ResearchStudy ResearchSubject RiskAssessment RiskEvidenceSynthesis Schedule SearchParameter ServiceRequest Slot Specimen SpecimenDefinition StructureDefinition StructureMap Subscription Substance SubstancePolymer SubstanceProtein SubstanceReferenceInformation SubstanceSourceMaterial SubstanceSpecification SupplyDelivery SupplyRequest Task TerminologyCapabilities TestReport TestScript ValueSet VerificationResult VisionPrescription".Split(' ');

    /// <summary>
    /// A new app for each test instance, so each test starts from fresh application data and its
    /// own connection.
    /// </summary>
    private readonly CyvotoApp _app = new();

    /// <summary>
    /// Connect saves the server through the form and makes it the active one before any page is
    /// loaded.
    /// </summary>
    public ExpandedResourcesTests(DetailsFhirServer fhir) => _app.Connect("Stand-in", fhir.Url);

    public void Dispose() => _app.Dispose();

    /// <summary>
    /// Loads the type's grid as the window does, then asks for the details of one of its rows.
    /// </summary>
    private (HttpStatusCode, string) Details(string type, string id)
    {
        // The grid page carries a numeric data-cache-id, and GetSelectedResource needs it together
        // with the row key, so the grid of the same type has to be loaded first.
        var grid = _app.Get($"/Home/LoadInitialResource/{type}");
        var cacheId = Regex.Match(grid, "data-cache-id=\"(\\d+)\"").Groups[1].Value;
        var response = _app.Post("/Home/GetSelectedResource", ("cacheId", cacheId), ("key", id), ("fhirObjectType", type));
        return (response.StatusCode, response.Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void EncounterAndConditionDetailsShowTheirValues()
    {
        var (_, encounter) = Details("Encounter", "enc-1");
        Assert.Contains("enc-1", encounter);
        Assert.Contains("Cardiology", encounter);
        Assert.Contains("Ada Lovelace", encounter);

        var (_, condition) = Details("Condition", "cond-1");
        Assert.Contains("Seasonal asthma", condition);
        Assert.Contains("Worse in spring", condition);
    }

    [Fact]
    public void VerificationResultDetailsShowThePrimarySourceLists()
    {
        var (_, details) = Details("VerificationResult", "vr-1");
        Assert.Contains("Board", details);
        Assert.Contains("Mail", details);
        // The primary source's type and communication method are lists. The markup must show their
        // texts and not the type name of a collection.
        Assert.DoesNotContain("System.Collections.Generic.List", details);
    }

    [Fact]
    public void DetailsShowEachPartOfTheirValuesOnce()
    {
        var (_, observation) = Details("Observation", "obs-1");
        // Each end of the reference range shows its value and unit together.
        Assert.Contains("3.9 mmol/L", observation);
        Assert.Contains("7.8 mmol/L", observation);

        var (_, goal) = Details("Goal", "goal-1");
        Assert.Contains("2024-03-01", goal);

        var (_, procedure) = Details("Procedure", "proc-1");
        // The complication text appears exactly once, so the value is not rendered twice.
        Assert.Single(Regex.Matches(procedure, "Bleeding"));

        var (_, capabilities) = Details("CapabilityStatement", "cs-1");
        Assert.Single(Regex.Matches(capabilities, "Operation Name:</span> everything"));
    }

    private void AllDetailsOpen(IEnumerable<string> types)
    {
        // The minimal resource of each type is opened. A type fails when the status is not 200,
        // when the details heading is missing or when its id is absent. Collecting all failures
        // before the assertion reports every failing type at once, not just the first.
        var failed = types.Where(type => type is not ("Encounter" or "Condition"))
            .Select(type => (type, details: Details(type, $"min-{type}")))
            .Where(t => t.details.Item1 != HttpStatusCode.OK || !t.details.Item2.Contains("<h3>Details</h3>") || !t.details.Item2.Contains($"min-{t.type}"))
            .Select(t => t.type).ToList();
        Assert.Empty(failed);
    }

    [Fact]
    public void DetailsOfEveryTypeOfPart1Open() => AllDetailsOpen(Part1);

    [Fact]
    public void DetailsOfEveryTypeOfPart2Open() => AllDetailsOpen(Part2);

    [Fact]
    public void DetailsOfEveryTypeOfPart3Open() => AllDetailsOpen(Part3);
}
