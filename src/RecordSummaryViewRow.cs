/*
 * A DataGridView row that also carries a file name and the record summary data it was built from.
 */
using System.Windows.Forms;
using MyTestOpenCV3.Dungeons;
using static MyTestOpenCV3.RecordListForm.RecordSummary;

namespace MyTestOpenCV3
{
    public class RecordSummaryViewRow : DataGridViewRow
    {
        public string filename;
        public RecordSummaryData src;
    }
}
