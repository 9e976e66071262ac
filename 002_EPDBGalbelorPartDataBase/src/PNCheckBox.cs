using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Stock picking dialog of one PN of a manufacturing order and delivery note: the quantity
    /// typed is the quantity the preparation (BOMorder line) holds, taken from the selected stock
    /// location. m_iBOMorderID is the line edited, -1 for a new preparation.
    /// </summary>
    public partial class PNCheckBox : Tools.FormTemplate
    {
        CreateButtonArea m_BtnAreaTextBox;
        CreateButtonArea m_BtnAreaRight;

        ManageDataBase m_ConnectedDataBase;
        MySQLRequestCreator m_RequestCreator;
        RequestSimplifier m_RequestSimplifier;
        ManageStock m_StockManagement;

        string m_strCurrentPartNumber;
        string m_strMFGorder;
        string m_strDN;
        /// <summary>Quantity still to prepare for the PN, all DNs of the MFG order counted</summary>
        int m_iRequiredQty;

        int m_iBOMorderID = -1;
        int m_iPrepQty;
        string m_strPrepStockID = "";

        public PNCheckBox(ManageDataBase x_DataBase, string x_strPartNumber, string x_strMFGorder, string x_strDN, SqlListParameters x_ParamsListStock, int x_iRequiredQty,
                          List<MainForm.STParamsButton> x_ParamsBtnTextBox, List<MainForm.STParamsButton> x_ParamsBtnRight, int x_iBOMorderID)
        {
            InitializeComponent();

            m_ConnectedDataBase = x_DataBase;
            m_strCurrentPartNumber = x_strPartNumber;
            m_strMFGorder = x_strMFGorder;
            m_strDN = x_strDN;
            m_iRequiredQty = x_iRequiredQty;

            m_BtnAreaTextBox = new CreateButtonArea(m_PanelBtnTextBox);
            m_BtnAreaTextBox.m_iBtnPerCol = 1;
            m_BtnAreaTextBox.m_iHeightButton = 22;
            m_BtnAreaTextBox.m_PaddingVertical = 0;
            m_BtnAreaTextBox.m_PaddingHorizontal = 5;
            m_BtnAreaTextBox.m_iWidthButton = 70;
            m_BtnAreaTextBox.CreateButton(3);
            m_BtnAreaTextBox.ChangeParameter(x_ParamsBtnTextBox);
            m_PanelBtnTextBox.Size = m_BtnAreaTextBox.GetSize();

            m_BtnAreaRight = new CreateButtonArea(m_PanelBtnRight);
            m_BtnAreaRight.m_iBtnPerCol = 3;
            m_BtnAreaRight.m_iHeightButton = 22;
            m_BtnAreaRight.m_PaddingVertical = 6;
            m_BtnAreaRight.m_iWidthButton = 80;
            m_BtnAreaRight.CreateButton(6);
            m_BtnAreaRight.ChangeParameter(x_ParamsBtnRight);
            m_PanelBtnRight.Size = m_BtnAreaRight.GetSize();

            m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);
            m_StockManagement = new ManageStock(m_ConnectedDataBase);
            m_RequestCreator = new MySQLRequestCreator();

            m_SqlListStock.m_ConnectedDataBase = m_ConnectedDataBase;
            // "$CurrentPN" in the stock list parameters is replaced by the current part number, so
            // the list shows only stock of that part.
            m_SqlListStock.m_Params = Utils.ChangeSqlListParameters(x_ParamsListStock, InitDictionnaryWildChar()).SqlList;

            m_lbPN.Text = m_strCurrentPartNumber;
            m_lbMFGorder.Text = m_strMFGorder;
            m_lbDN.Text = m_strDN;

            m_TBQty.m_ActNegativeValue = () =>
            {
                m_TBQty.m_iValue = 0;
                m_TBQty.SelectAll();
            };

            // The line handed in is edited only when it is a preparation of this PN in this DN.
            m_iBOMorderID = (x_iBOMorderID != -1 && GetPrepIDs().Contains(x_iBOMorderID)) ? x_iBOMorderID : -1;

            // The list is filled once the form is shown, so its rows exist when the location of
            // the preparation is selected.
            Show();
            RefreshData();

            if (m_iBOMorderID == -1)
                InitValue();
            else
                m_TBQty.m_iValue = m_iPrepQty;
        }

        private Dictionary<string, string> InitDictionnaryWildChar()
        {
            Dictionary<string, string> dicReturnDic = new Dictionary<string, string>();
            dicReturnDic.Add("$CurrentPN", m_strCurrentPartNumber);

            return dicReturnDic;
        }

        public void RefreshData()
        {
            LoadPrep(m_iBOMorderID);

            #region SqlList
            m_SqlListStock.RefreshData();
            m_SqlListStock.AdjustSize(new Size(Size.Width, 100));
            if (m_iBOMorderID != -1)
            {
                m_SqlListStock.GoToRowWithValue("ID", m_strPrepStockID);
            }
            #endregion

            EnableButtons();
            ResizeComponent();
        }

        private void EnableButtons()
        {
            // With no stock row nothing can be taken: only Next, Previous, Get 1st prep. and
            // Cancel stay active.
            m_TBQty.Enabled = m_SqlListStock.m_iTotRow > 0;
            if (m_SqlListStock.m_iTotRow <= 0)
            {
                m_BtnAreaTextBox.DisableAllButton();
                m_BtnAreaRight.EnableButton(new bool[] { false, true, true, false, true, true });
            }
            else
            {
                m_BtnAreaTextBox.EnableAllButton();
                m_BtnAreaRight.EnableAllButton();
            }
        }

        private void ResizeComponent()
        {
            m_PanelBtnTextBox.Location = new Point(m_TBQty.Location.X + m_TBQty.Size.Width, m_TBQty.Location.Y - 5);
            m_SqlListStock.Location = new Point(m_SqlListStock.Location.X, m_lbDescSqlList.Location.Y + m_lbDescSqlList.Size.Height + 3);
            ClientSize = new Size(ClientSize.Width, m_SqlListStock.Location.Y + m_SqlListStock.Size.Height + 7);
        }

        /// <summary>
        /// IDs of the preparations of the PN in this DN (not supplied by the MFR, DN not sent).
        /// </summary>
        private int[] GetPrepIDs()
        {
            return m_RequestSimplifier.GetBOMorderID(m_strCurrentPartNumber, m_strMFGorder)
                                      .Where(x_iID => m_RequestSimplifier.BOMorderData(x_iID.ToString(), "DN N°") == m_strDN).ToArray();
        }

        /// <summary>
        /// Reads the delivered quantity and stock location of the BOMorder line x_iBOMorderID; a
        /// line that no longer exists, or -1, leaves a new preparation (quantity 0, no location).
        /// </summary>
        private void LoadPrep(int x_iBOMorderID)
        {
            m_iPrepQty = x_iBOMorderID == -1 ? -1 : m_RequestSimplifier.GetBOMDeliveredQty(x_iBOMorderID.ToString());
            m_iBOMorderID = m_iPrepQty < 0 ? -1 : x_iBOMorderID;
            m_iPrepQty = Math.Max(m_iPrepQty, 0);
            m_strPrepStockID = m_iBOMorderID == -1 ? "" : m_RequestSimplifier.BOMorderData(m_iBOMorderID.ToString(), "Stock ID");

            m_lbQtyRequired.Text = m_iRequiredQty.ToString();
            m_lbQtyPrep.Text = m_iPrepQty.ToString();
        }

        /// <summary>"Get just": the preparation holds what it has plus the quantity still required.</summary>
        public void InitValue()
        {
            m_TBQty.m_iValue = Math.Max(m_iPrepQty + m_iRequiredQty, 0);
        }

        /// <summary>"Get all": the whole stock of the selected location goes into the preparation.</summary>
        public void GetAll()
        {
            string strStockID = m_SqlListStock.GetData("ID") ?? "";
            m_TBQty.m_iValue = m_StockManagement.GetStock(strStockID) + (strStockID == m_strPrepStockID ? m_iPrepQty : 0);
        }

        /// <summary>"Back all": the preparation is emptied, its quantity goes back into stock on UpdateStock.</summary>
        public void GetBackAll()
        {
            m_TBQty.m_iValue = 0;
        }

        /// <summary>
        /// Edits the first preparation of the PN in this DN: its location is selected and its
        /// quantity shown. With none, x_bMessage tells the user so.
        /// </summary>
        public void GetPrep(bool x_bMessage)
        {
            int[] aiPrepID = GetPrepIDs();
            if (aiPrepID.Length > 0)
            {
                LoadPrep(aiPrepID[0]);
                m_SqlListStock.GoToRowWithValue("ID", m_strPrepStockID);
                m_TBQty.m_iValue = m_iPrepQty;
            }
            else if (x_bMessage)
            {
                MessageBox.Show(string.Format("No preparation of the PN {0} in the DN {1}", m_strCurrentPartNumber, m_strDN), "Get 1st prep.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Writes the preparation: the BOMorder line gets the quantity typed and the selected
        /// location (a new line is inserted when none is edited), the old location gets its
        /// quantity back and the selected one gives the quantity taken. Returns false, with nothing
        /// written, when no location is selected or the quantity is above the stock of the location
        /// (plus what the line already holds from it).
        /// </summary>
        public bool UpdateStock()
        {
            bool bReturn = false;
            int iQty = m_TBQty.m_iValue;
            string strStockID = m_SqlListStock.GetData("ID");

            // Read again, so the quantities written start from the database.
            LoadPrep(m_iBOMorderID);
            int iPrepSameStock = strStockID == m_strPrepStockID ? m_iPrepQty : 0;

            if (string.IsNullOrEmpty(strStockID))
            {
                MessageBox.Show("Please select a stock location", "CheckPN", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (iQty > m_StockManagement.GetStock(strStockID) + iPrepSameStock)
            {
                MessageBox.Show(string.Format("The quantity {0} is above the stock of the location (ID {1})", iQty, strStockID), "CheckPN", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                if (m_iBOMorderID != -1)
                {
                    // PN and DN N° in the condition let the stock log name the line.
                    m_ConnectedDataBase.SendRequest(m_RequestCreator.UpdateTable("BOMorder", new string[] {
                                                                                    string.Format("Delivered Qty={0}", iQty),
                                                                                    string.Format("Stock ID={0}", strStockID) }
                                                                    , m_RequestCreator.CreateCondition("BOMorder", "N°", m_iBOMorderID.ToString()) + " AND "
                                                                    + m_RequestCreator.CreateCondition("BOMorder", "PN", m_strCurrentPartNumber) + " AND "
                                                                    + m_RequestCreator.CreateCondition("BOMorder", "DN N°", m_strDN)), ManageDataBase.Access.Write);
                }
                else if (iQty > 0)
                {
                    m_ConnectedDataBase.SendRequest(m_RequestCreator.InsertInTable("BOMorder", new string[] {
                                                                                    string.Format("PN={0}", m_strCurrentPartNumber),
                                                                                    "N°=NULL",
                                                                                    string.Format("DN N°={0}", m_strDN),
                                                                                    string.Format("Unitary Qty={0}", m_RequestSimplifier.GetUnitaryQty(m_strCurrentPartNumber, m_RequestSimplifier.DataMFGOrder(m_strMFGorder, "PCBA"))),
                                                                                    string.Format("Delivered Qty={0}", iQty),
                                                                                    string.Format("Stock ID={0}", strStockID),
                                                                                    "Returned=0",
                                                                                    "SuppliedMFR=0"}), ManageDataBase.Access.Write);
                }

                // The quantity of the line goes back to its old location when another one is chosen.
                if (m_iPrepQty > 0 && iPrepSameStock == 0)
                {
                    AddStock(m_strPrepStockID, m_iPrepQty);
                }
                if (iQty != iPrepSameStock)
                {
                    AddStock(strStockID, iPrepSameStock - iQty);
                }

                m_iRequiredQty += m_iPrepQty - iQty;
                // A new line is found again by its PN, DN and quantity (its N° is auto-incremented).
                LoadPrep(m_iBOMorderID != -1 || iQty == 0 ? m_iBOMorderID : Utils.StringToInt(m_RequestSimplifier.GuessBOMorderID(m_strCurrentPartNumber, m_strDN, iQty.ToString()) ?? "-1"));
                bReturn = true;
            }
            return bReturn;
        }

        /// <summary>Adds x_iQty (taken out when negative) to the Stock quantity of the location x_strStockID.</summary>
        private void AddStock(string x_strStockID, int x_iQty)
        {
            m_ConnectedDataBase.SendRequest(m_RequestCreator.UpdateTable("Stock", new string[] { "Stock=" + (m_StockManagement.GetStock(x_strStockID) + x_iQty) }
                                                                       , m_RequestCreator.CreateCondition("Stock", "ID", x_strStockID)), ManageDataBase.Access.Write);
        }
    }
}
