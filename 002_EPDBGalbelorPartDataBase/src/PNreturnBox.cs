/*
 * Lets the user return parts of one part number: the form shows the quantity expected back, a
 * stock list for that part number and the DNs not yet sent for the PCB and MFG order. The
 * constructor stores this context, builds three button areas from caller-supplied parameters and
 * binds the stock list to the database. RefreshData then reloads the list and combo, EnableButtons
 * sets which buttons can be used, and RezizeComponent re-stacks the panels. UpdateStock writes the
 * result: it marks the BOMorder rows as returned, then either adds the quantity to the selected
 * stock row or inserts a new BOMorder line for the chosen DN.
 */
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tools;
using GUI;

namespace EPDB_GalbelorPartDataBase
{
    public partial class PNreturnBox : Tools.FormTemplate
    {
        /// <summary>
        /// Each area draws and sizes the buttons inside one designer panel; the index order of the
        /// bool arrays in EnableButtons follows the button order created here.
        /// </summary>
        CreateButtonArea m_BtnAreaTextBox;
        CreateButtonArea m_BtnAreaBottom;
        CreateButtonArea m_BtnAreaGroupBox;

        ManageDataBase m_ConnectedDataBase;
        /// <summary>
        /// Expected return quantity, shown in m_lbQtyExpected and used as the starting value of the
        /// returned-quantity box.
        /// </summary>
        int m_iPotRetMax;

        public string m_strReAffectDN
        {
            get { return m_CBDN.Text; }
            set { m_CBDN.Text = value; }
        }
        public string m_strStockID
        {
            // Empty when no stock row is selected, which UpdateStock checks before writing to the
            // stock table.
            get { return m_SqlListStock.GetData("ID"); }
        }

        MySQLRequestCreator m_RequestCreator;
        RequestSimplifier m_RequestSimplifier;

        string m_strDN;
        public string m_strCurrentPartNumber;
        string m_strCurrentPCB;
        string m_strMFGOrder;

        /// <summary>
        /// Only builds the layout; the database objects stay null, so RefreshData and UpdateStock
        /// need the full constructor.
        /// </summary>
        public PNreturnBox() : base()
        {
            InitializeComponent();
        }

        public PNreturnBox(ManageDataBase x_DataBase, SqlListParameters x_ParamsListStock, string x_strPartNumber, string x_strPCB, int x_iPotRetMax, string x_strDN, string x_strMFGOrder,
                                List<MainForm.STParamsButton> x_ParamsBtnTextBox, List<MainForm.STParamsButton> x_ParamsBtnBottom, List<MainForm.STParamsButton> x_ParamsBtnGroupBox)
        {
            InitializeComponent();

            m_strCurrentPartNumber = x_strPartNumber;
            m_strCurrentPCB = x_strPCB;
            m_ConnectedDataBase = x_DataBase;
            m_iPotRetMax = x_iPotRetMax;
            m_strDN = x_strDN;
            m_strMFGOrder = x_strMFGOrder;

            // Six buttons at three per column give two columns of 80-pixel buttons; the panel is
            // then resized to what the area reports so the layout matches the real button block.
            m_BtnAreaTextBox = new CreateButtonArea(m_PanelBtnTextBox);
            m_BtnAreaTextBox.m_iBtnPerCol = 3;
            m_BtnAreaTextBox.m_iHeightButton = 22;
            m_BtnAreaTextBox.m_PaddingVertical = 6;
            m_BtnAreaTextBox.m_iWidthButton = 80;
            // Buttons must exist before ChangeParameter applies the caller's settings to them.
            m_BtnAreaTextBox.CreateButton(6);
            m_BtnAreaTextBox.ChangeParameter(x_ParamsBtnTextBox);
            m_PanelBtnTextBox.Size = m_BtnAreaTextBox.GetSize();

            // Two buttons at one per column, so they sit side by side; the group-box area below is
            // built the same way.
            m_BtnAreaBottom = new CreateButtonArea(m_PanelBtnBottom);
            m_BtnAreaBottom.m_iBtnPerCol = 1;
            m_BtnAreaBottom.m_iHeightButton = 25;
            m_BtnAreaBottom.m_PaddingVertical = 0;
            m_BtnAreaBottom.m_iWidthButton = 120;
            m_BtnAreaBottom.CreateButton(2);
            m_BtnAreaBottom.ChangeParameter(x_ParamsBtnBottom);
            m_PanelBtnBottom.Size = m_BtnAreaBottom.GetSize();

            m_BtnAreaGroupBox = new CreateButtonArea(m_PanelBtnGroupBox);
            m_BtnAreaGroupBox.m_iBtnPerCol = 1;
            m_BtnAreaGroupBox.m_iHeightButton = 25;
            m_BtnAreaGroupBox.m_PaddingVertical = 0;
            m_BtnAreaGroupBox.m_iWidthButton = 120;
            m_BtnAreaGroupBox.CreateButton(2);
            m_BtnAreaGroupBox.ChangeParameter(x_ParamsBtnGroupBox);
            m_PanelBtnGroupBox.Size = m_BtnAreaGroupBox.GetSize();

            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
            m_RequestCreator = new MySQLRequestCreator();

            m_SqlListStock.m_ConnectedDataBase = m_ConnectedDataBase;
            // The "$CurrentPN" placeholder in the list parameters is replaced by the current part
            // number, so the stock query is tied to this part.
            m_SqlListStock.m_Params = Utils.ChangeSqlListParameters(x_ParamsListStock, InitDictionnaryWildChar()).SqlList;

            m_lbQtyExpected.Text = m_iPotRetMax.ToString();
            // Defaults to returning the full expected quantity.
            m_TBReturned.m_iValue = m_iPotRetMax;

            m_lbMFGorder.Text = m_RequestSimplifier.MFGOrderDN(m_CBDN.SelectedText);

            // A negative entry is reset to zero and selected, so the next keystrokes overwrite it.
            m_TBReturned.m_ActNegativeValue = () =>
            {
                m_TBReturned.m_iValue = 00;
                m_TBReturned.SelectAll();
            };

            // Choosing a DN updates the MFG order label and re-checks the group-box buttons, which
            // depend on whether a DN is chosen.
            m_CBDN.SelectedIndexChanged += (sender, e) =>
            {
                m_lbMFGorder.Text = m_RequestSimplifier.MFGOrderDN(m_CBDN.Text);
                EnableButtons();
            };
            
            RefreshData();
            // The form shows itself non-modally once its data is loaded.
            Show();
        }

        /// <summary>
        /// Maps each placeholder text to the value that replaces it in the list parameters.
        /// </summary>
        private Dictionary<string,string> InitDictionnaryWildChar()
        {
            Dictionary<string, string> dicReturnDic = new Dictionary<string,string>();
            dicReturnDic.Add("$CurrentPN", m_strCurrentPartNumber);

            return dicReturnDic;
        }
        public void RefreshData()
        {
            #region SqlList
            // The list is reloaded before the buttons are enabled, since EnableButtons reads its
            // row count.
            m_SqlListStock.RefreshData();
            m_SqlListStock.AdjustSize(new Size(Size.Width, 100));
            #endregion

            #region ComboBox
            m_CBDN.Items.Clear();
            // The blank first entry lets the user leave the DN unselected.
            m_CBDN.Items.Add("");
            m_CBDN.Items.AddRange(m_RequestSimplifier.GetDNNotSent(m_strCurrentPCB, m_strMFGOrder));
            m_CBDN.SelectedItem = 0;
            #endregion

            EnableButtons();
            RezizeComponent();
        }
        /// <summary>
        /// With an empty stock list the quantity box is disabled, only the second, third and sixth
        /// text-box buttons stay on, and only the first bottom button. Both group-box buttons
        /// follow the combo: blank text disables them, any DN enables them.
        /// </summary>
        private void EnableButtons()
        {
            if (m_SqlListStock.m_iTotRow <= 0)
            {
                m_TBReturned.Enabled = false;
                m_BtnAreaTextBox.EnableButton( new bool[] { false, true, true, false, false, true, } ); 
                m_BtnAreaBottom.EnableButton( new bool[] { true, false } );
            }
            else
            {
                m_TBReturned.Enabled = true;
                m_BtnAreaTextBox.EnableAllButton();
                m_BtnAreaBottom.EnableAllButton();
            }
            if (m_CBDN.Text == "")
                m_BtnAreaGroupBox.EnableButton( new bool[] { false, false } );
            else
                m_BtnAreaGroupBox.EnableButton( new bool[] { true, true } );
        }
        public void RezizeComponent()
        {
            // Each step uses positions set by the one before: the bottom panel goes right under
            // the list, and the group box goes under that panel.
            m_PanelBtnBottom.Location = new System.Drawing.Point(m_PanelBtnBottom.Location.X, m_SqlListStock.Location.Y + m_SqlListStock.Size.Height); //Align the m_PanelBtnBottom according to the Sqllist position.
            m_PanelBtnGroupBox.Location = new System.Drawing.Point(m_CBDN.Location.X + m_CBDN.Size.Width, m_PanelBtnGroupBox.Location.Y);

            m_GBBottom.Location = new System.Drawing.Point(m_GBBottom.Location.X, m_PanelBtnBottom.Location.Y + m_PanelBtnBottom.Size.Height);
            // Width reaches the right edge of the button panel; with the designer sizes the combo
            // ends at 223 + 103 = 326, so the width is 326 + 187 = 513. Height never drops below
            // the panel height.
            m_GBBottom.Size = new Size(m_PanelBtnGroupBox.Location.X + m_PanelBtnGroupBox.Size.Width, new[] { m_GBBottom.Size.Height, m_PanelBtnGroupBox.Size.Height }.Max());
        }
        /// <summary>
        /// Returns true only when a stock update or a new BOMorder line was sent.
        /// </summary>
        public bool UpdateStock(bool l_bSetInStock)
        {
            bool bReturn = false;
            int iReturnQty = m_TBReturned.m_iValue;
            int iCurrentStock;
            // With no stock row selected, or an empty ID, stock ID "1" is used for the new
            // BOMorder line; the stock update needs a selected row.
            string strSelectedID = m_SqlListStock.GetData("ID");
            string strStockID = string.IsNullOrEmpty(strSelectedID) ? "1" : strSelectedID;

            // Writes only for a non-negative quantity and a non-empty list; putting back into
            // stock also needs a selected row, while re-affecting does not.
            if (iReturnQty >= 0 && m_SqlListStock.m_iTotRow > 0 && (!l_bSetInStock || !string.IsNullOrEmpty(strSelectedID)))
            {
                //  Update DB   -   Fill the field "Returned" to 1
                m_ConnectedDataBase.SendRequest(m_RequestCreator.UpdateTable("BOMorder", new string[] { "Returned=1" }
                                                                , m_RequestCreator.CreateCondition("BOMorder", "PN", m_strCurrentPartNumber) + " AND "
                                                                + m_RequestCreator.CreateCondition("BOMorder", "DN N°", m_strDN)), ManageDataBase.Access.Write);

                //  Update DB   -   Put the quantity stored into the stock 
                if (l_bSetInStock)
                {
                    // New stock is the current stock plus the returned quantity, for example 40 +
                    // 5 gives "Stock=45".
                    iCurrentStock = Utils.StringToInt(m_SqlListStock.GetData("Stock"));
                    m_ConnectedDataBase.SendRequest(m_RequestCreator.UpdateTable("Stock", new string[] { "Stock=" + (iCurrentStock + iReturnQty) }
                                                                                                   , m_RequestCreator.CreateCondition("Stock", "ID", strStockID)), ManageDataBase.Access.Write);
                    bReturn = true;
                }
                else
                {
                    //Affect the unused part by creating a new individual line
                    if (m_CBDN.Text != "" && m_CBDN.Text != null)
                    {
                        // The unitary quantity is looked up for the part number and the PCBA of
                        // the MFG order shown in the label; the delivered quantity is the returned
                        // one.
                        m_ConnectedDataBase.SendRequest(m_RequestCreator.InsertInTable("BOMorder", new string[] { 
                                                                                                string.Format("PN={0}", m_strCurrentPartNumber),
                                                                                                "N°=NULL",
                                                                                                string.Format("DN N°={0}", m_CBDN.Text),
                                                                                                string.Format("Unitary Qty={0}", m_RequestSimplifier.GetUnitaryQty(m_strCurrentPartNumber, m_RequestSimplifier.DataMFGOrder(m_lbMFGorder.Text, "PCBA"))),
                                                                                                string.Format("Delivered Qty={0}", m_TBReturned.m_iValue),
                                                                                                string.Format("Stock ID={0}", strStockID),
                                                                                                "Returned=0",
                                                                                                "SuppliedMFR=0"}), ManageDataBase.Access.Write);
                        bReturn = true;
                    }
                }
            }
            // When no DN is chosen the BOMorder rows are still marked as returned, yet false is
            // returned.
            return bReturn;
        }
    }
}
