/*
 * Carries two results side by side: a list of XML nodes and a data table.
 */
using System.Data;
using System.Xml;

namespace TalreNex.Model
{
    public class ImportResponse
    {
        public XmlNodeList Patients { get; set; }
        public DataTable DataTablePatient { get; set; }
    }
}
