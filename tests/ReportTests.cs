/*
 * Checks the PDF from GeneratePDFReport end to end: each fact builds a submission from Patient,
 * runs CreatePDF and reads the saved file back with the pdfinfo, pdfimages and pdftotext tools,
 * which must be on the path. Report hands back the laid-out text one string per page, with spacing
 * folded so that a label and its value sit one space apart. InOrder then checks that expected
 * fragments appear in sequence, while the image count and PDF title come from the other two tools.
 * Failures inside CreatePDF are checked through its result string, not through thrown exceptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ChiroIntakeHelpers;
using PatientWebService;
using Xunit;
namespace ChiroIntakeHelpers.Tests
{
    public class ReportTests
    {
        // A real 16 x 10 PNG.
        const string Png = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAKCAIAAAAy3EnLAAAAGklEQVR42mPQiFpFEmKgvYYTd76ShEY1EIMAUoRbQFNwrAwAAAAASUVORK5CYII=";

        /// <summary>
        /// Builds a fresh submission on each call, so a fact can change sections freely; only
        /// SubmitDateTime and Demographics are set, and every other section is null.
        /// </summary>
        static SubmitDataDTO Patient()
        {
            return new SubmitDataDTO
            {
                SubmitDateTime = "12/24/2026 09:15 AM",
                Demographics = new Demographics { FirstName = "Maria", LastName = "Santos", Gender = "Female", Address1 = "412 Oak Street", City = "Springfield", State = "IL", Zip = "62704" }
            };
        }

        /// <summary>
        /// Runs the report as the example does and reads the PDF back: its text laid out with
        /// runs of spaces folded to one and lines trimmed, one string a page, and its title and image count.
        /// </summary>
        static string[] Report(SubmitDataDTO dto, out string result, out string title, out int images)
        {
            // An out parameter must be assigned before it can be passed on by ref, so it starts as
            // null.
            result = null;
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new GeneratePDFReport().CreatePDF(dto, ref result).ToArray());
            // pdfinfo prints one "Title:" line; the group takes the rest of that line, and an
            // absent line gives an empty string.
            title = Regex.Match(Run("pdfinfo", file), @"Title:\s*(.*)").Groups[1].Value;
            // pdfimages -list prints header lines of letters and dashes, then one row per image
            // that begins with its page number. Counting the lines whose first non-space character
            // is a digit therefore counts images: the logo and two insurance cards give 3.
            images = Run("pdfimages", "-list " + file).Split('\n').Count(line => Regex.IsMatch(line, @"^\s*\d"));
            // Runs of spaces and tabs become one space, then one space on either side of each
            // newline is removed, so "First Name      Maria  \n" becomes "First Name Maria\n".
            // This is why the expected fragments use single spaces and bare newlines.
            string text = Regex.Replace(Regex.Replace(Run("pdftotext", "-layout " + file + " -"), @"[ \t]+", " "), @" ?\n ?", "\n");
            // pdftotext ends every page with a form feed, so a three-page report splits into four
            // pieces; the empty last piece, and any blank page, is dropped.
            return text.Split('\f').Where(page => page.Trim() != "").ToArray();
        }

        /// <summary>
        /// Joins the pages with form feeds so that single-page and multi-page checks read one
        /// string, and fails the fact unless the result is "Success".
        /// </summary>
        static string Report(SubmitDataDTO dto)
        {
            string result, title;
            int images;
            string text = string.Join("\f", Report(dto, out result, out title, out images));
            Assert.Equal("Success", result);
            return text;
        }

        /// <summary>
        /// Reads all of standard output before waiting, since waiting first can stall once the tool
        /// fills the pipe.
        /// </summary>
        static string Run(string program, string args)
        {
            Process p = Process.Start(new ProcessStartInfo(program, args) { RedirectStandardOutput = true, UseShellExecute = false });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        /// <summary>
        /// Each search starts where the previous fragment ended, so fragments must appear in the
        /// given order without overlapping: in "abc", "a" then "c" passes, but "c" then "a" fails.
        /// The failure message carries the whole text.
        /// </summary>
        static void InOrder(string text, params string[] parts)
        {
            int at = 0;
            foreach (string part in parts)
            {
                int found = text.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(found >= 0, "missing in order: " + part + "\n" + text);
                at = found + part.Length;
            }
        }

        /// <summary>
        /// Checks the PDF title and the demographic rows. The second run shows that a
        /// MobileProvider of " -1 " still hides the row despite its spaces, and that a missing
        /// middle name leaves no double space in the title.
        /// </summary>
        [Fact]
        public void TitleBlockAndDemographics()
        {
            SubmitDataDTO dto = Patient();
            dto.Demographics.MiddleName = "Elena";
            dto.Demographics.Address2 = "Apt 3B";
            dto.Demographics.MobileProvider = "2";
            dto.Demographics.MobileProviderText = "Verizon";
            string result, title;
            int images;
            string text = Report(dto, out result, out title, out images)[0];
            Assert.Equal("Success", result);
            Assert.Equal("Maria Elena Santos", title);
            InOrder(text, "Maria Elena Santos 12/24/2026 09:15 AM", "Demographics", "First Name Maria", "Middle Name Elena", "Last Name Santos",
                "Gender Female", "Address 412 Oak Street\nApt 3B\nSpringfield, IL 62704", "Mobile Provider Verizon", "Home Phone", "Email Address");

            dto = Patient();
            dto.Demographics.MobileProvider = " -1 ";
            dto.Demographics.MobileProviderText = "None";
            text = Report(dto, out result, out title, out images)[0];
            Assert.Equal("Maria Santos", title);
            Assert.DoesNotContain("Mobile Provider", text);
        }

        /// <summary>
        /// The three images are the logo and both cards; blanking only the front, with the back
        /// still set, brings the count down to one.
        /// </summary>
        [Fact]
        public void InsuranceRowsAndCardImages()
        {
            SubmitDataDTO dto = Patient();
            dto.Insurance = new Insurance { InsuranceName = "Blue Meadow", PolicyNumber = "BMH-44", FrontImageBase64String = Png, BackImageBase64String = Png };
            string result, title;
            int images;
            string text = Report(dto, out result, out title, out images)[0];
            InOrder(text, "Insurance Information", "Insurance Name Blue Meadow", "Policy Number BMH-44");
            Assert.Equal(3, images);

            dto.Insurance.FrontImageBase64String = "";
            Report(dto, out result, out title, out images);
            Assert.Equal(1, images);
        }

        /// <summary>
        /// Every other accident member is filled before the date is set, so the first check shows
        /// that the date alone decides whether the section appears.
        /// </summary>
        [Fact]
        public void MotorVehicleAccidentNeedsADate()
        {
            SubmitDataDTO dto = Patient();
            dto.Accident = new Accident { LocationVehicle = "Driver", ImpactWith = "Vehicle", HitVechileType = "Truck", HitVechileSize = "Large", ImpactPart = new List<string> { "Head", "Neck" },
                MedicalCare = "Yes", MedicalCareTime = "Other", MedicalCareTimeOther = "3", WentTo = "HospitalER ", AdmittedtoHospitalOther = "2", Symtoms = new List<string> { "Dizziness" } };
            Assert.DoesNotContain("Motor Vehicle Accident", Report(dto));

            dto.Accident.AccidentDate = "12/02/2026";
            InOrder(Report(dto), "Motor Vehicle Accident", "Accident Date 12/02/2026", "Location Driver", "Impact With Large Truck", "Body Parts Impacted Head, Neck",
                "Medical Care Received Yes", "Time Of Care 3 days later", "Went To HospitalER", "Admitted To ER Yes", "Days Spent in Hospital 2", "Symptoms Occuring After The Dizziness\nAccident");
        }

        /// <summary>
        /// The third complaint repeats the first one's text with another location, and it must
        /// still appear as its own entry after "Left knee".
        /// </summary>
        [Fact]
        public void ComplaintTitlesAndContinuationRows()
        {
            SubmitDataDTO dto = Patient();
            dto.Complaints = new List<Complaint>
            {
                new Complaint { ComplaintText = "Neck pain", Location = "Left", StartedOn = "12/02", SeverityText = "Severe",
                    ProvocativeText = new List<string> { "sitting", "driving" }, SideEffectsText = new List<string> { "Headaches" } },
                new Complaint { ComplaintText = "Left knee", Location = "Left", QualityText = new List<string> { "Dull" } },
                new Complaint { ComplaintText = "Neck pain", Location = "Right", ProvocativeText = new List<string> { "reading" } }
            };
            string text = Report(dto);
            InOrder(text, "Complaints", "Neck pain - Left Started On: 12/02\nSeverity: Severe\nWorse When: sitting, driving\nAdditional Effects: Headaches",
                "Left knee\nQuality: Dull", "Neck pain - Right\nWorse When: reading");
            Assert.DoesNotContain("skip", text);
            Assert.DoesNotContain("Left knee - Left", text);
        }

        /// <summary>
        /// The two images are the logo and the diagram. The bad-diagram case also adds a
        /// medication, to show that the report carries on past the failed image.
        /// </summary>
        [Fact]
        public void BodyDiagramIsDrawnAndABadOneSkipped()
        {
            SubmitDataDTO dto = Patient();
            dto.BodyImageBase64String = Png;
            string result, title;
            int images;
            Report(dto, out result, out title, out images);
            Assert.Equal(2, images);

            dto = Patient();
            dto.BodyImageBase64String = "not an image";
            dto.Medications = new Medications { MedicationTexts = new List<string> { "Ibuprofen" } };
            string text = string.Join("", Report(dto, out result, out title, out images));
            Assert.Equal("Success", result);
            Assert.Equal(1, images);
            Assert.Contains("Medication 1 Ibuprofen", text);
        }

        /// <summary>
        /// Slots 1 and 4 plus the list's two real entries make four, so the numbering skips the
        /// "-1" slot, the empty slot 3 and the "null" entry without leaving gaps.
        /// </summary>
        [Fact]
        public void MedicationsAreNumberedOverTheEntriesShown()
        {
            SubmitDataDTO dto = Patient();
            dto.Medications = new Medications { Medication1 = "12", MedicationText1 = "Ibuprofen", Medication2 = "-1", MedicationText2 = "Unused",
                Medication4 = "31", MedicationText4 = "Cyclobenzaprine", MedicationTexts = new List<string> { "Vitamin D", "null", "Lisinopril" } };
            string text = Report(dto);
            InOrder(text, "Medications", "Medication 1 Ibuprofen", "Medication 2 Cyclobenzaprine", "Medication 3 Vitamin D", "Medication 4 Lisinopril");
            Assert.DoesNotContain("Unused", text);
            Assert.DoesNotContain("Medication 5", text);
        }

        /// <summary>
        /// The second run pairs each main answer with an amount, to check which amounts are hidden:
        /// packs for a never smoker and drinks for "Never", while Heavy exercise keeps its hours.
        /// </summary>
        [Fact]
        public void MedicalAndSocialHistory()
        {
            SubmitDataDTO dto = Patient();
            dto.MedicalHistory = new MedicalHistory { CurrentConditions = new List<string> { "cardio___High_Blood_Pressure", "otherProblem" },
                FamilyHistory = new List<string> { "metabolic___Diabetes" }, Cigarettes = "2", PacksPerDay = "1", Alcohol = "Drinker", DrinksPerWeek = "1",
                CoffeeCaffeine = "Yes", DrinksPerDay = "2", Exercise = "0", HoursPerWeek = "3" };
            string text = Report(dto);
            InOrder(text, "Medical History", "Current Conditions High Blood Pressure, I have another type of condition to discuss", "Familty History Diabetes",
                "Social History", "Smoker Current smoker\n1 pack per day", "Alcohol Drinker\n1 to 7 drinks per week", "Caffeine 3 to 4 cups per day", "Excercise None\n");
            Assert.DoesNotContain("7 or more hours", text);

            dto = Patient();
            dto.MedicalHistory = new MedicalHistory { Cigarettes = "0", PacksPerDay = "2", Alcohol = "Never", DrinksPerWeek = "3", Exercise = "3", HoursPerWeek = "2" };
            InOrder(Report(dto), "Smoker Never smoker\n", "Alcohol Never\n", "Excercise Heavy\n4 to 6 hours per week");
        }

        /// <summary>
        /// The "null" entry sits between Upper entries and must neither print nor split the Reach
        /// group.
        /// </summary>
        [Fact]
        public void FunctionalLimitationsAreGrouped()
        {
            SubmitDataDTO dto = Patient();
            dto.FunctionalLimitations = new FunctionalLimitations { FunctionalTexts = new List<string> {
                "Upper~Reach~Overhead", "Upper~Reach~Side", "null", "Upper~Lift~Boxes", "Lower~Walk~Stairs" } };
            InOrder(Report(dto), "Functional Limitations", "Upper\n", "Reach Overhead, Side\n", "Lift Boxes\n", "Lower\n", "Walk Stairs");
        }

        /// <summary>
        /// Covers edge scores: an Oswestry score of 0 still prints, an empty pdq_2_score prints no
        /// Question 2, and exactly two legends appear across the four questionnaires.
        /// </summary>
        [Fact]
        public void QuestionnaireScoresAndLegends()
        {
            SubmitDataDTO dto = Patient();
            dto.Oswestry = new Oswestry { oswestry_1_text = "Fairly severe", oswestry_score = 0 };
            dto.NeckDisability = new NeckDisability { neck_5_text = "Moderate headaches", neck_score = -1 };
            dto.RolandMorris = new RolandMorris { rolandmorrisText = new List<string> { "I stay at home.", "I walk slowly." }, roland_score = 2 };
            dto.PainDisability = new PainDisability { pdq_1_score = "pdq_1_score7", pdq_2_score = "", pdq_score = 7 };
            string text = Report(dto);
            InOrder(text, "Oswestry Low Back Questionnaire", "Pain Intensity Fairly severe", "****** SCORE ****** 0", "SCORE Meaning 0 to 20: Minimal disability",
                "81 to 100: Bed bound or exaggerating", "Neck Disability Questionnaire", "Headaches Moderate headaches", "Roland Morris Questionnaire",
                "Responses I stay at home.\nI walk slowly.", "****** SCORE ****** 2 out of 24", "Pain Disability Questionnaire",
                "Question 1. Does your pain interfere with your normal work", "Score: 7", "****** SCORE ****** 7", "0: No disability");
            Assert.DoesNotContain("Question 2.", text);
            Assert.DoesNotContain("No disability\n5 to 14", text);
            Assert.Equal(2, Regex.Matches(text, "SCORE Meaning").Count);
        }

        /// <summary>
        /// The line break inside the first expected fragment comes from the question wrapping in
        /// its column while the answer sits beside the question's first line.
        /// </summary>
        [Fact]
        public void CustomQuestionAnswers()
        {
            SubmitDataDTO dto = Patient();
            dto.CustomQuestions = new CustomQuestions { QText1 = "How did you hear about our clinic?", QAnswer1 = "A friend", QAnswerList1 = new List<string> { "Ignored" },
                QText2 = "Which days suit you?", QAnswerList2 = new List<string> { "Monday", "null", "Friday" },
                QText3 = "Anything else?", QAnswerList3 = new List<string> { "null" } };
            string text = Report(dto);
            InOrder(text, "Custom Questions", "How did you hear about our A friend\nclinic?", "Which days suit you? Monday, Friday");
            Assert.DoesNotContain("Ignored", text);
            Assert.DoesNotContain("Anything else?", text);
        }

        /// <summary>
        /// One hundred twenty medications force at least three pages. Every page must carry "Page i
        /// of n" with the final count, each later page must open with the repeated "Medications"
        /// header, and the numbering must run on across pages to 120.
        /// </summary>
        [Fact]
        public void LongReportRepeatsHeadersAndNumbersPages()
        {
            SubmitDataDTO dto = Patient();
            dto.Medications = new Medications { MedicationTexts = Enumerable.Range(1, 120).Select(i => "Drug " + i).ToList() };
            string result, title;
            int images;
            string[] pages = Report(dto, out result, out title, out images);
            Assert.True(pages.Length >= 3);
            for (int i = 0; i < pages.Length; i++)
            {
                Assert.Contains("Page " + (i + 1) + " of " + pages.Length + "\n", pages[i]);
                if (i > 0)
                {
                    // TrimStart allows leading blank lines or spaces before the repeated header.
                    Assert.StartsWith("Medications\n", pages[i].TrimStart());
                }
            }
            InOrder(string.Join("", pages), "Medication 1 Drug 1\n", "Medication 120 Drug 120\n");
        }

        /// <summary>
        /// CreatePDF must not throw, and the result text is expected to start with the exception's
        /// full type name. A front image that is not base64 and two custom questions with the same
        /// text each produce such a result.
        /// </summary>
        [Fact]
        public void ErrorsComeBackThroughResult()
        {
            SubmitDataDTO dto = Patient();
            dto.Insurance = new Insurance { InsuranceName = "Blue Meadow", FrontImageBase64String = "not base64!" };
            string result = null;
            new GeneratePDFReport().CreatePDF(dto, ref result);
            Assert.StartsWith("System.FormatException", result);

            dto = Patient();
            dto.CustomQuestions = new CustomQuestions { QText1 = "Same?", QAnswer1 = "Yes", QText2 = "Same?", QAnswer2 = "No" };
            new GeneratePDFReport().CreatePDF(dto, ref result);
            Assert.StartsWith("System.ArgumentException", result);
        }

        /// <summary>
        /// Base64ToImage is public and is checked on its own: the decoded image keeps the PNG's
        /// pixel size.
        /// </summary>
        [Fact]
        public void Base64ToImageDecodesAPng()
        {
            System.Drawing.Image image = new GeneratePDFReport().Base64ToImage(Png);
            Assert.Equal(16, image.Width);
            Assert.Equal(10, image.Height);
        }
    }
}
