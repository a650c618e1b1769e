/*
 * Builds a PDF report of one intake submission in two passes. First, LoadDictionaries flattens the
 * submission object into one string dictionary per section, each mapping a row title to its cell
 * text. Then CreatePDF lays the non-empty sections out top to bottom on a C1PdfDocument. Layout is
 * carried by a RectangleF cursor: each Render method takes the current rectangle and the printable
 * page rectangle, draws, and returns the rectangle moved down past what it drew. It starts a new
 * page first when the next header, row or image would cross the bottom margin. Page numbers are
 * stamped last by AddFooters, once the page count is final, and the document is saved into a
 * MemoryStream returned to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatientWebService;
using C1.C1Pdf;
using System.Drawing;
using System.IO;
namespace ChiroIntakeHelpers
{
    /// <summary>
    /// Keeps per-report state in fields: the document, the section dictionaries and the submission
    /// timestamp. CreatePDF fills and consumes all of them, so one instance serves one report.
    /// </summary>
    public class GeneratePDFReport
    {
        /// <summary>
        /// The document every render method draws on. CreatePDF creates it, so no render method can
        /// run before CreatePDF has assigned it.
        /// </summary>
        C1.C1Pdf.C1PdfDocument pdf;
        
        //dictionary for each section
        Dictionary<string, string> DemographicData = new Dictionary<string, string>();
        /// <summary>
        /// Like DemographicData above, each section dictionary maps a row title to its cell text.
        /// Rows are added only through Add in LoadDictionaries and are never cleared, so a repeated
        /// or null title makes Add throw, and CreatePDF ends in its catch. A second CreatePDF call
        /// on the same instance would repeat every title. A section whose dictionary stays empty is
        /// left out of the report.
        /// </summary>
        Dictionary<string, string> MotorVehicleData = new Dictionary<string, string>();
        Dictionary<string, string> ComplaintsData = new Dictionary<string, string>();
        Dictionary<string, string> MedHistData = new Dictionary<string, string>();
        Dictionary<string, string> Medications = new Dictionary<string, string>();
        Dictionary<string, string> SocialHistData = new Dictionary<string, string>();
        Dictionary<string, string> InsuranceData = new Dictionary<string, string>();
        Dictionary<string, string> OswestryData = new Dictionary<string, string>();
        Dictionary<string, string> NeckDisabilityData = new Dictionary<string, string>();
        Dictionary<string, string> RolandMorrisData = new Dictionary<string, string>();
        Dictionary<string, string> PainDisabilityData = new Dictionary<string, string>();
        Dictionary<string, string> FunctionalData = new Dictionary<string, string>();
        Dictionary<string, string> CustomQuestionsData = new Dictionary<string, string>();
        /// <summary>
        /// Set by CreatePDF before the title block is drawn, because RenderParagraph stamps this
        /// text to the right of the patient's name.
        /// </summary>
        string SubmitDateTime = null;


        /// <summary>
        /// Returns the PDF in a memory stream and reports through result either "Success" or the
        /// full text of any exception. On failure the returned stream holds only what was written
        /// before the exception, which is nothing unless Save itself failed, so callers go by
        /// result rather than by the stream.
        /// </summary>
        public MemoryStream CreatePDF(SubmitDataDTO DTO, ref string result)
        {
            MemoryStream mem = new MemoryStream();
            try
            {
                // Runs first because it also replaces null demographic fields on the DTO with
                // empty strings. The MiddleName test below relies on that: a null middle name
                // would otherwise pass the != "" check and add a stray space.
                LoadDictionaries(DTO);
                SubmitDateTime = DTO.SubmitDateTime;
                // A fresh document for each call, so pages from an earlier report cannot carry
                // over.
                pdf = new C1PdfDocument();
                pdf.Clear();
                // The title is the first name, the optional middle name and the last name,
                // separated by single spaces. An empty middle name adds no extra space.
                pdf.DocumentInfo.Title = DTO.Demographics.FirstName;
                if (DTO.Demographics.MiddleName != "")
                {
                    pdf.DocumentInfo.Title += " " + DTO.Demographics.MiddleName;
                }
                pdf.DocumentInfo.Title += " " + DTO.Demographics.LastName;

                //define base position / rectangle
                RectangleF rcPage = GetPageRect();
                // rcPage is the fixed printable area and is reused for every page, since
                // GetPageRect gives the same rectangle on each one. rc is the moving cursor whose
                // Y marks where the next block starts.
                RectangleF rc = rcPage;

                // document title
                Font font = new Font("Arial", 20, FontStyle.Bold);
                // Draws the logo, the name and the timestamp. The returned cursor sits just below
                // the name line, where the demographics table begins.
                rc = RenderParagraph(pdf.DocumentInfo.Title, font, rcPage, rc, false);
                rc = RenderTable(rc, rcPage, "Demographics", DemographicData);

                // Each section after demographics is preceded by a 25-point gap and is drawn only
                // when LoadDictionaries put at least one row in it. The card images are reached
                // only when the insurance table has a name or policy number row and the front
                // image string is neither null nor empty. A null back image is passed on as it is.
                if (InsuranceData.Count > 0)
                {
                    rc.Y = rc.Y + 25;
                    rc = RenderTable(rc, rcPage, "Insurance Information", InsuranceData);
                    if (DTO.Insurance != null)
                    {
                        if (DTO.Insurance.FrontImageBase64String != null)
                        {
                            if (DTO.Insurance.FrontImageBase64String != "")
                            {
                                rc = RenderInsuranceCard(rc, rcPage, DTO.Insurance.FrontImageBase64String, DTO.Insurance.BackImageBase64String);
                            }
                        }
                    }
                }

                if (MotorVehicleData.Count > 0)
                {
                    rc.Y = rc.Y + 25;
                    rc = RenderTable(rc, rcPage, "Motor Vehicle Accident", MotorVehicleData);
                }

                if (ComplaintsData.Count > 0)
                {
                    rc.Y = rc.Y + 25;
                    rc = RenderTable(rc, rcPage, "Complaints", ComplaintsData);
                }

                // The body diagram gets no 25-point gap and is skipped when its string is null or
                // empty. RenderBodyImage catches its own exceptions, so a bad diagram does not
                // abort the report the way a bad insurance card image does.
                if (DTO.BodyImageBase64String != null)
                {
                    if (DTO.BodyImageBase64String != "")
                    {     
                        rc = RenderBodyImage(rc, rcPage, DTO.BodyImageBase64String);
                    }
                }

                // The remaining sections follow in a fixed order: medications, medical history,
                // social history, functional limits, the four questionnaires, then custom
                // questions. Each is drawn only when its dictionary has rows.
                if (Medications.Count > 0)
                {
                    rc.Y = rc.Y + 25;
                    rc = RenderTable(rc, rcPage, "Medications", Medications);
                }

                if (MedHistData.Count > 0)
                {
                    rc.Y = rc.Y + 25;
                    rc = RenderTable(rc, rcPage, "Medical History", MedHistData);
                }

                if (SocialHistData.Count > 0)
                {
                    rc.Y = rc.Y + 25;
                    rc = RenderTable(rc, rcPage, "Social History", SocialHistData);
                }


                // Functional limitations use their own renderer, which regroups the "~"-separated
                // values into labelled groups of merged rows instead of one row per entry.
                if (FunctionalData.Count > 0)
                {
                    rc.Y = rc.Y + 25;
                    rc = RenderFunctionalLimits(rc, rcPage, "Functional Limitations", FunctionalData);
                }

                if (OswestryData.Count > 0)
                {
                    rc.Y = rc.Y + 25;
                    rc = RenderTable(rc, rcPage, "Oswestry Low Back Questionnaire", OswestryData);
                }

                if (NeckDisabilityData.Count > 0)
                {
                    rc.Y = rc.Y + 25;
                    rc = RenderTable(rc, rcPage, "Neck Disability Questionnaire", NeckDisabilityData);
                }

                if (RolandMorrisData.Count > 0)
                {
                    rc.Y = rc.Y + 25;
                    rc = RenderTable(rc, rcPage, "Roland Morris Questionnaire", RolandMorrisData);
                }

                if (PainDisabilityData.Count > 0)
                {
                    rc.Y = rc.Y + 25;
                    rc = RenderTable(rc, rcPage, "Pain Disability Questionnaire", PainDisabilityData);
                }

                if (CustomQuestionsData.Count > 0)
                {
                    rc.Y = rc.Y + 25;
                    rc = RenderTable(rc, rcPage, "Custom Questions", CustomQuestionsData);
                }

                // add footers
                AddFooters();

                // save this document
                pdf.Save(mem);

                // Reached only after footers and Save both succeed. Anything thrown earlier, such
                // as Add on a repeated title in LoadDictionaries or an undecodable insurance card
                // image, lands in the catch instead.
                result = "Success";
                return mem;
            }
            catch (Exception ex)
            {
                // The whole exception text, stack trace included, is the caller's only sign of
                // failure, because the method does not rethrow.
                result = ex.ToString();
            }
            return mem;
        }

        /// <summary>
        /// Draws one section as a blue header band followed by two-column rows: 14-point bold Arial
        /// for the header and 10-point Arial for the rows. The header font is also handed to the
        /// row renderer so it can redraw the header on any page the rows spill onto.
        /// </summary>
        private System.Drawing.RectangleF RenderTable(RectangleF rc, RectangleF rcPage, string SectionHeader, Dictionary<string, string> SectionContent)
        {
            Font font = new Font("Arial", 14, FontStyle.Bold); //use this for header font
            Font tableFont = new Font("Arial", 10);

            // The header is drawn before the rows, and the cursor it returns is where the first
            // row starts.
            rc = RenderTableHeader(font, rc, SectionHeader, rcPage);
            rc = RenderTableRow(tableFont, font, rcPage, rc, SectionContent, SectionHeader);

            return rc;
        }

        /// <summary>
        /// Draws a full-width SteelBlue band holding the header in white. The band height is the
        /// header's measured height at the full width plus 4 points, and the method returns rc
        /// moved down by that height. When the band would cross the bottom margin, it goes to the
        /// top of a new page instead, and the returned cursor is just under it there.
        /// </summary>
        private RectangleF RenderTableHeader(Font font, RectangleF rc, string SectionHeader, RectangleF rcPage)
        {
            RectangleF RectForHeader = rc;
            RectForHeader.Width = rc.Width;

            // initial height
            RectForHeader.Height = pdf.MeasureString(SectionHeader, font, RectForHeader.Width).Height + 4;

            // check if we have enough room to print the next row
            if (RectForHeader.Bottom > rcPage.Bottom)
            {
                pdf.NewPage();
                rcPage = GetPageRect();
                rc = rcPage;
                RectForHeader.Y = rc.Y;
            }

            // The band is filled before the text is drawn so the white text lands on top of it.
            pdf.FillRectangle(Brushes.SteelBlue, RectForHeader);
            pdf.DrawString(SectionHeader, font, Brushes.White, RectForHeader);
            RectForHeader.Offset(RectForHeader.Width, 0);
            rc.Offset(0, RectForHeader.Height);

            return rc;
        }

        /// <summary>
        /// Draws one full-width bordered row holding a group label in the bold form of the given
        /// row font; RenderFunctionalLimits uses it to head each group of limits. The height is the
        /// label's measured height at the full width. If the row would pass the bottom margin, a
        /// new page is started, the section header is redrawn, and the row goes below it. Returns
        /// rc moved down by the row height.
        /// </summary>
        private RectangleF RenderTableSectionHeaderRow(Font font, Font hdrFont, RectangleF rcPage, RectangleF rc,
            string SectionContentHeader, string SectionHeader )
        {
            var text = SectionContentHeader;
            RectangleF RectForSection = rc;
            RectangleF contentSectionHeaderRect = rc;
            RectForSection.Width = rc.Width;
            StringFormat sf3 = new StringFormat();
            sf3.LineAlignment = StringAlignment.Near;
            Pen grayPen = new Pen(Brushes.Gray, 0.1f);
            // This Font constructor keeps the family and size, so the 10-point row font becomes
            // 10-point bold Arial.
            font = new Font(font, FontStyle.Bold);

            RectForSection.Height = pdf.MeasureString(text, font, contentSectionHeaderRect.Width, sf3).Height; //using the content section header only
            contentSectionHeaderRect.Height = RectForSection.Height;

            // check if we have enough room to print the next row
            if (RectForSection.Bottom > rcPage.Bottom)
            {

                pdf.NewPage();
                rcPage = GetPageRect();
                rc = rcPage;
                // rc is replaced by the cursor under the redrawn section header, and the label row
                // is repositioned to that Y so it lands directly below the header.
                rc = RenderTableHeader(hdrFont, rcPage, SectionHeader, rcPage);//must refresh here nor the row wouldnt been
                RectForSection.Y = rc.Y;
                contentSectionHeaderRect.Y = rc.Y;
            }

            pdf.DrawRectangle(grayPen, contentSectionHeaderRect);
            // Narrowing by 4 points on each side keeps the text off the border lines. The inflate
            // after drawing restores the rectangle's size.
            contentSectionHeaderRect.Inflate(-4, 0);
            pdf.DrawString(text, font, Brushes.Black, contentSectionHeaderRect, sf3);
            contentSectionHeaderRect.Inflate(4, 0);


            RectForSection.Offset(0, RectForSection.Height);
            contentSectionHeaderRect.Offset(0, RectForSection.Height);

            rc.Offset(0, RectForSection.Height);
            grayPen.Dispose();
            return rc;
        }

        /// <summary>
        /// Draws each entry of SectionContent as one row, with thin gray borders and top-aligned
        /// text. The key goes in a left cell one third of rc's width, and the value goes in a right
        /// cell taking the rest. For the 468-point width that GetPageRect gives on a 612-point-wide
        /// page, the title cell is 156 points and the value cell 312, of which 304 hold text.
        /// Returns rc moved below the last row; an empty dictionary draws nothing and returns rc
        /// unchanged.
        /// </summary>
        private RectangleF RenderTableRow(Font font, Font hdrFont, RectangleF rcPage, RectangleF rc, 
            Dictionary<string, string> SectionContent, string SectionHeader, bool bIndentTitle = false)
        {
            string key;
            string value;

            RectangleF RectForSection = rc;
            RectangleF TitleRect = rc;
            RectangleF ContentRec = rc;

            RectForSection.Width = rc.Width;
            TitleRect.Width = TitleRect.Width / 3;
            ContentRec.Width = ContentRec.Width - TitleRect.Width;
            ContentRec.Offset(TitleRect.Width, 0);

            StringFormat sf3 = new StringFormat();
            sf3.LineAlignment = StringAlignment.Near;
            Pen grayPen = new Pen(Brushes.Gray, 0.1f);

            // Rows are drawn in the dictionary's foreach order, each row's top being the previous
            // row's bottom.
            foreach (var item in SectionContent)
            {
                key = item.Key;
                // LoadDictionaries appends "skip1" to "skip6" to complaint titles to keep
                // continuation keys unique. Any key containing "skip" gets a blank title cell, so
                // those lines read as part of the row above. Any other key that happens to contain
                // "skip" is blanked the same way.
                if (key.IndexOf("skip") >= 0)
                {
                    key = " ";
                }

                // A null value draws an empty value cell rather than failing.
                if (item.Value != null)
                {
                    value = item.Value;
                }
                else
                {
                    value = "";
                }

                // initial height
                RectForSection.Height = pdf.MeasureString(key, font, (TitleRect.Width - 8), sf3).Height;
                // The row height is the taller of the key and the value, each measured at its
                // cell's width less 8. The 8 matches the 4-point inset on
                // each side used when drawing. For example, a one-line key about 12 points high
                // beside a three-line value about 36 points high gives a 36-point row. Both cells
                // get that height so their borders line up.
                if (RectForSection.Height < pdf.MeasureString(value, font, (ContentRec.Width - 8), sf3).Height)
                {
                    RectForSection.Height = pdf.MeasureString(value, font, (ContentRec.Width - 8), sf3).Height;
                }
                ContentRec.Height = RectForSection.Height;
                TitleRect.Height = RectForSection.Height;
                // check if we have enough room to print the next row
                if (RectForSection.Bottom > rcPage.Bottom)
                {
                    
                    // A row that does not fit moves whole to a new page, where the section header
                    // is redrawn and the row starts just below it, so a row is never split across
                    // pages. The new cursor reaches the caller through the returned rectangle.
                    pdf.NewPage();
                    rcPage = GetPageRect();
                    rc = rcPage;
                    rc = RenderTableHeader(hdrFont, rcPage, SectionHeader, rcPage);//must refresh here nor the row wouldnt been
                    RectForSection.Y = rc.Y;
                    ContentRec.Y = rc.Y;
                    TitleRect.Y = rc.Y;
                }
                // Set only by RenderFunctionalLimits, this prefixes the title with two tab
                // characters to indent it under its group label. The tabs are added after the
                // height was measured, so they do not count toward the row height.
                if (bIndentTitle)
                {
                    key = "\t\t" + key;
                }
                pdf.DrawRectangle(grayPen, TitleRect);
                TitleRect.Inflate(-4, 0);
                pdf.DrawString(key, font, Brushes.Black, TitleRect, sf3);
                TitleRect.Inflate(4, 0);

                pdf.DrawRectangle(grayPen, ContentRec);
                ContentRec.Inflate(-4, 0);
                pdf.DrawString(value, font, Brushes.Black, ContentRec, sf3);
                ContentRec.Inflate(4, 0);
                

                // All three rectangles and rc advance by the same height, so the next row starts
                // flush under this one.
                RectForSection.Offset(0, RectForSection.Height);
                TitleRect.Offset(0, RectForSection.Height);
                ContentRec.Offset(0, RectForSection.Height);

                rc.Offset(0, RectForSection.Height);
            }

            grayPen.Dispose();

            return rc;
        }

        /// <summary>
        /// The printable area is the page rectangle shrunk by 72 points on the left and right and
        /// 36 points on the top and bottom. For a 612 x 792 point page this is 468 x 720 starting
        /// at (72, 36), so content ends at y = 756. AddFooters draws the page counter just below
        /// this rectangle.
        /// </summary>
        internal RectangleF GetPageRect()
        {
            var rc = pdf.PageRectangle;
            rc.Inflate(-72, -36);
            return rc;
        }


        /// <summary>
        /// Draws the title block at the top of rc. The embedded logo is scaled into a 137 x 65 box
        /// at rc's top-left, and the text starts 68 points lower (the logo height plus 3). The
        /// submission timestamp is drawn in 12-point Arial beside the text, and the method returns
        /// rc moved below the text. outline adds a black rule along the top edge of the text, and
        /// linkTarget registers the text's rectangle as a link target named by the text itself.
        /// </summary>
        internal RectangleF RenderParagraph(string text, Font font, RectangleF rcPage, RectangleF rc, bool outline, bool linkTarget)
        {
            RectangleF location = rc;
            RectangleF timestamp = rc;
            StringFormat sf4 = new StringFormat();

            Font stampedFonts = new Font("Arial", 12, FontStyle.Regular); //use this for header font
            String stamp;

            // check if we have enough room to print the next row
            if (rc.Bottom > rcPage.Bottom)
            {
                // When rc already reaches past the bottom margin, drawing moves to the top of a
                // new page at the same X.
                pdf.NewPage();
                rc.Y = rcPage.Top;
            }

            Image logo = ChiroIntakeHelpers.Properties.Resources.ChiroIntakeLogo;
            location.Height = 65;
            location.Width = 137;
            pdf.DrawImage(logo, location, ContentAlignment.MiddleCenter, ImageSizeModeEnum.Scale);
            // The text starts 3 points under the logo box, so the name does not overlap the logo.
            rc.Offset(0, location.Height + 3 );

            // initial height
            rc.Height = pdf.MeasureString(text, font, rc.Width).Height + 4; //add 4 here for bottom rec line
            pdf.DrawString(text, font, Brushes.Black, rc);

            //Add timestamp
            timestamp = rc;
            // Reads the field CreatePDF assigns before calling this method.
            stamp = SubmitDateTime;
            timestamp.Width = pdf.MeasureString(stamp, stampedFonts).Width;
            sf4.LineAlignment = StringAlignment.Center;
            // Moves the stamp 10 points down from the top of the text line and to the right, so
            // its right edge sits at rc.X + rcPage.Width. When rc starts at the left margin, as it
            // does from CreatePDF, that is the right margin. With a 468-point printable width and
            // a stamp 120 points wide, X becomes 72 + 348 = 420.
            timestamp.Offset(rcPage.Width - timestamp.Width, 10);
            pdf.DrawString(stamp, stampedFonts, Brushes.Black, timestamp);


            if (outline)
            {
                pdf.DrawLine(Pens.Black, rc.X, rc.Y, rc.Right, rc.Y);
            }

            if (linkTarget)
            {
                pdf.AddTarget(text, rc);
            }

            // advance current vertical position
            rc.Offset(0, rc.Height);

            return rc;
        }

        /// <summary>
        /// Shorthand for a title block without a link target.
        /// </summary>
        internal RectangleF RenderParagraph(string text, Font font, RectangleF rcPage, RectangleF rc, bool outline)
        {
            return RenderParagraph(text, font, rcPage, rc, outline, false);
        }

        /// <summary>
        /// Shorthand with neither the top rule nor a link target; it has the same effect as the
        /// call CreatePDF makes with outline set to false.
        /// </summary>
        internal RectangleF RenderParagraph(string text, Font font, RectangleF rcPage, RectangleF rc)
        {
            return RenderParagraph(text, font, rcPage, rc, false, false);
        }
        /// <summary>
        /// Draws the insurance card front in the left half of rc and the back in the right half,
        /// each centred in a band 150 points tall, then returns rc moved down by 150. A null side
        /// leaves its half blank. Any decode or image error from Base64ToImage is not caught here
        /// and ends CreatePDF in its catch.
        /// </summary>
        private RectangleF RenderInsuranceCard(RectangleF rc, RectangleF rcPage, string CardFront, string CardBack)
        {
            RectangleF outerRc = rc;
            RectangleF rcFront = rc;
            RectangleF rcBack = rc;

            outerRc.Width = rc.Width;
            // With 468 points of width each half is 234 points. The back takes whatever remains
            // after the front, so the two halves always add up to rc's width.
            rcFront.Width = rcFront.Width / 2;
            rcBack.Width = rcBack.Width - rcFront.Width;
            rcBack.Offset(rcFront.Width, 0);

            outerRc.Height = 150;
            rcFront.Height = outerRc.Height;
            rcBack.Height = outerRc.Height;

            if(CardFront != null)
            {
                using (Image CardFrontImage = Base64ToImage(CardFront))
                {
                    pdf.DrawImage(CardFrontImage, rcFront, ContentAlignment.MiddleCenter, ImageSizeModeEnum.Scale);
                }
            }
            if(CardBack != null)
            {
                using (Image CardBackImage = Base64ToImage(CardBack))
                {
                    pdf.DrawImage(CardBackImage, rcBack, ContentAlignment.MiddleCenter, ImageSizeModeEnum.Scale);
                }
            }


            rc.Offset(0, outerRc.Height);

            return rc;
        }
        /// <summary>
        /// Decodes a base64 string into an Image. A string that is not valid base64 makes
        /// Convert.FromBase64String throw FormatException, and bytes that are not an image make
        /// Image.FromStream throw; neither is caught here. The memory stream is left open, because
        /// an Image loaded from a stream needs that stream for as long as the image is used.
        /// </summary>
        public Image Base64ToImage(string base64String)
        {
            
                // Convert Base64 String to byte[]
                byte[] imageBytes = Convert.FromBase64String(base64String);
                MemoryStream memoryStream = new MemoryStream(imageBytes, 0, imageBytes.Length);
                // Write byte[] to memory stream
                memoryStream.Write(imageBytes, 0, imageBytes.Length);

                // The true argument applies any colour management embedded in the image data.
                Image image = Image.FromStream(memoryStream, true);
                return image;
        }
        /// <summary>
        /// Draws the body diagram across the full width of rc in a band 200 points tall and returns
        /// rc moved down by 200. A new page is started first when the band would pass the bottom
        /// margin. Every exception is caught and ignored. If decoding fails, the drawing is skipped
        /// and rc comes back without the 200-point advance, though already at the top of a new page
        /// if one was started.
        /// </summary>
        private RectangleF RenderBodyImage(RectangleF rc, RectangleF rcPage, string BodyImageBase64)
        {
            
            RectangleF rcFront = rc;

            rcFront.Width = rc.Width;
            rcFront.Height = 200;
            try
            {
                // check if we have enough room to print the next row
                if (BodyImageBase64 != null)
                {                 
                    // Uses the fixed 200-point height rather than a measured one. For example,
                    // with the cursor at y = 600 and the bottom margin at 756, 800 > 756, so the
                    // diagram starts a new page.
                    if (rc.Y + 200 > rcPage.Bottom)
                    {
                        pdf.NewPage();
                        rc.Y = rcPage.Top;
                        rcFront = rc;
                        rcFront.Width = rc.Width;
                        rcFront.Height = 200;
                    }
                    using (Image imAppBody = Base64ToImage(BodyImageBase64))
                    {
                        pdf.DrawImage(imAppBody, rcFront, ContentAlignment.MiddleCenter, ImageSizeModeEnum.Scale);
                    }
                }
                rc.Offset(0, rcFront.Height);
            }
            catch (Exception)
            {
            }

            return rc;
        }
        /// <summary>
        /// Stamps "Page i of n" on every page, so it must run after all content has been drawn,
        /// when Pages.Count is final. Setting CurrentPage sends the following drawing calls to that
        /// page. The counter is 7-point bold gray Arial, right-aligned in a 12-point band that
        /// starts 6 points below the printable area. With GetPageRect's 720-point area starting at
        /// y = 36, the band runs from y = 762 to 774.
        /// </summary>
        private void AddFooters()
        {
            Font font = new Font("Arial", 7, FontStyle.Bold);
            StringFormat fmtFar = new StringFormat();
            fmtFar.Alignment = StringAlignment.Far;
            for (int i = 0; i < pdf.Pages.Count; i++)
            {
                pdf.CurrentPage = i;

                var rcPage = GetPageRect();

                // add page/pages counter
                var rcFooter = rcPage;
                rcFooter.Y = rcFooter.Bottom + 6;
                rcFooter.Height = 12;
                string pp = String.Format("Page {0} of {1}", i + 1, pdf.Pages.Count);
                pdf.DrawString(pp, font, Brushes.Gray, rcFooter, fmtFar);
            }
        }
        /// <summary>
        /// Flattens the submission into the section dictionaries as display rows. Fields that are
        /// null, and some that are empty, are skipped, so a section with no answers stays empty and
        /// CreatePDF leaves it out. The method also writes back to the DTO, turning a null middle
        /// name, phones, email and mobile provider into empty strings. Every row goes in through
        /// Dictionary.Add, so a repeated title throws ArgumentException, a null title throws
        /// ArgumentNullException, and either one propagates to CreatePDF.
        /// </summary>
        private void LoadDictionaries(SubmitDataDTO DTO)
        {
            // Reusable accumulators for comma- or line-joined lists, each reset to empty before a
            // list is built into it.
            string MySelection = "";
            string MySelection1 = "";
            //Demographics
            string address = null;
            // These null-to-empty writes change the caller's DTO. MobileProvider must not be null
            // for the Trim call below, and an empty middle name lets CreatePDF leave it out of the
            // title.
            if(DTO.Demographics.MiddleName == null) { DTO.Demographics.MiddleName = ""; }
            if(DTO.Demographics.MobilePhone == null) { DTO.Demographics.MobilePhone = ""; }
            if (DTO.Demographics.HomePhone == null) { DTO.Demographics.HomePhone = ""; }
            if (DTO.Demographics.Email == null) { DTO.Demographics.Email = ""; }
            if (DTO.Demographics.MobileProvider == null) { DTO.Demographics.MobileProvider = ""; }
            // The address is Address1, then Address2 on its own line when present and non-empty,
            // then "City, State Zip" on the last line. The cell therefore holds line breaks, and
            // RenderTableRow measures it as a multi-line cell.
            address = DTO.Demographics.Address1;
            if (DTO.Demographics.Address2 != null)
            {
                if (DTO.Demographics.Address2 != "")
                {
                    address = address + Environment.NewLine + DTO.Demographics.Address2;
                }
            }
            address = address + Environment.NewLine + DTO.Demographics.City + ", " + DTO.Demographics.State + " " + DTO.Demographics.Zip;
            DemographicData.Add("First Name", DTO.Demographics.FirstName);
            DemographicData.Add("Middle Name", DTO.Demographics.MiddleName);
            DemographicData.Add("Last Name", DTO.Demographics.LastName);
            DemographicData.Add("Gender", DTO.Demographics.Gender);
            DemographicData.Add("Date Of Birth", DTO.Demographics.DateOfBirth);
            DemographicData.Add("Address", address);
            DemographicData.Add("Mobile Phone", DTO.Demographics.MobilePhone);
            // The mobile provider row appears only when its display text is non-empty and its
            // code, once trimmed, is not "-1".
            if (DTO.Demographics.MobileProviderText != "" && DTO.Demographics.MobileProvider.Trim() != "-1")
            {
                DemographicData.Add("Mobile Provider", DTO.Demographics.MobileProviderText);
            }
            DemographicData.Add("Home Phone", DTO.Demographics.HomePhone);
            DemographicData.Add("Email Address", DTO.Demographics.Email);

            //insurance
            if (DTO.Insurance != null)
            {
                // Name and policy number are added separately. An empty string still adds a row;
                // only null skips it.
                if (DTO.Insurance.InsuranceName != null)
                {
                    InsuranceData.Add("Insurance Name", DTO.Insurance.InsuranceName);
                }
                if (DTO.Insurance.PolicyNumber != null)
                {
                    InsuranceData.Add("Policy Number", DTO.Insurance.PolicyNumber);
                }
            }

            //MVA
            if (DTO.Accident != null)
            {
                // The whole accident section depends on AccidentDate: without a date, none of the
                // other accident fields are shown, even when filled.
                if ((DTO.Accident.AccidentDate != null))
                {
                    MotorVehicleData.Add("Accident Date", DTO.Accident.AccidentDate);
                    if (DTO.Accident.LocationVehicle != null)
                    {
                        MotorVehicleData.Add("Location", DTO.Accident.LocationVehicle);
                    }
                    if (DTO.Accident.PassengerLocation != null)
                    {
                        MotorVehicleData.Add("Passenger Location", DTO.Accident.PassengerLocation);
                    }
                    if (DTO.Accident.PassengerPosition != null)
                    {
                        MotorVehicleData.Add("Passenger Position", DTO.Accident.PassengerPosition);
                    }
                    if (DTO.Accident.VechileType != null)
                    {
                        MotorVehicleData.Add("Vehicle Type", DTO.Accident.VechileType);
                    }
                    if (DTO.Accident.VechileSize != null)
                    {
                        MotorVehicleData.Add("Vehicle Size", DTO.Accident.VechileSize);
                    }
                    if (DTO.Accident.VechileCondition != null)
                    {
                        MotorVehicleData.Add("Action", DTO.Accident.VechileCondition);
                    }
                    if (DTO.Accident.VehicleSpeed != null)
                    {
                        MotorVehicleData.Add("Speed", DTO.Accident.VehicleSpeed);
                    }
                    if (DTO.Accident.AccidentTime != null)
                    {
                        MotorVehicleData.Add("Time of day", DTO.Accident.AccidentTime);
                    }
                    if (DTO.Accident.RoadCondition != null)
                    {
                        MotorVehicleData.Add("Road Conditions", DTO.Accident.RoadCondition);
                    }
                    if (DTO.Accident.Visibility != null)
                    {
                        MotorVehicleData.Add("Visability", DTO.Accident.Visibility);
                    }
                    // Impact With is built only when ImpactWith is set, and it prefers the other
                    // vehicle's details. Size and type together come first, so size "Large" and
                    // type "Truck" give "Large Truck". Next comes the type alone, and last
                    // ImpactWith itself.
                    if (DTO.Accident.ImpactWith != null)
                    {
                        if ((DTO.Accident.HitVechileType != null) && (DTO.Accident.HitVechileSize != null))
                        {
                            MotorVehicleData.Add("Impact With", DTO.Accident.HitVechileSize + " " + DTO.Accident.HitVechileType);
                        }
                        else if (DTO.Accident.HitVechileType != null)
                        {
                            MotorVehicleData.Add("Impact With", DTO.Accident.HitVechileType);
                        }
                        else if (DTO.Accident.ImpactWith != null)
                            MotorVehicleData.Add("Impact With", DTO.Accident.ImpactWith);
                    }
                    if (DTO.Accident.ImpactArea != null)
                    {
                        MotorVehicleData.Add("Impact Location", DTO.Accident.ImpactArea);
                    }
                    if (DTO.Accident.SealtBelt != null)
                    {
                        MotorVehicleData.Add("Seat Belt", DTO.Accident.SealtBelt);
                    }
                    if (DTO.Accident.AirBag != null)
                    {
                        MotorVehicleData.Add("Airbag Deployed", DTO.Accident.AirBag);
                    }
                    if (DTO.Accident.Prepared != null)
                    {
                        MotorVehicleData.Add("Prepared For Accident", DTO.Accident.Prepared);
                    }
                    // Joins the impacted body parts with ", ". MySelection1 is still empty at this
                    // point because nothing earlier in the method writes to it.
                    if (DTO.Accident.ImpactPart != null)
                    {
                        if (DTO.Accident.ImpactPart.Count > 0)
                        { 
                            foreach (string cond in DTO.Accident.ImpactPart)
                            {
                                if (MySelection1 == "")
                                {
                                    MySelection1 = cond;
                                }
                                else
                                {
                                    MySelection1 = MySelection1 + ", " + cond;
                                }
                            }
                            if (MySelection1 != "")
                            {
                                MotorVehicleData.Add("Body Parts Impacted", MySelection1);
                            }
                        }
                    }
                    if (DTO.Accident.MedicalCare != null)
                    {
                        MotorVehicleData.Add("Medical Care Received", DTO.Accident.MedicalCare);
                        // Care details are read only when MedicalCare is exactly "Yes", compared
                        // case-sensitively. Any other answer shows just the Medical Care Received
                        // row.
                        if (DTO.Accident.MedicalCare == "Yes")
                        {
                            if (DTO.Accident.MedicalCareTime != null)
                            {
                                MotorVehicleData.Add("Time Of Care", DTO.Accident.MedicalCareTime);
                            }
                            if (DTO.Accident.MedicalCareTimeOther != null)
                            {
                                // A number of days, when given, takes the place of the choice above.
                                MotorVehicleData["Time Of Care"] = DTO.Accident.MedicalCareTimeOther + " days later";
                            }

                            if (DTO.Accident.Transported != null)
                            {
                                MotorVehicleData.Add("Transported", DTO.Accident.Transported);
                            }

                            if (DTO.Accident.WentTo != null)
                            {
                                MotorVehicleData.Add("Went To", DTO.Accident.WentTo);
                                // Hospital details apply only when WentTo, once trimmed, equals
                                // "HospitalER". A days-in-hospital value with no admitted answer
                                // also adds an Admitted To ER row reading "Yes", ahead of the days
                                // row.
                                if (DTO.Accident.WentTo.Trim() == "HospitalER")
                                {
                                    if (DTO.Accident.AdmittedtoHospital != null)
                                    {
                                        MotorVehicleData.Add("Admitted To ER", DTO.Accident.AdmittedtoHospital);
                                    }
                                    if (DTO.Accident.AdmittedtoHospitalOther != null)
                                    {
                                        if(DTO.Accident.AdmittedtoHospital == null)
                                        {
                                            MotorVehicleData.Add("Admitted To ER", "Yes");
                                        }
                                        MotorVehicleData.Add("Days Spent in Hospital", DTO.Accident.AdmittedtoHospitalOther);
                                    }
                                }
                            }
                        }
                    }
                    // The sleep, weight and symptom rows depend only on AccidentDate, not on the
                    // medical care answers.
                    if (DTO.Accident.SleepLostHrs != null)
                    {
                        MotorVehicleData.Add("Loss Of Sleep (hrs per night)", DTO.Accident.SleepLostHrs);
                    }
                    if (DTO.Accident.WeightGained != null)
                    {
                        MotorVehicleData.Add("Weight Gain (lbs)", DTO.Accident.WeightGained);
                    }
                    if (DTO.Accident.WeightLost != null)
                    {
                        MotorVehicleData.Add("Weight Loss (lbs)", DTO.Accident.WeightLost);
                    }
                    if (DTO.Accident.Symtoms != null)
                    {
                        if (DTO.Accident.Symtoms.Count > 0)
                        {
                            // Reset here because MySelection1 may still hold the impacted body
                            // parts.
                            MySelection1 = "";
                            foreach (string cond in DTO.Accident.Symtoms)
                            {
                                if (MySelection1 == "")
                                {
                                    MySelection1 = cond;
                                }
                                else
                                {
                                    MySelection1 = MySelection1 + ", " + cond;
                                }
                            }
                            if (MySelection1 != "")
                            {
                                MotorVehicleData.Add("Symptoms Occuring After The Accident", MySelection1);
                            }
                        }
                    }
                }
            }

            //Complaints
            if (DTO.Complaints != null)
            {
                // Each complaint yields a main row and up to six continuation rows. The main title
                // is the complaint text, with " - " and the location appended unless the text
                // already contains the location. So "Neck pain" with location "Left" gives "Neck
                // pain - Left", while "Left knee" with "Left" stays "Left knee". The value lists
                // start date, frequency, severity and intensity on separate lines, skipping nulls.
                foreach (PatientWebService.Complaint compObj in DTO.Complaints)
                {
                    string data = "";
                    string compText = "";

                    if (compObj.Location != null)
                    {
                        if (compObj.ComplaintText.IndexOf(compObj.Location) < 0)
                        {
                            compText = compObj.ComplaintText + " - " + compObj.Location;
                        }
                        else
                        {
                            compText = compObj.ComplaintText;
                        }
                    }
                    else
                    {
                        compText = compObj.ComplaintText;
                    }

                    if (compObj.StartedOn != null)
                    {
                        if (data == "") { data = "Started On: " + compObj.StartedOn; }
                        else { data = data + Environment.NewLine + "Started On: " + compObj.StartedOn; }
                    }
                    if (compObj.FrequencyText != null)
                    {
                        if (data == "") { data = "Frequency: " + compObj.FrequencyText; }
                        else { data = data + Environment.NewLine + "Frequency: " + compObj.FrequencyText; }
                    }
                    if (compObj.SeverityText != null)
                    {
                        if (data == "") { data = "Severity: " + compObj.SeverityText; }
                        else { data = data + Environment.NewLine + "Severity: " + compObj.SeverityText; }
                    }
                    if (compObj.IntensityText != null)
                    {
                        if (data == "") { data = "Intensity: " + compObj.IntensityText; }
                        else { data = data + Environment.NewLine + "Intensity: " + compObj.IntensityText; }
                    }

                    // Added even when all four details are null, which gives a row with an empty
                    // value cell. Two complaints producing the same title make Add throw.
                    ComplaintsData.Add(compText, data);

                    if (compObj.ProvocativeText != null)
                    {
                        data = "";
                        foreach (string cond in compObj.ProvocativeText)
                        {
                            if (data == "")
                            {
                                data = cond;
                            }
                            else
                            {
                                data = data + ", " + cond;
                            }
                        }
                        if (data != "")
                        {
                            // The continuation key is the complaint's title plus "skip1", then
                            // "skip2" to "skip6" below. The suffix keeps each key distinct within
                            // one complaint and tells RenderTableRow to blank the title cell. For
                            // "Neck pain" with the triggers "sitting" and "driving", this adds the
                            // key "Neck painskip1" with the value "Worse When: sitting, driving".
                            ComplaintsData.Add(compText + "skip1", "Worse When: " + data);
                        }
                    }
                    if (compObj.PallativeText != null)
                    {
                        data = "";
                        foreach (string cond in compObj.PallativeText)
                        {
                            if (data == "")
                            {
                                data = cond;
                            }
                            else
                            {
                                data = data + ", " + cond;
                            }
                        }
                        if (data != "")
                        {
                            ComplaintsData.Add(compText + "skip2", "Better When: " + data);
                        }
                    }
                    if (compObj.RadiatingText != null)
                    {
                        data = "";
                        foreach (string cond in compObj.RadiatingText)
                        {
                            if (data == "")
                            {
                                data = cond;
                            }
                            else
                            {
                                data = data + ", " + cond;
                            }
                        }
                        if (data != "")
                        {
                            ComplaintsData.Add(compText + "skip3", "Radiating To: " + data);
                        }
                    }
                    if (compObj.QualityText != null)
                    {
                        data = "";
                        foreach (string cond in compObj.QualityText)
                        {
                            if (data == "")
                            {
                                data = cond;
                            }
                            else
                            {
                                data = data + ", " + cond;
                            }
                        }
                        if (data != "")
                        {
                            ComplaintsData.Add(compText + "skip4", "Quality: " + data);
                        }
                    }
                    if (compObj.TimingText != null)
                    {
                        data = "";
                        foreach (string cond in compObj.TimingText)
                        {
                            if (data == "")
                            {
                                data = cond;
                            }
                            else
                            {
                                data = data + ", " + cond;
                            }
                        }
                        if (data != "")
                        {
                            ComplaintsData.Add(compText + "skip5", "Timing: " + data);
                        }
                    }
                    if (compObj.SideEffectsText != null)
                    {
                        data = "";
                        foreach (string cond in compObj.SideEffectsText)
                        {
                            if (data == "")
                            {
                                data = cond;
                            }
                            else
                            {
                                data = data + ", " + cond;
                            }
                        }
                        if (data != "")
                        {
                            ComplaintsData.Add(compText + "skip6", "Additional Effects: " + data);
                        }
                    }
                }
            }

            //Medications
            if(DTO.Medications != null)
            {
                // Medication numbering runs consecutively over the entries actually shown. With
                // slot 1 filled, slot 2 set to "-1" and slot 3 filled, the rows are "Medication 1"
                // and "Medication 2". A slot is skipped when its code is null or "-1", and the row
                // shows the matching MedicationText field, not the code.
                int recNumber = 1;
                if (DTO.Medications.Medication1 != null)
                {
                    if (DTO.Medications.Medication1 != "-1")
                    {
                        Medications.Add("Medication " + recNumber.ToString(), DTO.Medications.MedicationText1);
                        recNumber = recNumber + 1;
                    }
                }
                if (DTO.Medications.Medication2 != null)
                {
                    if (DTO.Medications.Medication2 != "-1")
                    {
                        Medications.Add("Medication " + recNumber.ToString(), DTO.Medications.MedicationText2);
                        recNumber = recNumber + 1;
                    }
                }
                if (DTO.Medications.Medication3 != null)
                {
                    if (DTO.Medications.Medication3 != "-1")
                    {
                        Medications.Add("Medication " + recNumber.ToString(), DTO.Medications.MedicationText3);
                        recNumber = recNumber + 1;
                    }
                }
                if (DTO.Medications.Medication4 != null)
                {
                    if (DTO.Medications.Medication4 != "-1")
                    {
                        Medications.Add("Medication " + recNumber.ToString(), DTO.Medications.MedicationText4);
                        recNumber = recNumber + 1;
                    }
                }
                if (DTO.Medications.Medication5 != null)
                {
                    if (DTO.Medications.Medication5 != "-1")
                    {
                        Medications.Add("Medication " + recNumber.ToString(), DTO.Medications.MedicationText5);
                        recNumber = recNumber + 1;
                    }
                }
                if (DTO.Medications.Medication6 != null)
                {
                    if (DTO.Medications.Medication6 != "-1")
                    {
                        Medications.Add("Medication " + recNumber.ToString(), DTO.Medications.MedicationText6);
                        recNumber = recNumber + 1;
                    }
                }
                if (DTO.Medications.Medication7 != null)
                {
                    if (DTO.Medications.Medication7 != "-1")
                    {
                        Medications.Add("Medication " + recNumber.ToString(), DTO.Medications.MedicationText7);
                        recNumber = recNumber + 1;
                    }
                }
                if (DTO.Medications.Medication8 != null)
                {
                    if (DTO.Medications.Medication8 != "-1")
                    {
                        Medications.Add("Medication " + recNumber.ToString(), DTO.Medications.MedicationText8);
                        recNumber = recNumber + 1;
                    }
                }
                if (DTO.Medications.Medication9 != null)
                {
                    if (DTO.Medications.Medication9 != "-1")
                    {
                        Medications.Add("Medication " + recNumber.ToString(), DTO.Medications.MedicationText9);
                        recNumber = recNumber + 1;
                    }
                }
                if (DTO.Medications.Medication10 != null)
                {
                    if (DTO.Medications.Medication10 != "-1")
                    {
                        Medications.Add("Medication " + recNumber.ToString(), DTO.Medications.MedicationText10);
                        recNumber = recNumber + 1;
                    }
                }
                // Free-text medications continue the same numbering. Entries equal to the literal
                // string "null" are skipped, while actual null entries are added and drawn as
                // empty value cells.
                if (DTO.Medications.MedicationTexts != null)
                {
                    foreach(var medRec in DTO.Medications.MedicationTexts)
                    {
                        if(medRec != "null")
                        {
                            Medications.Add("Medication " + recNumber.ToString(), medRec);
                            recNumber = recNumber + 1;
                        }
                    }
                }
            }

            //Medical History
            if (DTO.MedicalHistory != null)
            {
                MySelection = "";
                if (DTO.MedicalHistory.CurrentConditions != null)
                {
                    if (DTO.MedicalHistory.CurrentConditions.Count > 0)
                    {
                        foreach (string cond in DTO.MedicalHistory.CurrentConditions)
                        {
                            // Keeps what follows the first "___" and turns the remaining
                            // underscores into spaces, so "cardio___High_Blood_Pressure" shows as
                            // "High Blood Pressure". With no "___", IndexOf gives -1 and the text
                            // simply loses its first two characters. The "herProblem" test
                            // compares against that result and substitutes a full sentence.
                            string displayCond = cond.Substring((cond.IndexOf("___") + 3), (cond.Length - (cond.IndexOf("___") + 3)));
                            displayCond = displayCond.Replace("_", " ");
                            if (displayCond == "herProblem")
                            {
                                displayCond = "I have another type of condition to discuss with the doctor";
                            }
                            if (MySelection == "")
                            {
                                MySelection = displayCond;
                            }
                            else
                            {
                                MySelection = MySelection + ", " + displayCond;
                            }
                        }
                        if (MySelection != "")
                        {
                            MedHistData.Add("Current Conditions", MySelection);
                        }
                    }
                }
                // Past conditions use the same extraction, joining and substitution as current
                // conditions, with the accumulator reset first.
                if (DTO.MedicalHistory.PastConditions != null)
                {
                    if (DTO.MedicalHistory.PastConditions.Count > 0)
                    {
                        MySelection = "";
                        foreach (string cond in DTO.MedicalHistory.PastConditions)
                        {
                            string displayCond = cond.Substring((cond.IndexOf("___") + 3), (cond.Length - (cond.IndexOf("___") + 3)));
                            displayCond = displayCond.Replace("_", " ");
                            if (displayCond == "herProblem")
                            {
                                displayCond = "I have another type of condition to discuss with the doctor";
                            }
                            if (MySelection == "")
                            {
                                MySelection = displayCond;
                            }
                            else
                            {
                                MySelection = MySelection + ", " + displayCond;
                            }
                        }
                        if (MySelection != "")
                        {
                            MedHistData.Add("Past Conditions", MySelection);
                        }
                    }
                }
                // Family history follows the same pattern as the two condition lists above.
                if (DTO.MedicalHistory.FamilyHistory != null)
                {
                    if (DTO.MedicalHistory.FamilyHistory.Count > 0)
                    {
                        MySelection = "";
                        foreach (string cond in DTO.MedicalHistory.FamilyHistory)
                        {
                            string displayCond = cond.Substring((cond.IndexOf("___") + 3), (cond.Length - (cond.IndexOf("___") + 3)));
                            displayCond = displayCond.Replace("_", " ");
                            if (displayCond == "herProblem")
                            {
                                displayCond = "I have another type of condition to discuss with the doctor";
                            }
                            if (MySelection == "")
                            {
                                MySelection = displayCond;
                            }
                            else
                            {
                                MySelection = MySelection + ", " + displayCond;
                            }
                        }
                        if (MySelection != "")
                        {
                            MedHistData.Add("Familty History", MySelection);
                        }
                    }
                }
                // Each social history row needs both its answer and its amount to be non-null, and
                // the answer to be non-empty. The DTO's Trans() helpers supply the displayed
                // wording. For smoking, any answer other than "Never smoker" adds the packs per
                // day on a second line.
                if ((DTO.MedicalHistory.Cigarettes != null) && (DTO.MedicalHistory.PacksPerDay != null))
                {
                    if (DTO.MedicalHistory.Cigarettes != "")
                    {
                        if (DTO.MedicalHistory.CigarettesTrans() != "Never smoker")
                        {
                            SocialHistData.Add("Smoker", DTO.MedicalHistory.CigarettesTrans() + Environment.NewLine + DTO.MedicalHistory.PacksPerDayTrans() + " per day");
                        }
                        else
                        {
                            SocialHistData.Add("Smoker", DTO.MedicalHistory.CigarettesTrans());
                        }
                    }
                }
                // Only the exact answer "Drinker" adds drinks per week on a second line; any other
                // answer is shown as given.
                if ((DTO.MedicalHistory.Alcohol != null) && (DTO.MedicalHistory.DrinksPerWeek != null))
                {
                    if (DTO.MedicalHistory.Alcohol != "")
                    {
                        if (DTO.MedicalHistory.Alcohol == "Drinker")
                        {
                            SocialHistData.Add("Alcohol", DTO.MedicalHistory.Alcohol + Environment.NewLine + DTO.MedicalHistory.DrinksPerWeekTrans() + " per week");
                        }
                        else
                        {
                            SocialHistData.Add("Alcohol", DTO.MedicalHistory.Alcohol);
                        }
                    }
                }
                if ((DTO.MedicalHistory.CoffeeCaffeine != null) && (DTO.MedicalHistory.DrinksPerDay != null))
                {
                    if (DTO.MedicalHistory.CoffeeCaffeine != "")
                    {
                        // For a "Yes" answer the row shows DrinksPerDayTrans() followed by " per
                        // day" in place of the word "Yes". Any other answer is shown as given.
                        if (DTO.MedicalHistory.CoffeeCaffeine == "Yes")
                        {
                            SocialHistData.Add("Caffeine", DTO.MedicalHistory.DrinksPerDayTrans() + " per day");
                        }
                        else
                        {
                            SocialHistData.Add("Caffeine", DTO.MedicalHistory.CoffeeCaffeine);
                        }
                    }
                }
                if ((DTO.MedicalHistory.Exercise != null) && (DTO.MedicalHistory.HoursPerWeek != null))
                {
                    if (DTO.MedicalHistory.Exercise != "")
                    {
                        // Any exercise answer other than "None", as rendered by ExcerciseTrans,
                        // adds hours per week on a second line.
                        if (DTO.MedicalHistory.ExcerciseTrans() != "None")
                        {
                            SocialHistData.Add("Excercise", DTO.MedicalHistory.ExcerciseTrans() + Environment.NewLine + DTO.MedicalHistory.HoursPerWeekTrans() + " per week");
                        }
                        else
                        {
                            SocialHistData.Add("Excercise", DTO.MedicalHistory.ExcerciseTrans());
                        }
                    }
                }
            }

            //Functional Limitaions
            if (DTO.FunctionalLimitations != null)
            {
                // The keys "Functional 1", "Functional 2" and so on serve only to keep entries
                // unique; RenderFunctionalLimits ignores them. It reads each value as
                // group~type~item, so every entry that is not the string "null" needs at least
                // three "~"-separated parts.
                if (DTO.FunctionalLimitations.FunctionalTexts != null)
                {
                    int recNumber = 1;
                    foreach (var medRec in DTO.FunctionalLimitations.FunctionalTexts)
                    {
                        if (medRec != "null")
                        {
                            FunctionalData.Add("Functional " + recNumber.ToString(), medRec);
                            recNumber = recNumber + 1;
                        }
                    }
                }
            }

            //Oswestry
            if (DTO.Oswestry != null)
            {
                // Each answered item becomes a row titled by its topic; null items are left out.
                if (DTO.Oswestry.oswestry_1_text != null)
                {
                    OswestryData.Add("Pain Intensity", DTO.Oswestry.oswestry_1_text);
                }
                if (DTO.Oswestry.oswestry_2_text != null)
                {
                    OswestryData.Add("Personal Care (Washing, Dressing, etc.)", DTO.Oswestry.oswestry_2_text);
                }
                if (DTO.Oswestry.oswestry_3_text != null)
                {
                    OswestryData.Add("Lifting", DTO.Oswestry.oswestry_3_text);
                }
                if (DTO.Oswestry.oswestry_4_text != null)
                {
                    OswestryData.Add("Walking", DTO.Oswestry.oswestry_4_text);
                }
                if (DTO.Oswestry.oswestry_5_text != null)
                {
                    OswestryData.Add("Sitting", DTO.Oswestry.oswestry_5_text);
                }
                if (DTO.Oswestry.oswestry_6_text != null)
                {
                    OswestryData.Add("Standing", DTO.Oswestry.oswestry_6_text);
                }
                if (DTO.Oswestry.oswestry_7_text != null)
                {
                    OswestryData.Add("Sleeping", DTO.Oswestry.oswestry_7_text);
                }
                if (DTO.Oswestry.oswestry_8_text != null)
                {
                    OswestryData.Add("Social Life", DTO.Oswestry.oswestry_8_text);
                }
                if (DTO.Oswestry.oswestry_9_text != null)
                {
                    OswestryData.Add("Traveling", DTO.Oswestry.oswestry_9_text);
                }
                if (DTO.Oswestry.oswestry_10_text != null)
                {
                    OswestryData.Add("Changing Degree of Pain", DTO.Oswestry.oswestry_10_text);
                }
                // A negative score leaves out both the score and its legend. A score of zero or
                // more adds the raw score and a fixed legend of ranges, drawn as a five-line cell.
                if (DTO.Oswestry.oswestry_score >= 0)
                {
                    OswestryData.Add("****** SCORE ******", DTO.Oswestry.oswestry_score.ToString());
                }
                if (DTO.Oswestry.oswestry_score >= 0)
                {
                    OswestryData.Add("SCORE Meaning", "0 to 20: Minimal disability" + Environment.NewLine + "21 to 40: Moderate disability" + Environment.NewLine + "41 to 60: Severe disability" + Environment.NewLine + "61 to 80: Crippled" + Environment.NewLine + "81 to 100: Bed bound or exaggerating");
                }
            }

            //Neck Disability
            if (DTO.NeckDisability != null)
            {
                if (DTO.NeckDisability.neck_1_text != null)
                {
                    NeckDisabilityData.Add("Pain Intensity", DTO.NeckDisability.neck_1_text);
                }
                if (DTO.NeckDisability.neck_2_text != null)
                {
                    NeckDisabilityData.Add("Personal Care (Washing, Dressing, etc.)", DTO.NeckDisability.neck_2_text);
                }
                if (DTO.NeckDisability.neck_3_text != null)
                {
                    NeckDisabilityData.Add("Lifting", DTO.NeckDisability.neck_3_text);
                }
                if (DTO.NeckDisability.neck_4_text != null)
                {
                    NeckDisabilityData.Add("Reading", DTO.NeckDisability.neck_4_text);
                }
                if (DTO.NeckDisability.neck_5_text != null)
                {
                    NeckDisabilityData.Add("Headaches", DTO.NeckDisability.neck_5_text);
                }
                if (DTO.NeckDisability.neck_6_text != null)
                {
                    NeckDisabilityData.Add("Concentration", DTO.NeckDisability.neck_6_text);
                }
                if (DTO.NeckDisability.neck_7_text != null)
                {
                    NeckDisabilityData.Add("Work", DTO.NeckDisability.neck_7_text);
                }
                if (DTO.NeckDisability.neck_8_text != null)
                {
                    NeckDisabilityData.Add("Driving", DTO.NeckDisability.neck_8_text);
                }
                if (DTO.NeckDisability.neck_9_text != null)
                {
                    NeckDisabilityData.Add("Sleeping", DTO.NeckDisability.neck_9_text);
                }
                if (DTO.NeckDisability.neck_10_text != null)
                {
                    NeckDisabilityData.Add("Recreation", DTO.NeckDisability.neck_10_text);
                }
                // Same rule as Oswestry: a score of zero or more adds the score row and the neck
                // questionnaire's legend.
                if (DTO.NeckDisability.neck_score >= 0)
                {
                    NeckDisabilityData.Add("****** SCORE ******", DTO.NeckDisability.neck_score.ToString());
                }
                if (DTO.NeckDisability.neck_score >= 0)
                {
                    NeckDisabilityData.Add("SCORE Meaning", "0 to 4: No disability" + Environment.NewLine + "5 to 14: Mild disability" + Environment.NewLine + "15 to 24: Moderate disablity" + Environment.NewLine + "25 to 34: Severe Disability" + Environment.NewLine + "> 35: Complete disability");
                }
            }

            //Roland-Morris
            if (DTO.RolandMorris != null)
            {
                // Responses are listed one per line in a single cell. Both rows are added whenever
                // the response list exists; an empty list still adds them, leaving the responses
                // cell empty.
                if (DTO.RolandMorris.rolandmorrisText != null)
                {
                    MySelection = "";
                    foreach (string cond in DTO.RolandMorris.rolandmorrisText)
                    {
                        if (MySelection == "")
                        {
                            MySelection = cond;
                        }
                        else
                        {
                            MySelection = MySelection + Environment.NewLine + cond;
                        }
                    }
                    RolandMorrisData.Add("Responses", MySelection);
                    // The score is shown with " out of 24" appended and, unlike the other
                    // questionnaires, without any range check.
                    RolandMorrisData.Add("****** SCORE ******", DTO.RolandMorris.roland_score.ToString() + " out of 24");
                }
            }

            //Pain Disability
            if (DTO.PainDisability != null)
            {
                // Each non-empty answer becomes a row holding the question text and, on a second
                // line, its score. The stored value carries its own field name as a prefix, which
                // Replace removes, so "pdq_1_score7" shows as "Score: 7".
                if (DTO.PainDisability.pdq_1_score != null)
                {
                    if (DTO.PainDisability.pdq_1_score != "")
                    {
                        PainDisabilityData.Add("Question 1.", "Does your pain interfere with your normal work inside and outside the home?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_1_score.Replace("pdq_1_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_2_score != null)
                {
                    if (DTO.PainDisability.pdq_2_score != "")
                    {
                        PainDisabilityData.Add("Question 2.", "Does your pain interfere with personal care (such as washing, dressing, etc.)?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_2_score.Replace("pdq_2_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_3_score != null)
                {
                    if (DTO.PainDisability.pdq_3_score != "")
                    {
                        PainDisabilityData.Add("Question 3.", "Does your pain interfere with your traveling?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_3_score.Replace("pdq_3_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_4_score != null)
                {
                    if (DTO.PainDisability.pdq_4_score != "")
                    {
                        PainDisabilityData.Add("Question 4.", "Does your pain affect your ability to sit or stand?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_4_score.Replace("pdq_4_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_5_score != null)
                {
                    if (DTO.PainDisability.pdq_5_score != "")
                    {
                        PainDisabilityData.Add("Question 5.", "Does your pain affect your ability to lift overhead, grasp objects, or reach for things?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_5_score.Replace("pdq_5_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_6_score != null)
                {
                    if (DTO.PainDisability.pdq_6_score != "")
                    {
                        PainDisabilityData.Add("Question 6.", "Does your pain affect your ability to lift objects off the floor, bend, stoop, or squat?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_6_score.Replace("pdq_6_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_7_score != null)
                {
                    if (DTO.PainDisability.pdq_7_score != "")
                    {
                        PainDisabilityData.Add("Question 7.", "Does your pain affect your ability to walk or run?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_7_score.Replace("pdq_7_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_8_score != null)
                {
                    if (DTO.PainDisability.pdq_8_score != "")
                    {
                        PainDisabilityData.Add("Question 8.", "Has your income declined since your pain began?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_8_score.Replace("pdq_8_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_9_score != null)
                {
                    if (DTO.PainDisability.pdq_9_score != "")
                    {
                        PainDisabilityData.Add("Question 9.", "Do you have to take pain medication every day to control your pain?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_9_score.Replace("pdq_9_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_10_score != null)
                {
                    if (DTO.PainDisability.pdq_10_score != "")
                    {
                        PainDisabilityData.Add("Question 10.", "Does your pain force your to see doctors much more often than before your pain began?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_10_score.Replace("pdq_10_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_11_score != null)
                {
                    if (DTO.PainDisability.pdq_11_score != "")
                    {
                        PainDisabilityData.Add("Question 11.", "Does your pain interfere with your ability to see the people who are important to you as much as you would like?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_11_score.Replace("pdq_11_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_12_score != null)
                {
                    if (DTO.PainDisability.pdq_12_score != "")
                    {
                        PainDisabilityData.Add("Question 12.", "Does your pain interfere with recreational activities and hobbies that are important to you?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_12_score.Replace("pdq_12_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_13_score != null)
                {
                    if (DTO.PainDisability.pdq_13_score != "")
                    {
                        PainDisabilityData.Add("Question 13.", "Do you need the help of your family and friends to complete everyday tasks (including both work outside the home and housework) because of your pain?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_13_score.Replace("pdq_13_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_14_score != null)
                {
                    if (DTO.PainDisability.pdq_14_score != "")
                    {
                        PainDisabilityData.Add("Question 14.", "Do you now feel more depressed, tense, or anxious than before your pain began?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_14_score.Replace("pdq_14_score", ""));
                    }
                }
                if (DTO.PainDisability.pdq_15_score != null)
                {
                    if (DTO.PainDisability.pdq_15_score != "")
                    {
                        PainDisabilityData.Add("Question 15.", "Are there emotional problems caused by your pain that interfere with your family, social and or work activities?" + Environment.NewLine + "Score: " + DTO.PainDisability.pdq_15_score.Replace("pdq_15_score", ""));
                    }
                }
                // Same score-and-legend rule as the other questionnaires: a negative score omits
                // both rows.
                if (DTO.PainDisability.pdq_score >= 0)
                {
                    PainDisabilityData.Add("****** SCORE ******", DTO.PainDisability.pdq_score.ToString());
                }
                if (DTO.PainDisability.pdq_score >= 0)
                {
                    PainDisabilityData.Add("SCORE Meaning", "0: No disability" + Environment.NewLine + "1 to 70: Mild disability" + Environment.NewLine + "71 to 100: Moderate disablity" + Environment.NewLine + "101 to 130: Severe disability" + Environment.NewLine + "131 to 150: Extreme disability");
                }
            }

            //CustomQuestions
            if (DTO.CustomQuestions != null)
            {
                // For each of the fifteen custom questions, a single answer wins over an answer
                // list. A list is joined with ", " after dropping entries equal to the string
                // "null", and it yields no row if nothing remains. The question text is the row
                // title, so a null text, or two questions with the same text, make Add throw.
                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer1 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText1, DTO.CustomQuestions.QAnswer1);
                }
                else if (DTO.CustomQuestions.QAnswerList1 != null)
                {
                    // For example, the list {"A", "null", "B"} gives the row value "A, B".
                    foreach (string answer in DTO.CustomQuestions.QAnswerList1)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText1, MySelection1);

                }

                // Reset before each question so answers never carry over; the same block repeats
                // for questions 2 through 15.
                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer2 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText2, DTO.CustomQuestions.QAnswer2);
                }
                else if (DTO.CustomQuestions.QAnswerList2 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList2)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText2, MySelection1);

                }

                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer3 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText3, DTO.CustomQuestions.QAnswer3);
                }
                else if (DTO.CustomQuestions.QAnswerList3 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList3)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText3, MySelection1);

                }


                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer4 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText4, DTO.CustomQuestions.QAnswer4);
                }
                else if (DTO.CustomQuestions.QAnswerList4 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList4)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText4, MySelection1);

                }


                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer5 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText5, DTO.CustomQuestions.QAnswer5);
                }
                else if (DTO.CustomQuestions.QAnswerList5 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList5)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText5, MySelection1);

                }


                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer6 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText6, DTO.CustomQuestions.QAnswer6);
                }
                else if (DTO.CustomQuestions.QAnswerList6 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList6)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText6, MySelection1);

                }


                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer7 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText7, DTO.CustomQuestions.QAnswer7);
                }
                else if (DTO.CustomQuestions.QAnswerList7 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList7)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText7, MySelection1);

                }


                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer8 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText8, DTO.CustomQuestions.QAnswer8);
                }
                else if (DTO.CustomQuestions.QAnswerList8 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList8)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText8, MySelection1);

                }


                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer9 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText9, DTO.CustomQuestions.QAnswer9);
                }
                else if (DTO.CustomQuestions.QAnswerList9 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList9)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText9, MySelection1);

                }


                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer10 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText10, DTO.CustomQuestions.QAnswer10);
                }
                else if (DTO.CustomQuestions.QAnswerList10 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList10)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText10, MySelection1);

                }


                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer11 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText11, DTO.CustomQuestions.QAnswer11);
                }
                else if (DTO.CustomQuestions.QAnswerList11 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList11)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText11, MySelection1);

                }


                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer12 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText12, DTO.CustomQuestions.QAnswer12);
                }
                else if (DTO.CustomQuestions.QAnswerList12 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList12)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText12, MySelection1);

                }


                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer13 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText13, DTO.CustomQuestions.QAnswer13);
                }
                else if (DTO.CustomQuestions.QAnswerList13 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList13)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText13, MySelection1);

                }


                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer14 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText14, DTO.CustomQuestions.QAnswer14);
                }
                else if (DTO.CustomQuestions.QAnswerList14 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList14)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText14, MySelection1);

                }


                MySelection1 = "";
                if (DTO.CustomQuestions.QAnswer15 != null)
                {
                    CustomQuestionsData.Add(DTO.CustomQuestions.QText15, DTO.CustomQuestions.QAnswer15);
                }
                else if (DTO.CustomQuestions.QAnswerList15 != null)
                {
                    foreach (string answer in DTO.CustomQuestions.QAnswerList15)
                    {
                        if (answer != "null")
                        {
                            if (MySelection1 != "")
                            {
                                MySelection1 += ", ";
                            }
                            MySelection1 += answer;
                        }
                    }
                    if (MySelection1 != "") CustomQuestionsData.Add(DTO.CustomQuestions.QText15, MySelection1);

                }
            }
        }
        /// <summary>
        /// Walks SectionContent in order and merges consecutive entries into rows. Each value
        /// splits on "~" into group, type and item. A run of entries with the same type becomes one
        /// indented row, titled by the type, whose cell lists the items joined by ", ". A group
        /// label row is drawn before the first run and whenever the group changes at a type change.
        /// For "Upper~Reach~Overhead", "Upper~Reach~Side", "Lower~Walk~Stairs" the output is: label
        /// Upper, row Reach with "Overhead, Side", label Lower, row Walk with "Stairs".
        /// </summary>
        private RectangleF RenderFunctionalLimits(RectangleF rc, RectangleF rcPage, string SectionHeader, Dictionary<string, string> SectionContent)
        {
            Font font = new Font("Arial", 14, FontStyle.Bold); //use this for header font
            Font tableFont = new Font("Arial", 10);

            string[] interim = null;
            // Splitting with a string array makes the whole "~" the separator, and
            // StringSplitOptions.None keeps empty parts. A value with fewer than three parts makes
            // interim[1] or interim[2] throw.
            string[] splitter = { "~" };
            string functionalType = "";
            string preFunctionalType = "";
            string currType = "";
            string preType = "";
            string data = "";
            bool bFirst = true;
            // Holds at most one pending row, keyed by its type, so each RenderTableRow call draws
            // exactly that row. It is cleared after each flush.
            Dictionary<string, string> functionalTable = new Dictionary<string, string>();
            // The section header is drawn once here; RenderTableRow and
            // RenderTableSectionHeaderRow redraw it after any page break.
            rc = RenderTableHeader(font, rc, SectionHeader, rcPage);
            foreach (var item in SectionContent)
            {
                if (item.Value != null)
                {
                    // A null value sets interim to null, so the entry neither starts nor extends a
                    // row.
                    interim = item.Value.Split(splitter, StringSplitOptions.None);
                }
                else
                {
                    interim = null;
                }

                if (interim != null)
                {

                    functionalType = interim[0];
                    currType = interim[1];

                    // On the first entry the group label is drawn before anything else, because
                    // there is no previous group to compare with.
                    if (bFirst == true)//only use this for the first iteration
                    {
                        rc = RenderTableSectionHeaderRow(tableFont, font, rcPage, rc, functionalType, SectionHeader);
                    }

                    // A type change flushes the items gathered so far as one row under the
                    // previous type. Passing true indents that title under its group label. A new
                    // group label follows only when the group also changed, so each label sits
                    // after the row that closes the previous group.
                    if ((bFirst == false) && (currType != preType))
                    {
                        functionalTable.Add(preType, data);
                        rc = RenderTableRow(tableFont, font, rcPage, rc, functionalTable, SectionHeader, true);
                        functionalTable.Clear();
                        data = "";

                        if (functionalType != preFunctionalType)
                        {
                            rc = RenderTableSectionHeaderRow(tableFont, font, rcPage, rc,
                                functionalType, SectionHeader);
                        }
                    }

                    // Items of the current type accumulate as a comma-separated list; the first
                    // item has no leading separator.
                    if (data != "")
                    {
                        data = data + ", ";
                    }

                    data = data + interim[2];
                    preType = currType;
                    preFunctionalType = functionalType;
                    bFirst = false;
                }
            }
            // After the loop the last run is still pending and is flushed here. When no entry
            // had a value, bFirst stays true and no row is drawn.
            if (bFirst == false)
            {
                functionalTable.Add(preType, data);
                rc = RenderTableRow(tableFont, font, rcPage, rc, functionalTable, SectionHeader, true);
            }
            return rc;
        }
    }
   
    
}
