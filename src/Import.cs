/*
 * Fills placeholder tags in the active Word document with patient data fetched from the
 * transcription server. The ribbon click reads the account and patient numbers from bracketed tag
 * blocks and asks the server for matching records. A single match is used directly; with several,
 * the user picks one in FormPatientResult on a separate STA thread. ReplaceImportedData then fills
 * each header and footer tag, inserts the body transcript file, clears the ### block and posts a
 * stats update. GetTagValue is the shared reader of [tag]...[/tag] blocks, and the address
 * builders and placeholder expansion all rely on it.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using TalreNex.Model;

namespace TalreNex
{
    public partial class Import
    {
        #region Variables
        /// <summary>
        /// Set from the acc and pid blocks on each Import click; Patid is also the value written
        /// for the PATIENTNO tag.
        /// </summary>
        protected string Hosid { get; set; }
        protected string Patid { get; set; }
        #endregion 

        /// <summary>
        /// Server root for the patient query, the stats post and the body file, taken from
        /// TALRENEX_BASE_ADDRESS, with a built-in default when that variable is unset.
        /// </summary>
        protected readonly string baseAddress = Environment.GetEnvironmentVariable("TALRENEX_BASE_ADDRESS") ?? "https://transcripts.example";
        #region Event Handler
        private void Import_Load(object sender, Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs e)
        {

        }
        #endregion
        #region Methods
        /// <summary>
        /// Returns the trimmed text between the first [tag] and the first [/tag]. With clear false
        /// the range lies inside the markers, so [pid] 42 [/pid] yields 42. With clear true the
        /// range spans both markers and is blanked, and what remains is returned. A missing opening
        /// marker leaves its position at 0, the document start; if neither marker is found the
        /// range is empty and the result is an empty string.
        /// </summary>
        private string GetTagValue(ref Microsoft.Office.Interop.Word.Document doc, string tag, bool clear = false)
        {
            #region Start Pin Point
            Range myWordDocRange = doc.Content;
            // A successful Find redefines the range to the matched text, so End falls just after
            // the opening marker and Start sits on its first bracket.
            myWordDocRange.Find.Execute(FindText: "[" + tag + "]", Forward: true);
            int lPos = 0;
            if (myWordDocRange.Find.Found)
            {
                lPos = (!clear) ? myWordDocRange.End : myWordDocRange.Start;
            }
            #endregion

            #region End Pin Point
            int lEnd = 0;
            // Reset to the whole document so the closing search starts from the top and not from
            // inside the opening match.
            myWordDocRange = doc.Content;
            myWordDocRange.Find.Execute(FindText: "[/" + tag + "]", Forward: true);
            if (myWordDocRange.Find.Found)
            {
                lEnd = (!clear) ? myWordDocRange.Start : myWordDocRange.End;
            }
            #endregion

            Range myRange = doc.Range(start: lPos, end: lEnd);
            if (clear)
            {
                myRange.Text = string.Empty;
            }
            return (myRange.Text ?? "").Trim();
        }
        /// <summary>
        /// Deletes the first [tag] block, both markers included, as GetTagValue does with clear
        /// set; ReplaceImportedData uses it for the ### block.
        /// </summary>
        public string ClearTag(ref Microsoft.Office.Interop.Word.Document doc, string tag)
        {
            #region Start Pin Point
            Range myWordDocRange = doc.Content;
            myWordDocRange.Find.Execute(FindText: "[" + tag + "]", Forward: true);
            int lPos = 0;
            if (myWordDocRange.Find.Found)
            {
                lPos = myWordDocRange.Start;
            }
            #endregion

            #region End Pin Point
            int lEnd = 0;
            myWordDocRange = doc.Content;
            myWordDocRange.Find.Execute(FindText: "[/" + tag + "]", Forward: true);
            if (myWordDocRange.Find.Found)
            {
                lEnd = myWordDocRange.End;
            }
            #endregion

            Range myRange = doc.Range(start: lPos, end: lEnd);
            myRange.Text = string.Empty;

            return (myRange.Text ?? "").Trim();
        }


        /// <summary>
        /// Replaces the first [tag] marker with text for that tag. For most tags the text is the
        /// patient node's child element of the same name, with GP and patient placeholders inside
        /// it expanded from tag blocks still in the document. PATIENTNO uses Patid, PATIENTADDRESS
        /// uses the patient address, and BODYTEXT inserts the transcript file. Nothing changes if
        /// the marker is absent.
        /// </summary>
        private void FindAndReplace(ref Microsoft.Office.Interop.Word.Document doc, string tag, ref XmlNode patientNode)
        {
            Range rngFind = doc.Content;
            string replaceText = "";

            rngFind.Find.Execute(FindText: "[" + tag + "]", Forward: true);
            if (rngFind.Find.Found)
            {
                rngFind.Select();
                // If the node has no child element for this tag, replaceText stays empty and the
                // marker is simply removed.
                if (tag != "PATIENTNO" && patientNode.SelectSingleNode(tag) != null)
                    replaceText = (patientNode.SelectSingleNode(tag).InnerText ?? "").Trim();

                // The gad and pad blocks hold a ready-made address, and when present they win over
                // addresses built from the line tags. These reads do not edit the document, so
                // rngFind still covers the marker.
                string gpAddressVertical = (GetTagValue(ref doc, "gad") ?? "").Trim();
                string ptAddressVertical = (GetTagValue(ref doc, "pad") ?? "").Trim();

                switch (tag)
                {
                    case "PATIENTNO":
                        replaceText = Patid;
                        break;
                    case "PATIENTADDRESS":
                        {
                            // With no pad block, the address is built on one line and separated by
                            // commas.
                            if (ptAddressVertical != "")
                            {
                                replaceText = ptAddressVertical;
                            }
                            else
                            {
                                replaceText = PatientAddress(ref doc, false, true);
                            }
                        }
                        break;
                    case "BODYTEXT":
                        // Inserts the transcript file at the first [BODYTEXT] marker, found by a
                        // new search of the whole document.
                        ReplaceBodyText(ref doc, patientNode.SelectSingleNode("cliID").InnerText, patientNode.SelectSingleNode("traName").InnerText);
                        break;
                    default:
                        // Placeholders in the server text are expanded in both upper and lower
                        // case. Each pair, such as [GPAS] and [GPAM], gets the one-line and
                        // multi-line GP address, or the gad block for both. Every placeholder ends
                        // with its closing bracket, so replacing [PT] leaves [PTAS] intact.
                        replaceText = replaceText.Replace("[GP]", GetTagValue(ref doc, "gmp"));
                        if (gpAddressVertical != "")
                        {
                            replaceText = replaceText.Replace("[GPAS]", gpAddressVertical);
                            replaceText = replaceText.Replace("[GPAM]", gpAddressVertical);
                        }
                        else
                        {
                            replaceText = replaceText.Replace("[GPAS]", GPAAddress(ref doc, false, true));
                            replaceText = replaceText.Replace("[GPAM]", GPAAddress(ref doc, false, false));
                        }
                        replaceText = replaceText.Replace("[PT]", GetTagValue(ref doc, "ptn"));


                        if (ptAddressVertical != "")
                        {
                            replaceText = replaceText.Replace("[PTAS]", ptAddressVertical);
                            replaceText = replaceText.Replace("[PTAM]", ptAddressVertical);
                        }
                        else
                        {
                            replaceText = replaceText.Replace("[PTAS]", PatientAddress(ref doc, false, true));
                            replaceText = replaceText.Replace("[PTAM]", PatientAddress(ref doc, false, false));
                        }
                        replaceText = replaceText.Replace("[gp]", GetTagValue(ref doc, "gmp"));
                        if (gpAddressVertical != "")
                        {
                            replaceText = replaceText.Replace("[gpas]", gpAddressVertical);
                            replaceText = replaceText.Replace("[gpam]", gpAddressVertical);
                        }
                        else
                        {
                            replaceText = replaceText.Replace("[gpas]", GPAAddress(ref doc, false, true));
                            replaceText = replaceText.Replace("[gpam]", GPAAddress(ref doc, false, false));
                        }

                        replaceText = replaceText.Replace("[pt]", GetTagValue(ref doc, "ptn"));

                        if (ptAddressVertical != "")
                        {
                            replaceText = replaceText.Replace("[ptas]", ptAddressVertical);
                            replaceText = replaceText.Replace("[ptam]", ptAddressVertical);
                        }
                        else
                        {
                            replaceText = replaceText.Replace("[ptas]", PatientAddress(ref doc, false, true));
                            replaceText = replaceText.Replace("[ptam]", PatientAddress(ref doc, false, false));
                        }
                        break;
                }
                // Overwrites the found marker with the final text; an empty string just removes
                // it.
                rngFind.Text = replaceText;
            }
        }

        /// <summary>
        /// Finds the first [BODYTEXT] marker and has Word insert the file at base address
        /// /data/cliID/transcriptions/traName there. Here traName keeps its extension, unlike the
        /// .htm preview path in FormPatientResult. ConfirmConversions false skips Word's file
        /// conversion prompt.
        /// </summary>
        private void ReplaceBodyText(ref Microsoft.Office.Interop.Word.Document doc, string cliID, string traName)
        {
            Range rngFind = doc.Content;
            rngFind.Find.Execute(FindText: "[BODYTEXT]",
                        Forward: true);
            if (rngFind.Find.Found)
            {
                rngFind.Select();
                rngFind.InsertFile(baseAddress + "/data/" + cliID + "/transcriptions/" + traName, ConfirmConversions: false);
            }
        }

        /// <summary>
        /// Posts the transcription id to the patinfo endpoint, with patid and hosid sent as 0 and
        /// the typist fields empty. It blocks until the request completes and does not read the
        /// response.
        /// </summary>
        private void UpdateServerStats(string traId)
        {
            using (var httpClient = new HttpClient())
            {
                httpClient.Timeout = TimeSpan.FromMinutes(1);
                httpClient.BaseAddress = new Uri(baseAddress);
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));
                httpClient.PostAsync(
                    "/ajax/patinfo.aspx?" +
                    "isLoglnwh=1&" +
                    "patid=0&hosid=0&" +
                    "traID=" + traId +
                    "&typistIni=&typistCode=&termCode", null).Wait();
            }
        }

        /// <summary>
        /// Both the acc and pid blocks must hold text before any request is made; otherwise the
        /// user is told and nothing is changed.
        /// </summary>
        private async void Btn_Import_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            Microsoft.Office.Interop.Word.Document doc = Globals.ThisAddIn.Application.ActiveDocument;
            Hosid = GetTagValue(ref doc, "acc");
            Patid = GetTagValue(ref doc, "pid");

            if (string.IsNullOrEmpty(Patid) || string.IsNullOrEmpty(Hosid))
            {
                MessageBox.Show("Unable to read patient # and/or account #.", "Unable to proceed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            try
            {
                using (var httpClient = new HttpClient())
                {
                    try
                    {
                        httpClient.Timeout = TimeSpan.FromMinutes(1);
                        httpClient.BaseAddress = new Uri(baseAddress);
                        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));
                        // traid=0 queries by patient and account only. The reply is parsed as XML
                        // whose /Patients/PatientInfo nodes are the candidate records.
                        var result = await httpClient.GetAsync("/ajax/patinfo.aspx?patid=" + Patid + "&hosid=" + Hosid + "&traid=0");
                        var content = await result.Content.ReadAsStringAsync();
                        var xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(content);
                        var patients = xmlDocument.DocumentElement.SelectNodes("/Patients/PatientInfo");

                        if (patients.Count > 0)
                        {
                            #region Single Record
                            if (patients.Count == 1)
                            {
                                try
                                {

                                    XmlNode patientInfo = patients[0];
                                    ReplaceImportedData(ref doc, ref patientInfo);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message, "Something went wrong", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                                }
                            }
                            #endregion
                            #region Multiple Records
                            else
                            {
                                // The table is built from the node list in the same order, so a
                                // grid row index maps back to its node.
                                var dtPatient = GetDataTable(ref patients);
                                var importResponse = new ImportResponse { Patients = patients, DataTablePatient = dtPatient };
                                // The dialog runs on its own STA thread, which WinForms dialogs
                                // and the WebBrowser control need. The click handler returns as
                                // soon as the thread starts, and the document is updated from that
                                // thread after OK.
                                Thread patientResultThread = new Thread(() =>
                                {

                                    try
                                    {
                                        FormPatientResult frmPatientResult = new FormPatientResult
                                        {
                                            DTPatient = importResponse.DataTablePatient,
                                            PatientxmlNodeList = importResponse.Patients
                                        };

                                        frmPatientResult.Activate();
                                        frmPatientResult.ShowDialog();

                                        // Cancel leaves the document unchanged; OK with no
                                        // selection only shows a message.
                                        if (frmPatientResult.DialogResult == DialogResult.OK)
                                        {
                                            var selectedNode = frmPatientResult.XmlNodeSelected;
                                            if (selectedNode != null)
                                            {
                                                ReplaceImportedData(ref doc, ref selectedNode);
                                            }
                                            else
                                            {
                                                MessageBox.Show("No record found.");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    }
                                });
                                patientResultThread.SetApartmentState(ApartmentState.STA);
                                patientResultThread.Start();


                            }
                            #endregion
                        }
                        else
                        {
                            MessageBox.Show("No patient '" + Patid + "' record found in response.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch (TimeoutException)
                    {
                        // Errors from the request, from XML parsing or from a single-record
                        // replacement are shown in a message box and not passed back to Word.
                        MessageBox.Show("Something went wrong. Try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }

        }
        #region Helper Methods
        /// <summary>
        /// Builds one display row per node, in node order. Each node needs traID, dicClinicDate,
        /// DICTATORFLNAME, traNTS and traDigitallySigned children. If one is missing,
        /// SelectSingleNode returns null and reading InnerText throws.
        /// </summary>
        private DataTable GetDataTable(ref XmlNodeList patients)
        {
            DataTable dtPatients = new DataTable();
            dtPatients.Columns.Add("Document #", typeof(string));
            dtPatients.Columns.Add("Clinic Date", typeof(string));
            dtPatients.Columns.Add("Dictator", typeof(string));
            dtPatients.Columns.Add("Note to Secretary", typeof(string));
            dtPatients.Columns.Add("Approved", typeof(string));

            for (int row = 0; row < patients.Count; row++)
            {
                DataRow dr = dtPatients.NewRow();
                dr["Document #"] = patients[row].SelectSingleNode("traID").InnerText;
                dr["Clinic Date"] = patients[row].SelectSingleNode("dicClinicDate").InnerText;
                dr["Dictator"] = patients[row].SelectSingleNode("DICTATORFLNAME").InnerText;
                dr["Note to Secretary"] = patients[row].SelectSingleNode("traNTS").InnerText;

                // Case-insensitive: True or true shows Yes, and any other text shows No.
                dr["Approved"] = (patients[row].SelectSingleNode("traDigitallySigned").InnerText ?? "").ToLower() == "true" ? "Yes" : "No";
                dtPatients.Rows.Add(dr);
            }
            return dtPatients;
        }



        /// <summary>
        /// Applies one chosen record in this order: header and footer tags, then the body file,
        /// then clearing the ### block, and last the server stats post.
        /// </summary>
        private void ReplaceImportedData(ref Microsoft.Office.Interop.Word.Document doc, ref XmlNode patientInfo)
        {
            #region Find and Replace Header and Replace Footer


            FindAndReplace(ref doc, "PATIENTNO", ref patientInfo);

            FindAndReplace(ref doc, "RECIPIENTADDRESS", ref patientInfo);

            FindAndReplace(ref doc, "DEARLINE", ref patientInfo);
            FindAndReplace(ref doc, "PATIENTADDRESS", ref patientInfo);

            FindAndReplace(ref doc, "DICTATORNAME", ref patientInfo);



            FindAndReplace(ref doc, "DICTATORSIGNATURE", ref patientInfo);
            FindAndReplace(ref doc, "FOOTERBLOCK", ref patientInfo);
            #endregion

            #region Replace Body Text
            ReplaceBodyText(ref doc, patientInfo.SelectSingleNode("cliID").InnerText, patientInfo.SelectSingleNode("traName").InnerText);
            #endregion

            #region clear ### Tag
            ClearTag(ref doc, "###");

            #endregion

            #region Update Server for Stats
            // Reached only if every document edit above succeeded, because an exception ends the
            // sequence before this post.
            UpdateServerStats(patientInfo.SelectSingleNode("traID").InnerText);
            #endregion
        }
        /// <summary>
        /// Builds the patient address from tag blocks pd1 to pd5 and ppc, skipping blank lines;
        /// complete adds the ptn name block first. Horizontal joins all parts with commas, so L1,
        /// an empty line, L3 and postcode P give L1, L3, P. Otherwise each line goes on its own row
        /// and P is appended to the last row after a space, giving L1 then L3 P.
        /// </summary>
        private string PatientAddress(ref Microsoft.Office.Interop.Word.Document doc, bool complete, bool horizontal)
        {
            var lines = new System.Collections.Generic.List<string>();
            string address = null;

            if (complete)
            {
                lines.Add(GetTagValue(ref doc, "ptn"));
            }
            lines.Add(GetTagValue(ref doc, "pd1"));
            lines.Add(GetTagValue(ref doc, "pd2"));
            lines.Add(GetTagValue(ref doc, "pd3"));
            lines.Add(GetTagValue(ref doc, "pd4"));
            lines.Add(GetTagValue(ref doc, "pd5"));

            if (horizontal)
            {
                lines.Add(GetTagValue(ref doc, "ppc"));
                address = string.Join(", ", lines.Where(w => (w ?? "").Trim() != ""));
            }
            else
            {
                string ppc = (GetTagValue(ref doc, "ppc") ?? "").Trim();
                address = string.Join(Environment.NewLine, lines.Where(w => (w ?? "").Trim() != ""));
                if (ppc != "")
                {
                    address += " " + ppc;
                }
            }

            return address;
        }

        /// <summary>
        /// Same layout rules as PatientAddress, but for the GP: name block gmp, four lines gd1 to
        /// gd4 and postcode gpc.
        /// </summary>
        private string GPAAddress(ref Microsoft.Office.Interop.Word.Document doc, bool complete, bool horizontal)
        {
            var lines = new System.Collections.Generic.List<string>();
            string address = null;

            if (complete)
            {
                lines.Add(GetTagValue(ref doc, "gmp"));
            }
            lines.Add(GetTagValue(ref doc, "gd1"));
            lines.Add(GetTagValue(ref doc, "gd2"));
            lines.Add(GetTagValue(ref doc, "gd3"));
            lines.Add(GetTagValue(ref doc, "gd4"));


            if (horizontal)
            {
                lines.Add(GetTagValue(ref doc, "gpc"));
                address = string.Join(", ", lines.Where(w => (w ?? "").Trim() != ""));
            }
            else
            {
                string gpc = (GetTagValue(ref doc, "gpc") ?? "").Trim();
                address = string.Join(Environment.NewLine, lines.Where(w => (w ?? "").Trim() != ""));
                if (gpc != "")
                {
                    address += " " + gpc;
                }
            }
            return address;
        }
        #endregion
        #endregion

    }
}
