using System.Linq;
using System.Windows.Forms;
using Tools;

namespace GUI
{
    /// <summary>
    /// Shows the case of a part number: its name, PCB footprint and comment.
    /// </summary>
    public partial class InfoCase : UserControl
    {
        /// <summary>
        /// Gets the case found by the last Init.
        /// </summary>
        public string m_strCase
        {
            get { return m_lbCaseState.Text; }
            private set { m_lbCaseState.Text = value; }
        }

        public InfoCase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Looks up the case of the part number and its data. A part without case shows empty
        /// values.
        /// </summary>
        /// <param name="x_DataBase">The database to read.</param>
        /// <param name="x_strPartNumber">The part number.</param>
        public void Init(ManageDataBase x_DataBase, string x_strPartNumber)
        {
            RequestSimplifier l_RequestSimplifier = new RequestSimplifier(x_DataBase);

            m_strCase = l_RequestSimplifier.DataPartNumber(x_strPartNumber, "Case");
            m_lbPCBfpState.Text = l_RequestSimplifier.DataCase(m_strCase, "Allegro_PCB_Footprint");
            m_lbCommentState.Text = l_RequestSimplifier.DataCase(m_strCase, "Comment");
        }

        /// <summary>
        /// Puts the values right of the widest caption, then sizes the control to the labels it
        /// shows.
        /// </summary>
        public void AutoResize()
        {
            int l_iX = new int[] { m_lbCase.Right, m_lbPCBfp.Right, m_lbComment.Right }.Max();
            m_lbCaseState.Left = l_iX;
            m_lbPCBfpState.Left = l_iX;
            m_lbCommentState.Left = l_iX;
            Size = new System.Drawing.Size(new int[] { m_lbCaseState.Right, m_lbPCBfpState.Right, m_lbCommentState.Right }.Max(), m_lbCommentState.Bottom);
        }
    }
}
