/*
 * Starts the library the way its host does: reads one intake submission, has GeneratePDFReport
 * turn it into a PDF report and keeps the PDF.
 * Usage: example <submission.json> <report.pdf>
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using ChiroIntakeHelpers;
using PatientWebService;
namespace Example
{
    static class Program
    {
        static int Main(string[] args)
        {
            SubmitDataDTO dto;
            using (FileStream input = File.OpenRead(args[0]))
            {
                dto = (SubmitDataDTO)new DataContractJsonSerializer(typeof(SubmitDataDTO)).ReadObject(input);
            }
            string result = null;
            MemoryStream pdf = new GeneratePDFReport().CreatePDF(dto, ref result);
            File.WriteAllBytes(args[1], pdf.ToArray());
            Console.WriteLine(result);
            return result == "Success" ? 0 : 1;
        }
    }
}
