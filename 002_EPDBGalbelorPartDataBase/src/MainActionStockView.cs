/*
 * Handles the stock locations of a part number: adding, editing and deleting them, then refreshing
 * every open window that shows stock. New and edit both open an AddInDataBase form on the stock
 * insert filter. Edit reuses the new path and then switches that form to the existing record ID.
 * After the form reports a send to the database, or after a delete, ActionRefreshStock reloads the
 * main PN tab and each open stock-related form. The bottom buttons and double-click actions read
 * the selected part number and stock ID from m_Main.m_FormViewStockPN.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace EPDB_GalbelorPartDataBase {
    public class MainActionStockView
    {                
        private MainForm m_Main;

        #region CONSTRUCTOR
        public MainActionStockView(MainForm x_Main) {
            m_Main = x_Main;
        }
        #endregion

        #region PRIVATE METHOD
        /// <summary>
        /// Opens an insert form with the part number prefilled in the Stock table, or only shows a
        /// message when the part number does not exist. The new form replaces m_Main.m_FormAdd.
        /// </summary>
        public void NewStockPN(string x_strPartNumber) {
            if (m_Main.m_RequestSimplifier.PNExist(x_strPartNumber)) {
                m_Main.m_FormAdd = new AddInDataBase(m_Main.m_DVPELEC, m_Main.m_Params.InsertFilterStock);
                m_Main.m_FormAdd.SetValue("Stock", "Part Number", x_strPartNumber);

                // The close handler captures this local rather than m_Main.m_FormAdd. If another
                // form is later stored in m_FormAdd, the handler still checks the flag of the form
                // that is actually closing.
                AddInDataBase l_FormAdd = m_Main.m_FormAdd;
                m_Main.m_FormAdd.m_ActClosed = () => {
                    if (l_FormAdd.m_bHasBeenSentToDB) {
                        ActionRefreshStock();
                    }
                };
            }
            else
                MessageBox.Show("PartNumber not found in the database\nPlease select a row", "New stock", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
                
        /// <summary>
        /// Requires both the stock ID and the part number to exist. NewStockPN must run first,
        /// because ChangeMode and m_bLockModify act on the form it has just stored in m_FormAdd.
        /// </summary>
        public void EditStockPN(string x_strPartNumber, string x_strStockID) {
            if(m_Main.m_RequestSimplifier.FieldValueExists("Stock","ID", x_strStockID) && m_Main.m_RequestSimplifier.PNExist(x_strPartNumber)) {
                NewStockPN(x_strPartNumber);
                m_Main.m_FormAdd.ChangeMode(x_strStockID);
                m_Main.m_FormAdd.m_bLockModify = true;                
            }
            else
                MessageBox.Show("Please select a PN in the list\nOr add a new location if the list is empty", "Edit stock is impossible", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Refreshes the main PN tab if it exists, then every open form of each stock-related type
        /// found in Application.OpenForms, so a change made in one window shows in all of them.
        /// Each form type is refreshed with its own method.
        /// </summary>
        public void ActionRefreshStock() {
            m_Main.m_MTabPN?.RefreshList();

            // Refresh already open PNDetails forms
            foreach (PNDetails x_FormPNDetails in Application.OpenForms.OfType<PNDetails>())
                x_FormPNDetails.InitData();

            // Refresh already open PNreturnBox forms
            foreach (PNreturnBox x_FormPNreturnBox in Application.OpenForms.OfType<PNreturnBox>())
                x_FormPNreturnBox?.RefreshData();

            // Refresh already open PNStockView forms
            foreach (PNStockView x_FormPNStockView in Application.OpenForms.OfType<PNStockView>())
                x_FormPNStockView?.RefreshAll();

            // Refresh already open PCBAStockDetails forms
            foreach (PCBAStockDetails x_FormPCBAStockView in Application.OpenForms.OfType<PCBAStockDetails>())
                x_FormPCBAStockView?.UpdateParams();

            // Refresh already open ManufacturingOrder forms
            foreach (ManufacturingOrder x_FormManufacturingOrder in Application.OpenForms.OfType<ManufacturingOrder>())
                x_FormManufacturingOrder?.RefreshMfrList();

            foreach (PNCheckBox x_PNCheckBox in Application.OpenForms.OfType<PNCheckBox>())
                x_PNCheckBox?.RefreshData();

    }

        /// <summary>
        /// Reads the record for the ID first; if none is found, a message is shown and nothing is
        /// deleted. Otherwise the user confirms against the shelf name and count, and only a Yes
        /// answer leads to the delete and the refresh.
        /// </summary>
        public void DeleteStockLocation(string x_strStockID) {
            DataTable dt_Stock = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable("Stock", new string[] { "Cabinet/Shelf", "Stock", "Part Number" }, m_Main.m_RequestCreator.CreateCondition("Stock", "ID", x_strStockID)), Tools.ManageDataBase.Access.Read);
            
            if (dt_Stock.Rows.Count > 0) {
                // The count from the Stock column feeds the confirmation text, and an "s" is added
                // only when it is above 1.
                int iStock = Tools.Utils.StringToInt(dt_Stock.Rows[0]["Stock"].ToString());

                DialogResult Result = MessageBox.Show(string.Format("Do you want to delete the stock location '{0}' with {1}part{2} in stock ?", dt_Stock.Rows[0]["Cabinet/Shelf"], iStock, iStock > 1 ? "s" : ""), "Delete stock", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (Result != System.Windows.Forms.DialogResult.Yes)
                    return;

                // The delete condition is built from the ID parsed as an integer rather than from
                // the raw string.
                m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteFromTable("Stock", "ID=" + Tools.Utils.StringToInt(x_strStockID)), Tools.ManageDataBase.Access.Write);
                ActionRefreshStock();
            }
            else
                MessageBox.Show("Stock not found\nPlease select a PN's stock in the list", "Delete stock", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        #endregion

        #region INIT PROC
        #region BUTTON AREA
        /// <summary>
        /// Returns the stock view's bottom buttons in slots 0 to 3, and each one reads the selected
        /// row when clicked.
        /// </summary>
        public System.Collections.Generic.List<MainForm.STParamsButton> InitListStockView() {
            System.Collections.Generic.List<MainForm.STParamsButton> listBottomBtn = new System.Collections.Generic.List<MainForm.STParamsButton>();

            // Opens the PN details with a null list argument, unlike the search form, which passes
            // its SmartSqlList.
            listBottomBtn.Add(new MainForm.STParamsButton {
                m_ActButton = () => { m_Main.m_ActTabPN.PNDetails(m_Main.m_FormViewStockPN.m_strPartNumberSelected, null); },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "View PN (crtl + Dclic)",
            });

            listBottomBtn.Add(new MainForm.STParamsButton {
                m_ActButton = () => {
                    DeleteStockLocation(m_Main.m_FormViewStockPN.GetInfoSelected("ID"));
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Delete stock location"
            });
            
            listBottomBtn.Add(new MainForm.STParamsButton {
                m_ActButton = () => {
                    NewStockPN(m_Main.m_FormViewStockPN.m_strPartNumberSelected);
                },
                m_bEnable = true, 
                m_iIndex = 2,
                m_strBtnText = "Add stock location"
            });

            // Uses the same selected part number and ID as the plain double-click action in
            // InitActionList.
            listBottomBtn.Add(new MainForm.STParamsButton {
                m_ActButton = () => {
                    EditStockPN(m_Main.m_FormViewStockPN.m_strPartNumberSelected, m_Main.m_FormViewStockPN.GetInfoSelected("ID"));                    
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Edit stock"
            });

            return listBottomBtn;
        }
        #endregion

        #region SQL LIST
        /// <summary>
        /// Control+double-click opens the PN details and plain double-click opens the stock editor;
        /// no shift action is set.
        /// </summary>
        public Tools.ActionSQlList InitActionList() {
            Tools.ActionSQlList x_ActionList = new Tools.ActionSQlList();
            x_ActionList.m_ActDClickControlSqlList = () => { m_Main.m_ActTabPN.PNDetails(m_Main.m_FormViewStockPN.m_strPartNumberSelected, null); };
            x_ActionList.m_ActDClickSqlList = () => { EditStockPN(m_Main.m_FormViewStockPN.m_strPartNumberSelected, m_Main.m_FormViewStockPN.GetInfoSelected("ID")); };
            return x_ActionList;
        }
        #endregion
        #endregion
    }
}
