/*
 * The intake submission that GeneratePDFReport reads: one SubmitDataDTO per patient, with one
 * object per section of the form. Every member is a plain public property, so the submission can
 * be read from JSON. Coded answers are stored as the number of the chosen option, in a string.
 */
using System.Collections.Generic;
namespace PatientWebService
{
    /// <summary>
    /// Most tests fill only SubmitDateTime and Demographics and still expect "Success", so every
    /// other section may be left null. A filled section may also leave most of its members null.
    /// </summary>
    public class SubmitDataDTO
    {
        public string SubmitDateTime { get; set; }
        public Demographics Demographics { get; set; }
        public Insurance Insurance { get; set; }
        public Accident Accident { get; set; }
        public List<Complaint> Complaints { get; set; }
        /// <summary>
        /// Base64 image text for the body diagram. The tests expect a valid PNG to add one image to
        /// the PDF, and text that does not decode to an image to be left out while the result stays
        /// "Success".
        /// </summary>
        public string BodyImageBase64String { get; set; }
        public Medications Medications { get; set; }
        public MedicalHistory MedicalHistory { get; set; }
        public FunctionalLimitations FunctionalLimitations { get; set; }
        public Oswestry Oswestry { get; set; }
        public NeckDisability NeckDisability { get; set; }
        public RolandMorris RolandMorris { get; set; }
        public PainDisability PainDisability { get; set; }
        public CustomQuestions CustomQuestions { get; set; }
    }

    /// <summary>
    /// Every member is the text as entered; DateOfBirth and Zip are strings, so reading runs no
    /// date or number checks. The tests expect the PDF title to be FirstName, MiddleName and
    /// LastName joined by single spaces, giving "Maria Santos" when MiddleName is null.
    /// </summary>
    public class Demographics
    {
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string DateOfBirth { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string MobilePhone { get; set; }
        /// <summary>
        /// MobileProvider holds the option number and MobileProviderText its wording, which is what
        /// gets printed: "2" with "Verizon" shows "Mobile Provider Verizon". The tests expect " -1
        /// ", spaces included, to leave the row out.
        /// </summary>
        public string MobileProvider { get; set; }
        public string MobileProviderText { get; set; }
        public string HomePhone { get; set; }
        public string Email { get; set; }
    }

    public class Insurance
    {
        public string InsuranceName { get; set; }
        public string PolicyNumber { get; set; }
        /// <summary>
        /// Card images as base64 text. The tests expect two set images to add two to the PDF's
        /// image count, while blanking only the front leaves one image in all. A front that is not
        /// base64 is expected to give a result beginning "System.FormatException".
        /// </summary>
        public string FrontImageBase64String { get; set; }
        public string BackImageBase64String { get; set; }
    }

    public class Accident
    {
        /// <summary>
        /// The tests expect the whole Motor Vehicle Accident section to be left out while
        /// AccidentDate is null, even with every other member filled.
        /// </summary>
        public string AccidentDate { get; set; }
        public string LocationVehicle { get; set; }
        public string PassengerLocation { get; set; }
        public string PassengerPosition { get; set; }
        public string VechileType { get; set; }
        public string VechileSize { get; set; }
        public string VechileCondition { get; set; }
        public string VehicleSpeed { get; set; }
        public string AccidentTime { get; set; }
        public string RoadCondition { get; set; }
        public string Visibility { get; set; }
        /// <summary>
        /// With ImpactWith "Vehicle", the tests expect HitVechileSize before HitVechileType, so
        /// "Large" and "Truck" give "Impact With Large Truck".
        /// </summary>
        public string ImpactWith { get; set; }
        public string HitVechileType { get; set; }
        public string HitVechileSize { get; set; }
        public string ImpactArea { get; set; }
        public string SealtBelt { get; set; }
        public string AirBag { get; set; }
        public string Prepared { get; set; }
        public List<string> ImpactPart { get; set; }
        public string MedicalCare { get; set; }
        /// <summary>
        /// A MedicalCareTime of "Other" is expected to take its count from MedicalCareTimeOther, so
        /// "3" is shown as "3 days later".
        /// </summary>
        public string MedicalCareTime { get; set; }
        public string MedicalCareTimeOther { get; set; }
        public string Transported { get; set; }
        public string WentTo { get; set; }
        public string AdmittedtoHospital { get; set; }
        public string AdmittedtoHospitalOther { get; set; }
        public string SleepLostHrs { get; set; }
        public string WeightGained { get; set; }
        public string WeightLost { get; set; }
        public List<string> Symtoms { get; set; }
    }

    /// <summary>
    /// Each List member is expected as one labelled line, with its items joined by ", ":
    /// ProvocativeText "sitting" and "driving" prints as "Worse When: sitting, driving". A null
    /// list or null text leaves its line out.
    /// </summary>
    public class Complaint
    {
        public string ComplaintText { get; set; }
        public string Location { get; set; }
        public string StartedOn { get; set; }
        public string FrequencyText { get; set; }
        public string SeverityText { get; set; }
        public string IntensityText { get; set; }
        public List<string> ProvocativeText { get; set; }
        public List<string> PallativeText { get; set; }
        public List<string> RadiatingText { get; set; }
        public List<string> QualityText { get; set; }
        public List<string> TimingText { get; set; }
        public List<string> SideEffectsText { get; set; }
    }

    /// <summary>
    /// Medications arrive two ways: ten numbered slots, each an option number in MedicationN with
    /// its wording in MedicationTextN, and the open list MedicationTexts. The tests expect slots
    /// coded "-1", empty slots and "null" list entries to be skipped, and the printed numbers to
    /// count only the entries shown, slots first.
    /// </summary>
    public class Medications
    {
        public string Medication1 { get; set; }
        public string Medication2 { get; set; }
        public string Medication3 { get; set; }
        public string Medication4 { get; set; }
        public string Medication5 { get; set; }
        public string Medication6 { get; set; }
        public string Medication7 { get; set; }
        public string Medication8 { get; set; }
        public string Medication9 { get; set; }
        public string Medication10 { get; set; }
        public string MedicationText1 { get; set; }
        public string MedicationText2 { get; set; }
        public string MedicationText3 { get; set; }
        public string MedicationText4 { get; set; }
        public string MedicationText5 { get; set; }
        public string MedicationText6 { get; set; }
        public string MedicationText7 { get; set; }
        public string MedicationText8 { get; set; }
        public string MedicationText9 { get; set; }
        public string MedicationText10 { get; set; }
        public List<string> MedicationTexts { get; set; }
    }

    public class MedicalHistory
    {
        public List<string> CurrentConditions { get; set; }
        public List<string> PastConditions { get; set; }
        public List<string> FamilyHistory { get; set; }
        /// <summary>
        /// Cigarettes, Alcohol, CoffeeCaffeine and Exercise each lead a Social History row, with
        /// the amount member below. The tests expect Cigarettes "2" to show "1 pack per day", while
        /// "0" hides PacksPerDay, Alcohol "Never" hides DrinksPerWeek and Exercise "0" hides
        /// HoursPerWeek.
        /// </summary>
        public string Cigarettes { get; set; }
        public string PacksPerDay { get; set; }
        public string Alcohol { get; set; }
        public string DrinksPerWeek { get; set; }
        public string CoffeeCaffeine { get; set; }
        public string DrinksPerDay { get; set; }
        public string Exercise { get; set; }
        public string HoursPerWeek { get; set; }

        // Each ...Trans method gives the wording shown for a coded answer. A value that is not an
        // option number is returned unchanged.
        public string CigarettesTrans()
        {
            // The match is exact and ordinal: "2" gives "Current smoker", while " 2" or "02" fall
            // to default and come back unchanged, and a null Cigarettes also reaches default and
            // returns null.
            switch (Cigarettes)
            {
                case "0": return "Never smoker";
                case "1": return "Former smoker";
                case "2": return "Current smoker";
                default: return Cigarettes;
            }
        }

        public string PacksPerDayTrans()
        {
            switch (PacksPerDay)
            {
                case "0": return "Less than 1 pack";
                case "1": return "1 pack";
                case "2": return "2 packs";
                case "3": return "3 or more packs";
                default: return PacksPerDay;
            }
        }

        public string DrinksPerWeekTrans()
        {
            // Example: "1" returns "1 to 7 drinks", which the tests expect in the report as "1 to
            // 7 drinks per week".
            switch (DrinksPerWeek)
            {
                case "0": return "Less than 1 drink";
                case "1": return "1 to 7 drinks";
                case "2": return "8 to 14 drinks";
                case "3": return "More than 14 drinks";
                default: return DrinksPerWeek;
            }
        }

        public string DrinksPerDayTrans()
        {
            switch (DrinksPerDay)
            {
                case "0": return "Less than 1 cup";
                case "1": return "1 to 2 cups";
                case "2": return "3 to 4 cups";
                case "3": return "5 or more cups";
                default: return DrinksPerDay;
            }
        }

        public string ExcerciseTrans()
        {
            switch (Exercise)
            {
                case "0": return "None";
                case "1": return "Light";
                case "2": return "Moderate";
                case "3": return "Heavy";
                default: return Exercise;
            }
        }

        public string HoursPerWeekTrans()
        {
            switch (HoursPerWeek)
            {
                case "0": return "Less than 1 hour";
                case "1": return "1 to 3 hours";
                case "2": return "4 to 6 hours";
                case "3": return "7 or more hours";
                default: return HoursPerWeek;
            }
        }
    }

    public class FunctionalLimitations
    {
        /// <summary>
        /// Each entry has three parts split by '~', as in "Upper~Reach~Overhead". The tests expect
        /// entries to be grouped under the first part as a heading and then by the second part,
        /// with the third parts joined, so "Reach Overhead, Side" sits under "Upper". Entries equal
        /// to "null" are skipped.
        /// </summary>
        public List<string> FunctionalTexts { get; set; }
    }

    public class Oswestry
    {
        public string oswestry_1_text { get; set; }
        public string oswestry_2_text { get; set; }
        public string oswestry_3_text { get; set; }
        public string oswestry_4_text { get; set; }
        public string oswestry_5_text { get; set; }
        public string oswestry_6_text { get; set; }
        public string oswestry_7_text { get; set; }
        public string oswestry_8_text { get; set; }
        public string oswestry_9_text { get; set; }
        public string oswestry_10_text { get; set; }
        /// <summary>
        /// The questionnaire total. A score of 0 is still expected to print as "****** SCORE ******
        /// 0", with the legend running from "0 to 20: Minimal disability" to "81 to 100: Bed bound
        /// or exaggerating".
        /// </summary>
        public int oswestry_score { get; set; }
    }

    public class NeckDisability
    {
        public string neck_1_text { get; set; }
        public string neck_2_text { get; set; }
        public string neck_3_text { get; set; }
        public string neck_4_text { get; set; }
        public string neck_5_text { get; set; }
        public string neck_6_text { get; set; }
        public string neck_7_text { get; set; }
        public string neck_8_text { get; set; }
        public string neck_9_text { get; set; }
        public string neck_10_text { get; set; }
        /// <summary>
        /// The tests set -1 here and expect only two "SCORE Meaning" legends in a report that also
        /// carries Oswestry, Roland Morris and Pain Disability scores.
        /// </summary>
        public int neck_score { get; set; }
    }

    public class RolandMorris
    {
        public List<string> rolandmorrisText { get; set; }
        public int roland_score { get; set; }
    }

    public class PainDisability
    {
        /// <summary>
        /// Each pdq_N_score holds its own member name followed by the score, as in "pdq_1_score7",
        /// which the tests expect to print as "Question 1." with its question text and "Score: 7".
        /// An empty value leaves its question out.
        /// </summary>
        public string pdq_1_score { get; set; }
        public string pdq_2_score { get; set; }
        public string pdq_3_score { get; set; }
        public string pdq_4_score { get; set; }
        public string pdq_5_score { get; set; }
        public string pdq_6_score { get; set; }
        public string pdq_7_score { get; set; }
        public string pdq_8_score { get; set; }
        public string pdq_9_score { get; set; }
        public string pdq_10_score { get; set; }
        public string pdq_11_score { get; set; }
        public string pdq_12_score { get; set; }
        public string pdq_13_score { get; set; }
        public string pdq_14_score { get; set; }
        public string pdq_15_score { get; set; }
        public int pdq_score { get; set; }
    }

    /// <summary>
    /// Fifteen question slots, each a QTextN with either one QAnswerN or a list in QAnswerListN.
    /// The tests expect QAnswerN to win when both are set, list items to be joined with ", "
    /// skipping "null", and a question whose answers are all "null" to be left out. Two slots with
    /// the same QText are expected to give a result beginning "System.ArgumentException".
    /// </summary>
    public class CustomQuestions
    {
        public string QText1 { get; set; }
        public string QText2 { get; set; }
        public string QText3 { get; set; }
        public string QText4 { get; set; }
        public string QText5 { get; set; }
        public string QText6 { get; set; }
        public string QText7 { get; set; }
        public string QText8 { get; set; }
        public string QText9 { get; set; }
        public string QText10 { get; set; }
        public string QText11 { get; set; }
        public string QText12 { get; set; }
        public string QText13 { get; set; }
        public string QText14 { get; set; }
        public string QText15 { get; set; }
        public string QAnswer1 { get; set; }
        public string QAnswer2 { get; set; }
        public string QAnswer3 { get; set; }
        public string QAnswer4 { get; set; }
        public string QAnswer5 { get; set; }
        public string QAnswer6 { get; set; }
        public string QAnswer7 { get; set; }
        public string QAnswer8 { get; set; }
        public string QAnswer9 { get; set; }
        public string QAnswer10 { get; set; }
        public string QAnswer11 { get; set; }
        public string QAnswer12 { get; set; }
        public string QAnswer13 { get; set; }
        public string QAnswer14 { get; set; }
        public string QAnswer15 { get; set; }
        public List<string> QAnswerList1 { get; set; }
        public List<string> QAnswerList2 { get; set; }
        public List<string> QAnswerList3 { get; set; }
        public List<string> QAnswerList4 { get; set; }
        public List<string> QAnswerList5 { get; set; }
        public List<string> QAnswerList6 { get; set; }
        public List<string> QAnswerList7 { get; set; }
        public List<string> QAnswerList8 { get; set; }
        public List<string> QAnswerList9 { get; set; }
        public List<string> QAnswerList10 { get; set; }
        public List<string> QAnswerList11 { get; set; }
        public List<string> QAnswerList12 { get; set; }
        public List<string> QAnswerList13 { get; set; }
        public List<string> QAnswerList14 { get; set; }
        public List<string> QAnswerList15 { get; set; }
    }
}
