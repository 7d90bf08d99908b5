/*
 * Maps a FhirObjectType value to a new, type-specific IFhirDataObj container, so calling code can
 * get the right collector for a resource type without naming its class. Each call builds a
 * separate instance, so two calls never hand back the same object. Values that have no case fall
 * to the default and come back as null. Callers have to check for null before calling AddResource,
 * SerializeData or MapToDto.
 */
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Holds no state, so GetFhirDataObject can be called from anywhere and any number of times
    /// without setup; its only input is the enum value.
    /// </summary>
    public static class FhirDataFactory
    {
        /// <summary>
        /// Picks the container purely by the enum value passed in and never looks at a resource.
        /// Example: GetFhirDataObject(FhirObjectType.AdverseEvent) returns a new
        /// FhirDataAdverseEvent, and a second call returns another, independent one.
        /// </summary>
        public static IFhirDataObj GetFhirDataObject(FhirObjectType type)
        {
            // Case labels are distinct enum constants, so their order does not affect which branch
            // runs; they are not in strict alphabetical order, so search by name when looking for
            // a type.
            switch (type)
            {
                // The label and the class must name the same resource: FhirDataAccount.AddResource
                // accepts only Account objects, so if this label built a different container,
                // every Account passed to it would be rejected with false.
                case FhirObjectType.Account:
                    return new FhirDataAccount();
                // FhirDataActivityDefinition keeps ActivityDefinition resources and stamps
                // FhirObjectType.ActivityDefinition on each DTO it maps, which matches the label
                // that selected it.
                case FhirObjectType.ActivityDefinition:
                    return new FhirDataActivityDefinition();
                // Every branch ends in return, so no case can fall through into the next one.
                case FhirObjectType.AdverseEvent:
                    return new FhirDataAdverseEvent();
                // From here on the same pattern repeats: one enum member, one new container whose
                // class name is FhirData followed by the member name.
                case FhirObjectType.AllergyIntolerance:
                    return new FhirDataAllergyIntolerance();
                // Appointment and AppointmentResponse are separate members with separate
                // containers; a caller collecting both needs two factory calls.
                case FhirObjectType.Appointment:
                    return new FhirDataAppointment();
                case FhirObjectType.AppointmentResponse:
                    return new FhirDataAppointmentResponse();
                case FhirObjectType.AuditEvent:
                    return new FhirDataAuditEvent();
                case FhirObjectType.Basic:
                    return new FhirDataBasic();
                case FhirObjectType.Binary:
                    return new FhirDataBinary();
                case FhirObjectType.BiologicallyDerivedProduct:
                    return new FhirDataBiologicallyDerivedProduct();
                case FhirObjectType.BodyStructure:
                    return new FhirDataBodyStructure();
                // Bundle is mapped like any other member; the factory returns the container and
                // does nothing with whatever a caller later adds to it.
                case FhirObjectType.Bundle:
                    return new FhirDataBundle();
                // Contract, Coverage and the two CoverageEligibility members sit here between
                // Bundle and CapabilityStatement, out of alphabetical order.
                case FhirObjectType.Contract:
                    return new FhirDataContract();
                case FhirObjectType.Coverage:
                    return new FhirDataCoverage();
                case FhirObjectType.CoverageEligibilityRequest:
                    return new FhirDataCoverageEligibilityRequest();
                case FhirObjectType.CoverageEligibilityResponse:
                    return new FhirDataCoverageEligibilityResponse();
                // The C members are spread over several runs: CapabilityStatement, CarePlan,
                // CareTeam, CodeSystem, Consent and Condition come here, and CatalogEntry through
                // ConceptMap follow.
                case FhirObjectType.CapabilityStatement:
                    return new FhirDataCapabilityStatement();
                case FhirObjectType.CarePlan:
                    return new FhirDataCarePlan();
                case FhirObjectType.CareTeam:
                    return new FhirDataCareTeam();
                case FhirObjectType.CodeSystem:
                    return new FhirDataCodeSystem();
                case FhirObjectType.Consent:
                    return new FhirDataConsent();
                case FhirObjectType.Condition:
                    return new FhirDataCondition();
                case FhirObjectType.CatalogEntry:
                    return new FhirDataCatalogEntry();
                case FhirObjectType.ChargeItem:
                    return new FhirDataChargeItem();
                case FhirObjectType.ChargeItemDefinition:
                    return new FhirDataChargeItemDefinition();
                // Claim and ClaimResponse, like the other request and response pairs in this
                // switch, get one container class each.
                case FhirObjectType.Claim:
                    return new FhirDataClaim();
                case FhirObjectType.ClaimResponse:
                    return new FhirDataClaimResponse();
                case FhirObjectType.ClinicalImpression:
                    return new FhirDataClinicalImpression();
                case FhirObjectType.Communication:
                    return new FhirDataCommunication();
                case FhirObjectType.CommunicationRequest:
                    return new FhirDataCommunicationRequest();
                case FhirObjectType.CompartmentDefinition:
                    return new FhirDataCompartmentDefinition();
                case FhirObjectType.Composition:
                    return new FhirDataComposition();
                case FhirObjectType.ConceptMap:
                    return new FhirDataConceptMap();
                // Device, DeviceMetric, DeviceDefinition, DeviceRequest and DeviceUseStatement are
                // all distinct members; related names do not share a container.
                case FhirObjectType.Device:
                    return new FhirDataDevice();
                case FhirObjectType.DeviceMetric:
                    return new FhirDataDeviceMetric();
                case FhirObjectType.DiagnosticReport:
                    return new FhirDataDiagnosticReport();
                case FhirObjectType.DocumentReference:
                    return new FhirDataDocumentReference();
                case FhirObjectType.DetectedIssue:
                    return new FhirDataDetectedIssue();
                case FhirObjectType.DeviceDefinition:
                    return new FhirDataDeviceDefinition();
                case FhirObjectType.DeviceRequest:
                    return new FhirDataDeviceRequest();
                case FhirObjectType.DeviceUseStatement:
                    return new FhirDataDeviceUseStatement();
                case FhirObjectType.DocumentManifest:
                    return new FhirDataDocumentManifest();
                case FhirObjectType.EffectEvidenceSynthesis:
                    return new FhirDataEffectEvidenceSynthesis();
                case FhirObjectType.EnrollmentRequest:
                    return new FhirDataEnrollmentRequest();
                case FhirObjectType.EnrollmentResponse:
                    return new FhirDataEnrollmentResponse();
                case FhirObjectType.EvidenceVariable:
                    return new FhirDataEvidenceVariable();
                case FhirObjectType.ExampleScenario:
                    return new FhirDataExampleScenario();
                case FhirObjectType.ExplanationOfBenefit:
                    return new FhirDataExplanationOfBenefit();
                case FhirObjectType.Encounter:
                    return new FhirDataEncounter();
                case FhirObjectType.Endpoint:
                    return new FhirDataEndpoint();
                case FhirObjectType.EpisodeOfCare:
                    return new FhirDataEpisodeOfCare();
                case FhirObjectType.EventDefinition:
                    return new FhirDataEventDefinition();
                case FhirObjectType.Evidence:
                    return new FhirDataEvidence();
                case FhirObjectType.Flag:
                    return new FhirDataFlag();
                case FhirObjectType.FamilyMemberHistory:
                    return new FhirDataFamilyMemberHistory();
                case FhirObjectType.Goal:
                    return new FhirDataGoal();
                case FhirObjectType.GraphDefinition:
                    return new FhirDataGraphDefinition();
                case FhirObjectType.GuidanceResponse:
                    return new FhirDataGuidanceResponse();
                case FhirObjectType.Group:
                    return new FhirDataGroup();
                case FhirObjectType.HealthcareService:
                    return new FhirDataHealthcareService();
                case FhirObjectType.ImagingStudy:
                    return new FhirDataImagingStudy();
                case FhirObjectType.Immunization:
                    return new FhirDataImmunization();
                case FhirObjectType.ImmunizationEvaluation:
                    return new FhirDataImmunizationEvaluation();
                case FhirObjectType.ImmunizationRecommendation:
                    return new FhirDataImmunizationRecommendation();
                case FhirObjectType.ImplementationGuide:
                    return new FhirDataImplementationGuide();
                case FhirObjectType.InsurancePlan:
                    return new FhirDataInsurancePlan();
                case FhirObjectType.Invoice:
                    return new FhirDataInvoice();
                case FhirObjectType.Linkage:
                    return new FhirDataLinkage();
                case FhirObjectType.Library:
                    return new FhirDataLibrary();
                // FhirObjectType.List is an enum member; the qualification keeps it apart from the
                // generic List type the containers use for storage, and FhirDataList is the class
                // paired with it.
                case FhirObjectType.List:
                    return new FhirDataList();
                case FhirObjectType.Location:
                    return new FhirDataLocation();
                // Medication, MedicationRequest and MedicationStatement appear here, while
                // MedicationAdministration, MedicationDispense and MedicationKnowledge come
                // further down after Media; both runs are part of the same switch.
                case FhirObjectType.Medication:
                    return new FhirDataMedication();
                case FhirObjectType.MedicationRequest:
                    return new FhirDataMedicationRequest();
                case FhirObjectType.MedicationStatement:
                    return new FhirDataMedicationStatement();
                case FhirObjectType.MessageDefinition:
                    return new FhirDataMessageDefinition();
                case FhirObjectType.MessageHeader:
                    return new FhirDataMessageHeader();
                case FhirObjectType.Measure:
                    return new FhirDataMeasure();
                case FhirObjectType.MeasureReport:
                    return new FhirDataMeasureReport();
                case FhirObjectType.Media:
                    return new FhirDataMedia();
                case FhirObjectType.MedicationAdministration:
                    return new FhirDataMedicationAdministration();
                case FhirObjectType.MedicationDispense:
                    return new FhirDataMedicationDispense();
                case FhirObjectType.MedicationKnowledge:
                    return new FhirDataMedicationKnowledge();
                // The ten MedicinalProduct members from here down each map to their own container
                // class; none of them reuses FhirDataMedicinalProduct.
                case FhirObjectType.MedicinalProduct:
                    return new FhirDataMedicinalProduct();
                case FhirObjectType.MedicinalProductAuthorization:
                    return new FhirDataMedicinalProductAuthorization();
                case FhirObjectType.MedicinalProductContraindication:
                    return new FhirDataMedicinalProductContraindication();
                case FhirObjectType.MedicinalProductIndication:
                    return new FhirDataMedicinalProductIndication();
                case FhirObjectType.MedicinalProductIngredient:
                    return new FhirDataMedicinalProductIngredient();
                case FhirObjectType.MedicinalProductInteraction:
                    return new FhirDataMedicinalProductInteraction();
                case FhirObjectType.MedicinalProductManufactured:
                    return new FhirDataMedicinalProductManufactured();
                case FhirObjectType.MedicinalProductPackaged:
                    return new FhirDataMedicinalProductPackaged();
                case FhirObjectType.MedicinalProductPharmaceutical:
                    return new FhirDataMedicinalProductPharmaceutical();
                case FhirObjectType.MedicinalProductUndesirableEffect:
                    return new FhirDataMedicinalProductUndesirableEffect();
                case FhirObjectType.MolecularSequence:
                    return new FhirDataMolecularSequence();
                case FhirObjectType.NamingSystem:
                    return new FhirDataNamingSystem();
                case FhirObjectType.NutritionOrder:
                    return new FhirDataNutritionOrder();
                case FhirObjectType.Observation:
                    return new FhirDataObservation();
                case FhirObjectType.ObservationDefinition:
                    return new FhirDataObservationDefinition();
                case FhirObjectType.OperationDefinition:
                    return new FhirDataOperationDefinition();
                case FhirObjectType.OperationOutcome:
                    return new FhirDataOperationOutcome();
                case FhirObjectType.Organization:
                    return new FhirDataOrganization();
                case FhirObjectType.OrganizationAffiliation:
                    return new FhirDataOrganizationAffiliation();
                // Patient is selected the same way as every other member; the factory gives no
                // type special handling.
                case FhirObjectType.Patient:
                    return new FhirDataPatient();
                case FhirObjectType.Parameters:
                    return new FhirDataParameters();
                case FhirObjectType.PaymentNotice:
                    return new FhirDataPaymentNotice();
                case FhirObjectType.PaymentReconciliation:
                    return new FhirDataPaymentReconciliation();
                case FhirObjectType.Person:
                    return new FhirDataPerson();
                case FhirObjectType.PlanDefinition:
                    return new FhirDataPlanDefinition();
                case FhirObjectType.Practitioner:
                    return new FhirDataPractitioner();
                case FhirObjectType.PractitionerRole:
                    return new FhirDataPractitionerRole();
                case FhirObjectType.Procedure:
                    return new FhirDataProcedure();
                case FhirObjectType.Provenance:
                    return new FhirDataProvenance();
                case FhirObjectType.Questionnaire:
                    return new FhirDataQuestionnaire();
                case FhirObjectType.QuestionnaireResponse:
                    return new FhirDataQuestionnaireResponse();
                case FhirObjectType.RelatedPerson:
                    return new FhirDataRelatedPerson();
                case FhirObjectType.RequestGroup:
                    return new FhirDataRequestGroup();
                // ResearchStudy, ResearchDefinition, ResearchElementDefinition and ResearchSubject
                // each get their own container class.
                case FhirObjectType.ResearchStudy:
                    return new FhirDataResearchStudy();
                case FhirObjectType.ResearchDefinition:
                    return new FhirDataResearchDefinition();
                case FhirObjectType.ResearchElementDefinition:
                    return new FhirDataResearchElementDefinition();
                case FhirObjectType.ResearchSubject:
                    return new FhirDataResearchSubject();
                case FhirObjectType.RiskAssessment:
                    return new FhirDataRiskAssessment();
                case FhirObjectType.RiskEvidenceSynthesis:
                    return new FhirDataRiskEvidenceSynthesis();
                case FhirObjectType.Schedule:
                    return new FhirDataSchedule();
                case FhirObjectType.SearchParameter:
                    return new FhirDataSearchParameter();
                case FhirObjectType.ServiceRequest:
                    return new FhirDataServiceRequest();
                case FhirObjectType.Slot:
                    return new FhirDataSlot();
                case FhirObjectType.Specimen:
                    return new FhirDataSpecimen();
                case FhirObjectType.SpecimenDefinition:
                    return new FhirDataSpecimenDefinition();
                case FhirObjectType.StructureDefinition:
                    return new FhirDataStructureDefinition();
                case FhirObjectType.StructureMap:
                    return new FhirDataStructureMap();
                case FhirObjectType.Subscription:
                    return new FhirDataSubscription();
                // Substance and its five related members (Polymer, Protein, ReferenceInformation,
                // Specification, SourceMaterial) each produce a distinct container class.
                case FhirObjectType.Substance:
                    return new FhirDataSubstance();
                case FhirObjectType.SubstancePolymer:
                    return new FhirDataSubstancePolymer();
                case FhirObjectType.SubstanceProtein:
                    return new FhirDataSubstanceProtein();
                case FhirObjectType.SubstanceReferenceInformation:
                    return new FhirDataSubstanceReferenceInformation();
                case FhirObjectType.SubstanceSpecification:
                    return new FhirDataSubstanceSpecification();
                case FhirObjectType.SubstanceSourceMaterial:
                    return new FhirDataSubstanceSourceMaterial();
                case FhirObjectType.SupplyDelivery:
                    return new FhirDataSupplyDelivery();
                case FhirObjectType.SupplyRequest:
                    return new FhirDataSupplyRequest();
                // FhirObjectType.Task is the enum member, not System.Threading.Tasks.Task or the
                // FHIR Task model class; the FhirObjectType prefix removes the ambiguity, and
                // FhirDataTask is its container.
                case FhirObjectType.Task:
                    return new FhirDataTask();
                case FhirObjectType.TerminologyCapabilities:
                    return new FhirDataTerminologyCapabilities();
                case FhirObjectType.TestReport:
                    return new FhirDataTestReport();
                case FhirObjectType.TestScript:
                    return new FhirDataTestScript();
                case FhirObjectType.ValueSet:
                    return new FhirDataValueSet();
                case FhirObjectType.VerificationResult:
                    return new FhirDataVerificationResult();
                // VisionPrescription is the last case; a newly added enum member needs its own
                // case above the default, or the factory returns null for it.
                case FhirObjectType.VisionPrescription:
                    return new FhirDataVisionPrescription();
                // Reached for any value with no case, including an integer cast to FhirObjectType
                // that names no member, such as (FhirObjectType)(-1). Because null is returned
                // instead of an exception, a caller that skips the null check fails later with a
                // NullReferenceException on its first AddResource call.
                default:
                    return null;
            }
        }
    }
}
