using GUI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Tools;
using static Tools.LogIn;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// MainForm class for the GALBELORPartClient
    /// </summary>
    public partial class MainForm : FormTemplate
    {
        #region Atribut

        /// <summary>
        /// Path parameters of the client
        /// </summary>
        public string m_strPathFileParameters = "Parameters.JSON";

        /// <summary>
        /// Param for the client
        /// </summary>
        public JSONParameters m_Params;

        /// <summary>
        /// Database client information
        /// </summary>
        public Tools.ManageDataBase m_DVPELEC;

        #region Tab manager

        /// <summary>
        /// Manager of the list and filter of the PN tab
        /// </summary>
        public ManageTab m_MTabPN;

        /// <summary>
        /// Manager of the list and filter of the MPN tab
        /// </summary>
        public ManageTab m_MTabMPN;

        /// <summary>
        /// Manager of the list and filter of the Case tab
        /// </summary>
        public ManageTab m_MTabCase;

        /// <summary>
        /// Manager of the list and filter of the PCBA tab
        /// </summary>
        public ManageTab m_MTabPCBA;
        #endregion

        #region Action manager
        /// <summary>
        /// Manage the action of the tab PN
        /// </summary>
        public MainActionTabPN m_ActTabPN;

        /// <summary>
        /// Manage the action of the tab MPN
        /// </summary>
        public MainActionTabMPN m_ActTabMPN;

        /// <summary>
        /// Manage the action of the tab Case
        /// </summary>
        public MainActionTabCase m_ActTabCase;

        /// <summary>
        /// Manage the action of the tab PCBA
        /// </summary>
        public MainActionTabPCBA m_ActTabPCBA;

        /// <summary>
        /// Manage the action of the PN detail form
        /// </summary>
        public MainActionPNDetails m_ActPNDetails;

        /// <summary>
        /// Manage the action of the PN stock view form
        /// </summary>
        public MainActionStockView m_ActStockView;

        /// <summary>
        /// Manage the action of the search PN in PCBA form
        /// </summary>
        public MainActionSearchPNinPCBA m_ActSearchPNinPCBA;

        /// <summary>
        /// Manage the action of the Case view form
        /// </summary>
        public MainActionCaseView m_ActCaseView;

        /// <summary>
        /// Manage the action of the PCBA details form
        /// </summary>
        public MainActionPCBADetails m_ActPCBADetails;

        /// <summary>
        /// Manage the action of the PCBA stock details form
        /// </summary>
        public MainActionPCBAStockDetails m_ActPCBAStockDetails;

        /// <summary>
        /// Manage the action of the manufacturing order form
        /// </summary>
        public MainActionMfrOrder m_ActMfrOrder;

        /// <summary>
        /// Manage the action of the PN Check box form
        /// </summary>
        public MainActionPNCheckBox m_ActPNCheckBox;

        /// <summary>
        /// Manage the action of the PN Return box form
        /// </summary>
        public MainActionPNReturnBox m_ActPNReturnBox;

        /// <summary>
        /// Manage the action of the BOM reference form
        /// </summary>
        public MainActionBOMReference m_ActBOMReference;

        /// <summary>
        /// Manage the action of the MPN details form
        /// </summary>
        public MainActionMPNDetails m_ActMPNDetails;

        /// <summary>
        /// Manage the action of the search Case in PN
        /// </summary>
        public MainActionSearchCaseInPN m_ActSearchCaseInPN;

        /// <summary>
        /// Manage the action of the Admin panel form
        /// </summary>
        public MainActionAdminPanel m_ActAdminPanel;
        #endregion

        /// <summary>
        /// Manage the request for the Sql manager
        /// </summary>
        public RequestSimplifier m_RequestSimplifier;

        /// <summary>
        /// Manage the request for the Miscellaneous
        /// </summary>
        public ManageBOM m_ToolsBOM;

        /// <summary>
        /// Manage the datatable
        /// </summary>
        public ManageDataTable m_ManageDataTable;

        /// <summary>
        /// Manage the Stock
        /// </summary>
        public ManageStock m_StockManagement;

        /// <summary>
        /// The manager of parameters
        /// </summary>
        public ManageParameters m_ManageParams;

        /// <summary>
        /// Manage the initiation form
        /// </summary>
        public MainEventForm m_InitEvent;

        /// <summary>
        /// The creator of the tab
        /// </summary>
        private CreateParamsTab m_ParamsTabCreator = new CreateParamsTab();

        /// <summary>
        /// List of each form that is called
        /// </summary>
        public Dictionary<string, object> m_ListForms = new Dictionary<string, object>();

        /// <summary>
        /// The MySQL request creator
        /// </summary>
        public MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm"/> class.
        /// </summary>
        public MainForm()
        {
            m_ManageParams = new ManageParameters();
            // The parameters are read before InitializeComponent runs. GetParams touches Global
            // and the parameter manager but no controls, and m_DVPELEC is still null at this
            // point.
            bool bError = !GetParams();
            InitializeComponent();

            if (!bError)
            {
                // The connection is opened once and closed again only to test that it works. Every
                // manager below shares this same ManageDataBase object.
                m_DVPELEC = new Tools.ManageDataBase(m_Params.LogInInformation);
                bError = !m_DVPELEC.open();
                m_DVPELEC.close();

                if (!bError)
                {
                    // The data managers and action objects are built before the tabs, because the
                    // ManageTab constructors below call into m_ActTab* to get their button areas
                    // and list actions.
                    m_RequestSimplifier = new RequestSimplifier(m_DVPELEC);
                    m_ToolsBOM = new ManageBOM(m_DVPELEC);
                    m_ManageDataTable = new ManageDataTable(m_DVPELEC);
                    m_StockManagement = new ManageStock(m_DVPELEC);
                    m_ActTabPN = new MainActionTabPN(this);
                    m_ActTabMPN = new MainActionTabMPN(this);
                    m_ActTabCase = new MainActionTabCase(this);
                    m_ActTabPCBA = new MainActionTabPCBA(this);
                    m_ActPNDetails = new MainActionPNDetails(this);
                    m_ActStockView = new MainActionStockView(this);
                    m_ActCaseView = new MainActionCaseView(this);
                    m_ActSearchPNinPCBA = new MainActionSearchPNinPCBA(this);
                    m_ActPCBADetails = new MainActionPCBADetails(this);
                    m_ActPCBAStockDetails = new MainActionPCBAStockDetails(this);
                    m_ActMfrOrder = new MainActionMfrOrder(this);
                    m_ActPNCheckBox = new MainActionPNCheckBox(this);
                    m_ActPNReturnBox = new MainActionPNReturnBox(this);
                    m_ActBOMReference = new MainActionBOMReference(this);
                    m_ActMPNDetails = new MainActionMPNDetails(this);
                    m_ActSearchCaseInPN = new MainActionSearchCaseInPN(this);
                    m_ActAdminPanel = new MainActionAdminPanel(this);
                    m_InitEvent = new MainEventForm(this);

                    // Ask for the log in until it is right or cancelled
                    LogIn.ConnectionStatus status = LogIn.Show(m_DVPELEC);
                    // The login dialog is shown again until the status is no longer Failed.
                    // After that, only Abort (cancel) counts as a failure.
                    while (status == LogIn.ConnectionStatus.Failed)
                    {
                        status = LogIn.Show(m_DVPELEC, "Wrong username or password");
                    }
                    if (status == LogIn.ConnectionStatus.Abort)
                    {
                        bError = true;
                    }

                    // The steps from here on run even when the login was cancelled. bError only
                    // stops startup through MainForm_LoadFailed, which closes the form once it
                    // loads.
                    Global.InitGlobalObject(m_DVPELEC);
                    ManageLog.InitDataBase(m_DVPELEC);

                    // The admin page is built by the designer but always removed here, so it never
                    // shows as a tab on startup. Its controls remain reachable through the public
                    // fields.
                    m_tabControl.TabPages.Remove(m_TabPageAdmin);

                    m_MTabPN = new ManageTab(m_tabControl, m_DVPELEC, m_ParamsTabCreator.ParamsPN(new Action(btnReload), m_ActTabPN.InitListPNTabButtonArea(), m_Params.FilterPNAll, m_Params.SqlListPNAll, new Action(btnNewParams)), m_ActTabPN.InitActionSqlListMainPN(), new Action(btnChangeUser), m_Params);
                    m_MTabMPN = new ManageTab(m_tabControl, m_DVPELEC, m_ParamsTabCreator.ParamsMPN(new Action(btnReloadMPN), m_ActTabMPN.InitListMPNTabButtonArea(), m_Params.FilterMPN, m_Params.SqlListMPN), m_ActTabMPN.InitActionSqlListMainMPN(), new Action(btnChangeUserMPN), m_Params);
                    m_MTabCase = new ManageTab(m_tabControl, m_DVPELEC, m_ParamsTabCreator.ParamsCase(new Action(btnReloadCase), m_ActTabCase.InitListCaseTabButtonArea(), m_Params.FilterCase, m_Params.SqlListCase), m_ActTabCase.InitActionListTabCase(), new Action(btnChangeUserCase), m_Params);
                    m_MTabPCBA = new ManageTab(m_tabControl, m_DVPELEC, m_ParamsTabCreator.ParamsPCBA(new Action(btnReloadPCBA), m_ActTabPCBA.InitListPCBATabButtonArea(), m_Params.FilterPCBA, m_Params.SqlListPCBA), m_ActTabPCBA.InitActionListTabPCBA(), new Action(btnChangeUserPCBA), m_Params);

                    m_InitEvent.EnableGroupBox();

                    this.ResizeEnd += new EventHandler(MainForm_ResizeEnd);
                    this.Load += new EventHandler(MainForm_Load);
                    this.FormClosing += new FormClosingEventHandler(Main_FormClosing);
                    this.SizeChanged += new EventHandler(MainForm_SizeChanged);
                    m_tabControl.SelectedIndexChanged += new EventHandler(m_tabControl_selectedIndexChanged);

                    // RefreshParams needs m_MTabPN and the selected tab to exist. It looks up the
                    // page named m_tabPN, which the ManageTab constructors above must have added.
                    RefreshParams();

                    // Index 7 depends on the order of buttons returned by InitListPNTabButtonArea.
                    // Reordering that list changes which button is greyed out.
                    m_MTabPN.m_ButtonArea.m_Button[7].ForeColor = Color.SlateGray;
                    // The index-changed handler is set before RefreshList and the data-bound
                    // handler after it. So the first refresh updates the PCBA buttons through the
                    // index change only.
                    m_MTabPCBA.m_SmartSqlList.m_ActionOnList.m_ActSelectedIndexChanged = new Action(PCBAChangeIndex);
                    m_MTabPCBA.RefreshList();
                    m_MTabPCBA.m_SmartSqlList.m_ActionOnList.m_ActDataBinded = new Action(PCBADataBinded);
                    // The PCBA filter starts on the logged-in user as Designer. This needs
                    // Global.UserAccess, which InitGlobalObject has set up above.
                    m_MTabPCBA.m_Filter.SetValue("PCBAssembly", "Designer", Global.UserAccess.Username);
                }
            }

            // Closing from the constructor would fail. Instead, the close is deferred to Load,
            // with the exit confirmation turned off.
            if (bError)
            {
                this.Load += new EventHandler(MainForm_LoadFailed);
            }
        }
        #endregion
        #region Getters&setters
        /// <summary>
        /// Gets or sets the add in data base form
        /// </summary>
        /// <value>
        /// The ux form add.
        /// </value>
        public AddInDataBase m_FormAdd
        {
            get
            {
                // When the active window is of this type, the form is looked up by its title in
                // m_ListForms, so each open window needs a unique title as its key. A title that
                // is not registered gives null. When another window is active, the first open form
                // of this type is returned.
                if (ActiveForm is AddInDataBase l_Active)
                {
                    // The active form is read once: under Mono it follows the window manager and can
                    // change between two reads.
                    return m_ListForms.ContainsKey(l_Active.Text) ? (AddInDataBase)m_ListForms[l_Active.Text] : null;
                }
                else
                {
                    return Application.OpenForms.OfType<AddInDataBase>().FirstOrDefault();
                }
            }
            // Setting this property does not store the form. It only hands the form to m_InitEvent
            // to have its events wired, so a later get does not return the value that was set.
            set
            {
                m_InitEvent.InitEvent(value);
            }
        }

        /// <summary>
        /// Gets or sets the 
        /// </summary>
        /// <value>
        /// The ux form pn details.
        /// </value>
        public PNDetails m_FormPNDetails
        {
            get
            {
                if (ActiveForm is PNDetails l_Active)
                {
                    return m_ListForms.ContainsKey(l_Active.Text) ? (PNDetails)m_ListForms[l_Active.Text] : null;
                }
                else
                {
                    return Application.OpenForms.OfType<PNDetails>().FirstOrDefault();
                }
            }
            set
            {
                m_InitEvent.InitEvent(value);
            }
        }

        /// <summary>
        /// Gets or sets the 
        /// </summary>
        /// <value>
        /// The ux form MPN details.
        /// </value>
        public MPNDetails m_FormMPNDetails
        {
            get
            {
                if (ActiveForm is MPNDetails l_Active)
                {
                    return m_ListForms.ContainsKey(l_Active.Text) ? (MPNDetails)m_ListForms[l_Active.Text] : null;
                }
                else
                {
                    return Application.OpenForms.OfType<MPNDetails>().FirstOrDefault();
                }
            }
            set
            {
                m_InitEvent.InitEvent(value);
            }
        }

        /// <summary>
        /// Gets or sets the ux form stock.
        /// </summary>
        /// <value>
        /// The ux form stock.
        /// </value>
        public PNStockView m_FormViewStockPN
        {
            get
            {
                if (ActiveForm is PNStockView l_Active)
                {
                    return m_ListForms.ContainsKey(l_Active.Text) ? (PNStockView)m_ListForms[l_Active.Text] : null;
                }
                else
                {
                    return Application.OpenForms.OfType<PNStockView>().FirstOrDefault();
                }
            }
            set
            {
                m_InitEvent.InitEvent(value);
            }
        }
        /// <summary>
        /// Gets or sets the form search pn in PCBA.
        /// </summary>
        /// <value>
        /// The form search pn in PCBA.
        /// </value>
        public SearchPNinPCBA m_FormSearchPNinPCBA
        {
            get
            {
                if (ActiveForm is SearchPNinPCBA l_Active)
                {
                    return m_ListForms.ContainsKey(l_Active.Text) ? (SearchPNinPCBA)m_ListForms[l_Active.Text] : null;
                }
                else
                {
                    return Application.OpenForms.OfType<SearchPNinPCBA>().FirstOrDefault();
                }
            }
            set
            {
                m_InitEvent.InitEvent(value);
            }
        }
        /// <summary>
        /// Gets or sets the ux form PCBA details.
        /// </summary>
        /// <value>
        /// The ux form PCBA details.
        /// </value>
        public PCBADetails m_FormPCBADetails
        {
            get
            {
                if (ActiveForm is PCBADetails l_Active)
                {
                    return m_ListForms.ContainsKey(l_Active.Text) ? (PCBADetails)m_ListForms[l_Active.Text] : null;
                }
                else
                {
                    return Application.OpenForms.OfType<PCBADetails>().FirstOrDefault();
                }
            }
            set
            {
                m_InitEvent.InitEvent(value);
            }
        }

        /// <summary>
        /// Gets or sets the ux form PCBA stock details.
        /// </summary>
        /// <value>
        /// The ux form PCBA stock details.
        /// </value>
        public PCBAStockDetails m_FormPCBAStockDetails
        {
            get
            {
                if (ActiveForm is PCBAStockDetails l_Active)
                {
                    return m_ListForms.ContainsKey(l_Active.Text) ? (PCBAStockDetails)m_ListForms[l_Active.Text] : null;
                }
                else
                {
                    return Application.OpenForms.OfType<PCBAStockDetails>().FirstOrDefault();
                }
            }
            set
            {
                m_InitEvent.InitEvent(value);
            }
        }
        /// <summary>
        /// Gets or sets the form manufacturing order.
        /// </summary>
        /// <value>
        /// The form manufacturing order.
        /// </value>
        public ManufacturingOrder m_FormManufacturingOrder
        {
            get
            {
                if (ActiveForm is ManufacturingOrder l_Active)
                {
                    return m_ListForms.ContainsKey(l_Active.Text) ? (ManufacturingOrder)m_ListForms[l_Active.Text] : null;
                }
                else
                {
                    return Application.OpenForms.OfType<ManufacturingOrder>().FirstOrDefault();
                }
            }
            set
            {
                m_InitEvent.InitEvent(value);
            }
        }
        /// <summary>
        /// Gets or sets the form PN check box.
        /// </summary>
        /// <value>
        /// The form PN check box.
        /// </value>
        public PNCheckBox m_FormPNCheckBox
        {
            get
            {
                if (ActiveForm is PNCheckBox l_Active)
                {
                    return m_ListForms.ContainsKey(l_Active.Text) ? (PNCheckBox)m_ListForms[l_Active.Text] : null;
                }
                else
                {
                    return Application.OpenForms.OfType<PNCheckBox>().FirstOrDefault();
                }
            }
            set
            {
                m_InitEvent.InitEvent(value);
            }
        }
        /// <summary>
        /// Gets or sets the form search case in PN.
        /// </summary>
        /// <value>
        /// The form search case in PN.
        /// </value>
        public SearchCaseInPN m_FormSearchCaseInPN
        {
            get
            {
                if (ActiveForm is SearchCaseInPN l_Active)
                {
                    return m_ListForms.ContainsKey(l_Active.Text) ? (SearchCaseInPN)m_ListForms[l_Active.Text] : null;
                }
                else
                {
                    return Application.OpenForms.OfType<SearchCaseInPN>().FirstOrDefault();
                }
            }
            set
            {
                m_InitEvent.InitEvent(value);
            }
        }
        /// <summary>
        /// Gets or sets the form PN return box.
        /// </summary>
        /// <value>
        /// The form PN return box.
        /// </value>
        public PNreturnBox m_FormPNReturnBox
        {
            get
            {
                if (ActiveForm is PNreturnBox l_Active)
                {
                    return m_ListForms.ContainsKey(l_Active.Text) ? (PNreturnBox)m_ListForms[l_Active.Text] : null;
                }
                else
                {
                    return Application.OpenForms.OfType<PNreturnBox>().FirstOrDefault();
                }
            }
            set
            {
                m_InitEvent.InitEvent(value);
            }
        }

        /// <summary>
        /// Gets or sets the form table viewer.
        /// </summary>
        /// <value>
        /// The form table viewer.
        /// </value>
        public TableViewer m_FormTableViewer
        {
            get
            {
                if (ActiveForm is TableViewer l_Active)
                {
                    return m_ListForms.ContainsKey(l_Active.Text) ? (TableViewer)m_ListForms[l_Active.Text] : null;
                }
                else
                {
                    return Application.OpenForms.OfType<TableViewer>().FirstOrDefault();
                }
            }
            set
            {
                m_InitEvent.InitEvent(value);
            }
        }
        #endregion
        #region Function

        /// <summary>
        /// Handles the Closing event of the Main control.
        /// </summary>
        /// <param name="x_FormClosing">The <see cref="FormClosingEventArgs"/> instance containing the event data.</param>
        private void CloseMain(FormClosingEventArgs x_FormClosing)
        {
            // The question is asked only while m_bCloseAlert is true. MainForm_LoadFailed turns it
            // off so that a failed startup closes without asking.
            if (m_bCloseAlert)
            {
                DialogResult result = MessageBox.Show("Do you want to close the application ?", "Main exit", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                
                // If the no button was pressed ...
                if (result != DialogResult.OK)
                {
                    // cancel the closure of the form.
                    x_FormClosing.Cancel = true;
                }
            }
        }
        /// <summary>
        /// Changes the state of the button PCBA.
        /// </summary>
        public void ChangeButtonStatePCBA()
        {
            // The selected row's flags are compared with the text "True", so the columns must read
            // exactly as a .NET bool converted to a string. Button 3 is protect or unprotect and
            // button 4 is archive or unarchive.
            m_MTabPCBA.m_ButtonArea.m_Button[3].Text = m_MTabPCBA.GetSelectedValue("Protected") == true.ToString() ? "Unprotect Folder" : "Protect Folder";
            // Protect and unprotect are allowed only on rows that are already archived or
            // protected.
            m_MTabPCBA.m_ButtonArea.m_Button[3].Enabled = m_MTabPCBA.GetSelectedValue("Archived") == true.ToString() || m_MTabPCBA.GetSelectedValue("Protected") == true.ToString();
            m_MTabPCBA.m_ButtonArea.m_Button[4].Text = m_MTabPCBA.GetSelectedValue("Archived") == true.ToString() ? "Unarchive PCBA" : "Archive PCBA";
        }


        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <returns>
        /// True : Validation
        /// False : Wrong
        /// </returns>
        public bool GetParams()
        {
            bool result = true;

            // A null result and a failed CheckParams are both reported as a load failure and make
            // this return false. RefreshParams then shows a second warning of its own.
            m_Params = m_ManageParams.GetParams(m_strPathFileParameters);

            // The user access is reset on every parameter load, including the reload triggered by
            // the new-params button.
            Global.ResetUserAccess(m_DVPELEC);

            if (m_Params != null)
            {
                if (!m_ManageParams.CheckParams(m_Params))
                {
                    result = false;
                    //File parameters is corrupt
                    MessageBox.Show("Failed to load parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                result = false;
                //File parameters is corrupt
                MessageBox.Show("Failed to load parameters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return result;
        }

        /// <summary>
        /// Resizes the tab.
        /// </summary>
        private void ResizeTab()
        {
            // The last applied size is remembered, so ResizeEnd, Load, SizeChanged and tab
            // switches do not redo the layout when the form size has not changed. The size starts
            // out empty, so the first call always resizes.
            if (m_LastSizeTab != Size)
            {
                // The tab control is shrunk to zero first so that its children lay out again from
                // empty, and the full size is then set from scratch. Without this step a resize
                // could keep stale child sizes.
                m_tabControl.Size = new Size(0, 0);

                // The selected page's margin is subtracted twice, once for each side. The
                // control's padding and the tab header height are also removed, plus a fixed 10
                // pixels. With ItemSize.Height 18 and zero padding and margins, a 1204-pixel-high
                // form gives 1204 - 18 - 10 = 1176.
                m_tabControl.Size = Size - m_tabControl.SelectedTab.Margin.Size - m_tabControl.SelectedTab.Margin.Size - m_tabControl.SelectedTab.Padding.Size - new Size(m_tabControl.Padding.X, m_tabControl.Padding.Y + m_tabControl.ItemSize.Height + 10);

                m_LastSizeTab = Size;
            }
        }

        /// <summary>
        /// Refreshes the parameters.
        /// </summary>
        public void RefreshParams()
        {
            if (GetParams())
            {
                // The filter and list parameters are swapped only when the PN tab is selected. Any
                // mode that is not recognised falls back to the design set.
                if (m_tabControl.TabPages["m_tabPN"].Name == m_tabControl.SelectedTab.Name)
                {
                    switch (m_MTabPN.ParamsChecked())
                    {
                        case "all":
                            m_MTabPN.ChangeParams(m_Params.FilterPNAll, m_Params.SqlListPNAll);
                            break;
                        case "design":
                            m_MTabPN.ChangeParams(m_Params.FilterPNDesign, m_Params.SqlListPNDesign);
                            break;
                        case "stock":
                            m_MTabPN.ChangeParams(m_Params.FilterPNStock, m_Params.SqlListPNStock);
                            break;
                        case "quality":
                            m_MTabPN.ChangeParams(m_Params.FilterPNQuality, m_Params.SqlListPNQuality);
                            break;
                        default:
                            m_MTabPN.ChangeParams(m_Params.FilterPNDesign, m_Params.SqlListPNDesign);
                            break;
                    }
                }
                ResizeTab();
            }
            else
            {
                MessageBox.Show("Failed to load parameters", "Sorry something wrong happened", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Currents the list.
        /// </summary>
        /// <returns></returns>
        public SmartSqlList CurrentList()
        {
            SmartSqlList sqlList;

            // The tabs are matched by their page names, so ManageTab must name its pages m_tabPN,
            // m_tabMPN, m_tabCase and m_tabPCBA. A missing name makes the lookup null, and reading
            // Name on it throws.
            if (m_tabControl.TabPages["m_tabPN"].Name == m_tabControl.SelectedTab.Name)
            {
                sqlList = m_MTabPN.m_SmartSqlList;
            }
            else if (m_tabControl.TabPages["m_tabMPN"].Name == m_tabControl.SelectedTab.Name)
            {
                sqlList = m_MTabMPN.m_SmartSqlList;
            }
            else if (m_tabControl.TabPages["m_tabCase"].Name == m_tabControl.SelectedTab.Name)
            {
                sqlList = m_MTabCase.m_SmartSqlList;
            }
            else if (m_tabControl.TabPages["m_tabPCBA"].Name == m_tabControl.SelectedTab.Name)
            {
                sqlList = m_MTabPCBA.m_SmartSqlList;
            }
            else
            {
                // When any other tab is selected, null is returned and RefreshCurrentList then
                // does nothing.
                sqlList = null;
            }

            return sqlList;
        }

        /// <summary>
        /// Currents the filter condition.
        /// </summary>
        public string CurrentFilterCondition()
        {
            // "1" is the default condition when no known tab is selected. It is presumably used as
            // an always-true SQL filter.
            string currentCondition = "1";
            if (m_tabControl.TabPages["m_tabPN"].Name == m_tabControl.SelectedTab.Name)
            {
                currentCondition = m_MTabPN.m_Filter.m_strCondtion;
            }
            else if (m_tabControl.TabPages["m_tabMPN"].Name == m_tabControl.SelectedTab.Name)
            {
                currentCondition = m_MTabMPN.m_Filter.m_strCondtion;
            }
            else if (m_tabControl.TabPages["m_tabCase"].Name == m_tabControl.SelectedTab.Name)
            {
                currentCondition = m_MTabCase.m_Filter.m_strCondtion;
            }
            else if (m_tabControl.TabPages["m_tabPCBA"].Name == m_tabControl.SelectedTab.Name)
            {
                currentCondition = m_MTabPCBA.m_Filter.m_strCondtion;
            }
            return currentCondition;
        }
        /// <summary>
        /// Refreshs the current list.
        /// </summary>
        public void RefreshCurrentList()
        {
            Utils.WaitCursor();
            SmartSqlList sqlList = CurrentList();
            if (sqlList != null)
            {
                // These reads must happen before RefreshAll. The selected key, its previous
                // neighbour, the row count and the bound table are captured now and compared with
                // the refreshed list below. Column 0 is taken as the key that GoToRowWithValue
                // searches on.
                string strSelectedValue = sqlList.GetData(0, sqlList.m_iCurrentRowSelect);

                int iOldTotRow = sqlList.m_iTotRow;
                // With the first row selected this reads index -1, so whatever GetData returns for
                // an out-of-range row is what the selection goes to after a deletion.
                string strSelectedValueNext = sqlList.GetData(0, sqlList.m_iCurrentRowSelect - 1);
                string strNewValueToSet = "";

                DataTable dtBeforeRefresh = sqlList.m_CurrentDataTable;

                sqlList.RefreshAll(CurrentFilterCondition());

                // A one-row drop means the selected row was deleted, so the selection moves to the
                // row that stood just before it. This value was read before RefreshAll, because
                // after the refresh the old neighbour can no longer be found by index.
                if (iOldTotRow - 1 == sqlList.m_iTotRow)
                {
                    strNewValueToSet = strSelectedValueNext;
                }
                else if (iOldTotRow + 1 == sqlList.m_iTotRow)
                {
                    // A one-row gain means a row was added, so the selection jumps to the value
                    // that is not in the table captured before the refresh. Any other change in
                    // count, including no change, keeps the old selected value.
                    strNewValueToSet = sqlList.DifferentValue(dtBeforeRefresh);
                }
                else
                {
                    strNewValueToSet = strSelectedValue;
                }
                // The row is found by the value in column 0, not by its index. A value that no
                // longer exists, such as the empty string left when no branch set one, is handed
                // to GoToRowWithValue unchanged.
                sqlList.GoToRowWithValue(sqlList.GetColumnName(0), strNewValueToSet);

            }
            Utils.DefaultCursor();
        }

        /// <summary>
        /// Sets the tab focus.
        /// </summary>
        /// <param name="x_strTabName">Name of the x_ st tab.</param>
        public void SetTabFocus(string x_strTabName)
        {
            // A name with no matching page returns null from the lookup, and that null is assigned
            // to SelectedTab.
            m_tabControl.SelectedTab = m_tabControl.TabPages[x_strTabName];
        }

        /// <summary>
        /// Changes the name of the user.
        /// </summary>
        /// <param name="x_strUserName">Name of the x_ string user.</param>
        public void ChangeUserName(string x_strUserName)
        {
            // The m_MTab* objects can still be null if this runs before the constructor has
            // created them, so each one is checked first.
            int index = m_tabControl.SelectedIndex;
            string txt = "Log as : ";

            if (m_MTabPN != null)
            {
                m_MTabPN.m_strUserName = txt + x_strUserName;
            }

            if (m_MTabMPN != null)
            {
                m_MTabMPN.m_strUserName = txt + x_strUserName;
            }

            if (m_MTabCase != null)
            {
                m_MTabCase.m_strUserName = txt + x_strUserName;
            }

            if (m_MTabPCBA != null)
            {
                m_MTabPCBA.m_strUserName = txt + x_strUserName;
            }
        }
        #endregion
        #region Event

        /// <summary>
        /// Handles the ResizeEnd event of the Main control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void MainForm_ResizeEnd(object sender, EventArgs e)
        {
            ResizeTab();
        }
        
        /// <summary>
        /// Handles the Load event of the MainForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            ResizeTab();
        }

        /// <summary>
        /// Handles the Load event of the MainForm control when the initialization failed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void MainForm_LoadFailed(object sender, EventArgs e)
        {
            m_bCloseAlert = false;
            Close();
        }

        /// <summary>
        /// Handles the FormClosed event of the Main control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="x_FormClosed">The <see cref="FormClosedEventArgs"/> instance containing the event data.</param>
        private void Main_FormClosing(object sender, FormClosingEventArgs x_FormClosed)
        {
            CloseMain(x_FormClosed);
            // The cursor is reset even when the close is cancelled.
            Utils.DefaultCursor();
        }

        /// <summary>
        /// Handles the SizeChanged event of the MainForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            // SizeChanged resizes only when the form is maximized. Other size changes wait for
            // ResizeEnd, which maximizing does not raise.
            if (WindowState == FormWindowState.Maximized)
            {
                ResizeTab();
            }
        }

        /// <summary>
        /// Handles the selectedIndexChanged event of the m_tabControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void m_tabControl_selectedIndexChanged(object sender, EventArgs e)
        {
            ResizeTab();
            // Switching tabs reloads the newly selected list using that tab's own filter
            // condition.
            RefreshCurrentList();
        }

        #region Event Tab PN
        /// <summary>
        /// Calls when reload is clicked
        /// </summary>
        private void btnReload()
        {
            RefreshCurrentList();
        }
        /// <summary>
        /// Reloads the parameters.
        /// </summary>
        private void btnNewParams()
        {
            RefreshParams();
        }  
        /// <summary>
        /// if ChangeUserClick is clicked then this function is called.
        /// </summary>
        private void btnChangeUser()
        {
            m_InitEvent.ChangeUser();
        }
        #endregion
        #region Event Tab MPN
        /// <summary>
        /// Calls when reload is clicked
        /// </summary>
        private void btnReloadMPN()
        {
            RefreshCurrentList();
        }
        /// <summary>
        /// if ChangeUserClick is clicked then this function is called.
        /// </summary>
        private void btnChangeUserMPN()
        {
            m_InitEvent.ChangeUser();
        }
        #endregion
        #region Event Tab Case
        /// <summary>
        /// Calls when reload is clicked
        /// </summary>
        private void btnReloadCase()
        {
            RefreshCurrentList();
        }
        /// <summary>
        /// if ChangeUserClick is clicked then this function is called.
        /// </summary>
        private void btnChangeUserCase()
        {
            m_InitEvent.ChangeUser();
        }
        #endregion
        #region Event Tab PCBA
        /// <summary>
        /// Calls when reload is clicked
        /// </summary>
        private void btnReloadPCBA()
        {
            RefreshCurrentList();
        }
        /// <summary>
        /// if ChangeUserClick is clicked then this function is called.
        /// </summary>
        private void btnChangeUserPCBA()
        {

            m_InitEvent.ChangeUser();
        }
        /// <summary>
        /// Called when the selected index change in the PCBA's sql list.
        /// </summary>
        private void PCBAChangeIndex()
        {
            ChangeButtonStatePCBA();
        }
        /// <summary>
        /// Called when the sql list of the PCBA tab is binded.
        /// </summary>
        private void PCBADataBinded()
        {
            ChangeButtonStatePCBA();
        }
        #endregion
        #endregion
        #region Struct
        /// <summary>
        /// The structure for a button information
        /// </summary>
        public struct STParamsButton
        {
            /// <summary>
            /// The index in the menu/tabs
            /// </summary>
            public int m_iIndex;
            /// <summary>
            /// The button text
            /// </summary>
            public string m_strBtnText;
            /// <summary>
            /// The tooltip text
            /// </summary>
            public string m_strToolTipText;
            /// <summary>
            /// The button is enable
            /// </summary>
            public bool m_bEnable;
            /// <summary>
            /// The action the button send
            /// </summary>
            public Action m_ActButton;
            /// <summary>
            /// The button is hidden
            /// </summary>
            public bool m_bHide;
        }
        #endregion
        /// <summary>
        /// The header height in the button area
        /// </summary>
        public int m_iHeightHeader = 80;
        /// <summary>
        /// The button height in the button area
        /// </summary>
        public int m_iHeightButton = 100;
        /// <summary>
        /// Ask for a confirmation before closing the form
        /// </summary>
        public bool m_bCloseAlert = true;
        /// <summary>
        /// The last size of the tab control
        /// </summary>
        private Size m_LastSizeTab = new Size();

        /// <summary>
        /// The main tab control
        /// </summary>
        public TabControl m_tabControl;

        /// <summary>
        /// TabPageAdmin
        /// </summary>
        public TabPage m_TabPageAdmin;
        /// <summary>
        /// These designer controls live on the admin page, which is removed from the tab control at
        /// startup.
        /// </summary>
        public Panel m_PanelBtnAdmin;


        public GroupBox m_GroupBoxManageTable;
        public TextBox m_TBTableGBTable;

        public GroupBox m_GroupBoxUser;
        public TextBox m_TBUsernameGBUser;


        public GroupBox m_GroupBoxToolsPwd;
        public CheckBox m_CBHidePwd;
        public TextBox m_TBUsernameGBCrypt;
        public TextBox m_TBPasswordCryptedGBCrypt;
        public TextBox m_TBPasswordGBCrypt;


    }
}
