/*
 * Shows a read-only grid of candidate patient records and previews the selected record's
 * transcript in the embedded browser. The caller sets the table and the matching XML node list
 * before showing the dialog. The grid binds to the table when the form is shown, and each
 * selection change records the matching node, which the caller reads after OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace TalreNex
{
    public partial class FormPatientResult : Form
    {
        #region Variables
        /// <summary>
        /// Row i of this table must match node i of PatientxmlNodeList, because the selection
        /// handler maps a grid row to a node by that index.
        /// </summary>
        public DataTable DTPatient { get; set; }
        public XmlNodeList PatientxmlNodeList { get; set; }
        public XmlNode XmlNodeSelected { get; private set; }

        public readonly string baseAddress = Environment.GetEnvironmentVariable("TALRENEX_BASE_ADDRESS") ?? "https://transcripts.example";
        #endregion Variables


        #region C'tor
        public FormPatientResult()
        {
            InitializeComponent();
        }
        #endregion C'tor

        #region Event Handler
        private void FormPatientResult_Shown(object sender, EventArgs e)
        {
            dataPatientGridView.DataSource = DTPatient;
        }
        private void dataPatientGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (dataPatientGridView.SelectedCells.Count > 0)
            {
                int selectedrowindex = DTPatient.Rows.IndexOf(((DataRowView)dataPatientGridView.SelectedCells[0].OwningRow.DataBoundItem).Row);

                XmlNodeSelected = PatientxmlNodeList[selectedrowindex];

                string cliId = PatientxmlNodeList[selectedrowindex].SelectSingleNode("cliID").InnerText;
                string traName = PatientxmlNodeList[selectedrowindex].SelectSingleNode("traName").InnerText;
                // Drops only the last extension before .htm is appended: a.b.rtf becomes a.b, and
                // a name with no dot is kept whole.
                traName = traName.Substring(0, traName.LastIndexOf(".") < 0 ? traName.Length : traName.LastIndexOf("."));
                webBrowser.Url = new Uri(baseAddress + "/data/" + cliId + "/html/" + traName + ".htm");
            }
        }
        #endregion Event Handler
    }
}
