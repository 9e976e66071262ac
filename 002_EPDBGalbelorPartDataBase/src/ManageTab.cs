using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GUI;
using Tools;
using static EPDB_GalbelorPartDataBase.MainForm;



namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// This class is used to create and hold all components of a tab control
    /// </summary>
    public class ManageTab
    {
        //Tools
        /// <summary>
        /// Public value holding the object containing all the actions 
        /// </summary>
        public ActionSQlList m_ActOnList;


        /// <summary>
        /// Private value holding the opbject containing all parameters of Json file 
        /// </summary>
        private JSONParameters m_Params;

        /// <summary>
        /// Return the name of the tab
        /// </summary>
        public string m_strName
        {
            // Returns the prefixed name built in the constructor, not the tab's displayed title.
            get { return m_TabPage.Name; }
        }
        /// <summary>
        /// The tab itself
        /// </summary>
        private TabPage m_TabPage { get; set; }



        /// <summary>
        /// Reference of the database with which we make transaction
        /// </summary>
        public ManageDataBase m_ConnectedDataBase { get; set; }

        /// <summary>
        /// Filter parameters for this tabpage
        /// </summary>
        public FilterParameters m_ParamsFilter { get; set; }

        /// <summary>
        /// SqlList parameters for this tabpage
        /// </summary>
        public SqlListParameters m_ParamsSqlList { get; set; }



        /// <summary>
        /// List in graphical way showing all element of database
        /// </summary>
        public SmartSqlList m_SmartSqlList { get; set; }

        /// <summary>
        /// Filter to apply conditions on Sqllist
        /// </summary>
        public ManageFilter m_Filter { get; set; }

        /// <summary>
        /// TabControl containing all the tab pages 
        /// </summary>
        public TabControl m_TabControl { get; set; }

        /// <summary>
        /// Label containing the title of the tab
        /// </summary>
        private Label m_lbTitle { get; set; }

        /// <summary>
        /// Label indicating that the field under is a filter
        /// </summary>
        private Label m_lbFilter { get; set; }

        /// <summary>
        /// Label indicating the type of filter
        /// </summary>
        private Label m_lbFilter2 { get; set; }

        /// <summary>
        /// Label containing the version details
        /// </summary>
        private Label m_lbInfo { get; set; }

        /// <summary>
        /// Label containing the username which manage data
        /// </summary>
        private Label m_lbUserName { get; set; }
        /// <summary>
        /// Property to change and return the value of m_lbUserName
        /// </summary>
        public string m_strUserName
        {
            get { return m_lbUserName.Text; }
            set { m_lbUserName.Text = value; }
        }

        /// <summary>
        /// Group area containing the Lastbutton panel
        /// </summary>
        public GroupBox m_GBButtonArea { get; set; }

        /// <summary>
        /// Panel containing buttons to add / delete / modify data
        /// </summary>
        public CreateButtonArea m_ButtonArea { get; set; }

        /// <summary>
        /// Panel containing buttons to move in sqllist and other parameters 
        /// </summary>
        public Panel m_PanelLastButton { get; set; }

        /// <summary>
        /// Panel containing buttons containing tools 
        /// </summary>
        public Panel m_PanelBtnTools { get; set; }

        /// <summary>
        /// Buttonarea containing buttons at the right of the sqllist 
        /// </summary>
        public CreateButtonArea m_LastButtonArea { get; set; }

        /// <summary>
        /// Buttonarea containing buttons containing tools (PCBtools, Userguide...)
        /// </summary>
        public CreateButtonArea m_ToolsButton { get; set; }

        /// <summary>
        /// Table containing all radio buttons used for options 
        /// </summary>
        public RadioButton[] m_aRadioButtonOpt { get; set; }



        /// <summary>
        /// Property to change the title of this tab
        /// </summary>
        public string m_strTitle
        {
            set { m_lbTitle.Text = value; }
        }

        /// <summary>
        /// Action to be done when we press double click on username label
        /// </summary>
        public Action m_ActDClickLabelUsername = () => { }; 

        /// <summary>
        /// Action called when Radiobutton's state are changed
        /// </summary>
        public Action m_ActRadioButtonChanged = () => { };

        /// <summary>
        /// Action called to open file (pdf, folder...)
        /// </summary>
        private Action<string> m_ActOpenFile = x_strString => Utils.OpenFile(x_strString);

        /// <summary>
        /// Start Parameters 
        /// </summary>
        public int m_iNbButtons { get; } = 0;

        /// <summary>
        /// Height of the header strip above the filter. The filter labels are centered vertically
        /// within it.
        /// </summary>
        private int m_iHeightHeader { get; } = 80;

        /// <summary>
        /// Also used as the width of each top action button.
        /// </summary>
        private int m_iWidthButtonTools { get; } = 150;

        private int m_iBtnPerColumn { get; } = 3;

        private int m_iHeightButton { get; } = 25;

        /// <summary>
        /// Call an action when refreshing by m_Refresh button
        /// </summary>
        public Action m_ActRefresh = () => { };

        //Constructor
        public ManageTab(TabControl x_TabControl,
                         ManageDataBase x_ConnectedDataBase,
                         ParamsTab x_Params,
                         ActionSQlList x_Action,
                         Action x_ActionDClickUsername,
                         JSONParameters x_JsonParam
                         )
        {
            //Create the Tabpage 
            m_TabPage = new TabPage(x_Params.m_strTabTitle);
            // The page starts below the tab headers, at the height of the TabControl's items.
            m_TabPage.Location = new Point(0, x_TabControl.ItemSize.Height);
            // The tab name is derived from the tab title. m_strName returns it, so two tabs with
            // the same title share the same name.
            m_TabPage.Name = "m_tab" + x_Params.m_strTabTitle;
            m_TabPage.UseVisualStyleBackColor = true;
            x_TabControl.TabPages.Add(m_TabPage);
            //Autosize control when sizing the tab
            m_TabPage.Enter += (sender, e) => {
                AutosizeComponents();
            };
            m_TabPage.SizeChanged += (sender, e) => {
                AutosizeComponents();
            };
            //Parameters
            m_ConnectedDataBase = x_ConnectedDataBase;
            m_ParamsFilter = x_Params.x_ParamsFilter;
            m_ParamsSqlList = x_Params.x_ParamsSqlList;
            m_ActOnList = x_Action;
            m_ActDClickLabelUsername = x_ActionDClickUsername;
            m_Params = x_JsonParam;
            m_iNbButtons = x_Params.m_iNbButton;


            // CreateComponent runs only after the fields above are set. It uses the database, the
            // filter and list parameters, and m_iNbButtons.
            CreateComponent();

            //Assign parameters for buttons in create panel
            m_ButtonArea.ChangeParameter(x_Params.m_ParamsButton);
            //Assign title in tamplate (and after refresh label autosize
            m_strTitle = x_Params.m_strTitle;

            //Assign value to m_aRadioButtonOpt
            if (x_Params.m_strOption != null)
            {
                // AddParametersOption places buttons using m_LastButtonArea and m_GBButtonArea, so
                // it needs CreateComponent to have run first.
                AddParametersOption(x_Params.m_strOption);
            }
            //Assign refresh action to this.m_ActRefresh
            m_ActRefresh = () => { x_Params.m_Refresh(); };
            //Assign action in the case a radio button change of state
            m_ActRadioButtonChanged = x_Params.m_ActRadioButtonChanged;
        }

        /// <summary>
        /// Create all the item of tab page : radio button, list, panel etc...
        /// </summary>
        public void CreateComponent()
        {
            //Create title 
            m_lbTitle = new Label();
            m_lbTitle.AutoSize = true;
            m_lbTitle.Font = new Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_lbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            m_lbTitle.Name = "m_lbTitle";
            m_lbTitle.Text = "Find";
            m_lbTitle.Show();
            //Create filter label 
            m_lbFilter = new Label();
            m_lbFilter.AutoSize = true;
            m_lbFilter.Font = new Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_lbFilter.ForeColor = System.Drawing.Color.Red;
            m_lbFilter.Name = "m_lbFilterPN";
            m_lbFilter.Text = "Filter :";
            m_lbFilter.Show();
            //Create filter type label
            m_lbFilter2 = new Label();
            m_lbFilter2.AutoSize = true;
            m_lbFilter2.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            m_lbFilter2.ForeColor = Color.Red;
            m_lbFilter2.Name = "m_lbFilterPN2";
            // In a WinForms Label "&&" shows a single '&', because a single '&' marks a mnemonic.
            m_lbFilter2.Text = "*&&|VOID!<>";
            m_lbFilter2.Show();
            //Create FileVersionInfo label
            m_lbInfo = new Label();
            m_lbInfo.AutoSize = true;
            m_lbInfo.ForeColor = Color.CornflowerBlue;
            m_lbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_lbInfo.Name = "m_lbInfo";
            FileVersionInfo m_FileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            string strVersion = String.Format("{0}.{1}.{2}.{3}", m_FileVersionInfo.FileMajorPart, m_FileVersionInfo.FileMinorPart, m_FileVersionInfo.FileBuildPart, m_FileVersionInfo.FilePrivatePart);
            m_lbInfo.Text = String.Format("Version {0}", strVersion);
            m_lbInfo.Show();

            //Create username label
            m_lbUserName = new Label();
            m_lbUserName.AutoSize = true;
            m_lbUserName.ForeColor = Color.CornflowerBlue;
            m_lbUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_lbUserName.Name = "m_lbUserName";
            m_lbUserName.Cursor = Cursors.Hand;
            // The label is still empty at this point; the username is set later through
            // m_strUserName.
            m_lbUserName.Text = m_strUserName;
            m_lbUserName.DoubleClick += (sender, e) => {
                //on double clic actionOnDoubleClickUsername is called in mainform
                m_ActDClickLabelUsername();
            };
            m_lbUserName.Show();

            //Create filter panel (components are added in function InitFilter())
            m_Filter = new ManageFilter();
            m_Filter.Show();
            // InitFilter relies on m_ConnectedDataBase and m_ParamsFilter being assigned before
            // CreateComponent is called.
            InitFilter();

            //Create GroupBox (for buttons on top)
            m_GBButtonArea = new GroupBox();
            m_GBButtonArea.TabStop = false;
            m_GBButtonArea.Name = "m_ButtonAreaPN";

            
            //AdjustMenu -> set IHM for buttons on top (add/delete/modify ...)
            //Create panel containing buttons to perform actions on DB 
            m_ButtonArea = new CreateButtonArea(m_GBButtonArea);
            m_ButtonArea.m_PaddingHorizontal = 3;
            m_ButtonArea.m_iWidthButton = m_iWidthButtonTools;
            m_ButtonArea.m_iBtnPerCol = m_iBtnPerColumn;
            m_ButtonArea.m_iHeightButton = m_iHeightButton;
            // The number of top buttons is fixed here. ChangeParameter in the constructor should
            // only refer to indexes below m_iNbButtons.
            m_ButtonArea.CreateButton(m_iNbButtons);
            
            //AdjustMenu2 -> set IHM for panel containing buttons on right (go to firslast/refresh/etc)
            //Create panel containing move buttons 
            m_PanelLastButton = new Panel();
            m_PanelLastButton.TabStop = false;
            m_PanelLastButton.Name = "m_ButtonAreaPN";
            m_PanelLastButton.BorderStyle = BorderStyle.None;

            //Create button into created panel (first,last,refresh buttons) | IHM is set in AutosizeComponents
            m_LastButtonArea = new CreateButtonArea(m_PanelLastButton);
            m_LastButtonArea.m_PaddingHorizontal = 7;
            m_LastButtonArea.m_iWidthButton = 100;
            m_LastButtonArea.CreateButton(3);
            // m_iIndex selects one of the three buttons just created, so it must stay within 0..2.
            m_LastButtonArea.ChangeParameter(new List<STParamsButton>()
            {
                new STParamsButton(){
                    m_iIndex = 0,
                    m_ActButton = () => { GoTo1stRow(); },
                    m_bEnable = true,
                    m_strBtnText = "First"
                },
                new STParamsButton()
                {
                    m_iIndex = 1,
                    m_ActButton = () => { GoToLastRow(); },
                    m_bEnable = true,
                    m_strBtnText = "Last"
                },
                new STParamsButton()
                {
                    m_iIndex = 2,
                    m_ActButton = () => { m_ActRefresh(); },
                    m_bEnable = true,
                    m_strBtnText = "Refresh"
                }
            });
            
            //AdjustMenu3 -> set IHM for panel of tools button (PCBtool, User Guide, etc...)
            //Create panel containing buttons 
            m_PanelBtnTools = new Panel();
            m_PanelBtnTools.TabStop = false;
            m_PanelBtnTools.Name = "m_ButtonAreaTools";
            m_PanelBtnTools.BorderStyle = BorderStyle.None;

            m_ToolsButton = new CreateButtonArea(m_PanelBtnTools);
            m_ToolsButton.m_PaddingHorizontal = 5;
            m_ToolsButton.m_iWidthButton = 80;
            m_ToolsButton.m_iBtnPerCol = 1;
            m_ToolsButton.CreateButton(2);
            m_ToolsButton.ChangeParameter(new List<STParamsButton>()
            {
                new STParamsButton(){
                    m_iIndex = 0,
                    m_ActButton = () => { m_ActOpenFile(m_Params.Applications.PCBtools); }, //use action to open eagle pcb tool 
                    m_bEnable = true,
                    m_strBtnText = "PCB Tools"
                },
                new STParamsButton(){
                    m_iIndex = 1,
                    m_ActButton = () => { m_ActOpenFile(m_Params.Applications.UserGuide); }, //use action to user guide 
                    m_bEnable = true,
                    m_strBtnText = "User Guide"
                }
            });
            //Set font of buttons in bold+underline
            m_ToolsButton.ChangeFont(0, new Font(m_ToolsButton.m_Button[0].Font, FontStyle.Bold | FontStyle.Underline));
            m_ToolsButton.ChangeFont(1, new Font(m_ToolsButton.m_Button[1].Font, FontStyle.Bold | FontStyle.Underline));


            //Create SmartSqlList (component assigned in InitSqllist function )
            m_SmartSqlList = new SmartSqlList();
            m_SmartSqlList.Show();
            InitSqlList();
            
            //Add all the components to the tab
            m_TabPage.Controls.Add(m_lbTitle);
            m_TabPage.Controls.Add(m_lbFilter);
            m_TabPage.Controls.Add(m_lbFilter2);
            m_TabPage.Controls.Add(m_lbInfo);
            m_TabPage.Controls.Add(m_lbUserName);
            m_TabPage.Controls.Add(m_Filter);
            m_TabPage.Controls.Add(m_GBButtonArea);
            m_TabPage.Controls.Add(m_PanelBtnTools);
            m_TabPage.Controls.Add(m_SmartSqlList);

            //Add components to other container
            m_GBButtonArea.Controls.Add(m_PanelLastButton);

            // This is the first layout pass. The constructor sets the title afterwards, and the
            // resize/enter events position it again later.
            AutosizeComponents();
        }

        /// <summary>
        /// Useful function to refresh sqllist after modify database 
        /// </summary>
        public void RefreshList()
        {
            //get datas
            var strOldFirstPartNumber = m_SmartSqlList.GetData(0, m_SmartSqlList.m_iCurrentRowSelect);
            var iOldTotRow = m_SmartSqlList.m_iTotRow;
            // When the selected row is 0 this asks for row -1; its result is only used if exactly
            // one row disappeared after the refresh.
            var strOldFirstPartNumberPreviousRow = m_SmartSqlList.GetData(0, m_SmartSqlList.m_iCurrentRowSelect-1);
            // The table is copied before RefreshAll replaces it, so that after an insert
            // DifferentValue can compare the old rows with the new ones and find the added value.
            var m_CurrentDataTable = m_SmartSqlList.m_CurrentDataTable.Copy();
            var strPN = strOldFirstPartNumber;

            //refresh ListView
            m_SmartSqlList.RefreshAll(m_Filter.m_strCondtion);
            
            //setting position of focusing row
            if (iOldTotRow - 1 == m_SmartSqlList.m_iTotRow)
                strPN = strOldFirstPartNumberPreviousRow;
            else if (iOldTotRow + 1 == m_SmartSqlList.m_iTotRow)
                strPN = m_SmartSqlList.DifferentValue(m_CurrentDataTable);

            //focus on good line
            m_SmartSqlList.GoToRowWithValue(m_SmartSqlList.GetColumnName(0), strPN);
        }

        /// <summary>
        /// Put radio button with their values in a panel and show it 
        /// </summary>
        /// <param name="x_strOption">The value to put next to RadioButtons component</param>
        public void AddParametersOption(string[] x_strOption)
        {
            m_aRadioButtonOpt = new RadioButton[x_strOption.Length];
            for (int i = 0; i < x_strOption.Length; i++)
            {

                //Set options for the radio button
                m_aRadioButtonOpt[i] = new RadioButton();
                m_aRadioButtonOpt[i].AutoSize = true;
                m_aRadioButtonOpt[i].Name = "m_RadioButtonOpt" + i;
                m_aRadioButtonOpt[i].TabIndex = i;
                m_aRadioButtonOpt[i].TabStop = true;
                //Check if the radiobutton need to be checked at init
                if (x_strOption[i].Split(';').Length > 1)
                {
                    m_aRadioButtonOpt[i].Text = x_strOption[i].Split(';')[0];
                    m_aRadioButtonOpt[i].Checked = true;

                }
                else
                {
                    m_aRadioButtonOpt[i].Text = x_strOption[i];
                }
                m_aRadioButtonOpt[i].UseVisualStyleBackColor = true;
                m_aRadioButtonOpt[i].Size = new Size(80, 17);
                //radiobutton at left of another one are placed under them
                m_aRadioButtonOpt[i].Location = new Point(10 + m_LastButtonArea.m_PaddingHorizontal + m_LastButtonArea.m_iWidthButton + (m_aRadioButtonOpt[i].Width * (i / 2)), (m_GBButtonArea.Height / 4) * ((i % 2) + 1));

                //Add components 
                m_PanelLastButton.Controls.Add(m_aRadioButtonOpt[i]);

                //Add event when checking state
                m_aRadioButtonOpt[i].CheckedChanged += (x_sender, e) => {
                    var rb = (RadioButton)x_sender;
                    // CheckedChanged also fires on the button that loses the check. This test
                    // makes sure the action runs once per change, for the button that was just
                    // checked.
                    if (rb.Checked)
                    {
                        m_ActRadioButtonChanged();
                    }
                };
            }
            AutosizeComponents();
        }
        /// <summary>
        /// Return the value of the radiobutton whicj is checked
        /// </summary>
        /// <returns></returns>
        public string ParamsChecked()
        {
            // When no button is checked this returns an empty string. If more than one is checked,
            // the last one in the array wins.
            string strSelect = "";
            // If m_aRadioButtonOpt is null, this loop throws. The array is only created when the
            // tab was built with options.
            for (int i = 0; i < m_aRadioButtonOpt.Length; i++)
            {
                if (m_aRadioButtonOpt[i].Checked)
                {
                    strSelect = m_aRadioButtonOpt[i].Text;
                }
            }
            return strSelect;
        }

        #region Component configuration                
        /// <summary>
        /// Adjust components on the form
        /// </summary>
        public void AutosizeComponents()
        {
            //If the tabpage is bigger than filter's elements show components
            if (m_TabPage.Size.Width > m_Filter.m_iWidthMax) // the size of the tab is bigger enough to display all elements of this page
            {
                m_TabPage.AutoScroll = false;
                m_lbFilter.Location = new Point(0, m_iHeightHeader / 2 - m_lbFilter.Size.Height / 2); // label on top left of SqlList
                m_lbFilter2.Location = new Point(m_lbFilter.Size.Width + 5, m_lbFilter.Location.Y + (m_lbFilter.Size.Height - m_lbFilter2.Height) / 2);
                m_lbTitle.Location = new Point(m_TabPage.Size.Width / 2 - m_lbTitle.Size.Width / 2, 5); //Title centered on top of form
                m_lbInfo.Location = new Point(m_TabPage.Size.Width - m_lbInfo.Size.Width - 15, 5); // FileVersionInfo on top Right
                m_lbUserName.Location = new Point(m_lbInfo.Location.X, m_lbInfo.Location.Y + m_lbInfo.Size.Height); ;


                m_PanelBtnTools.Size = m_ToolsButton.GetSize();
                // The tools panel sits immediately left of the version label, so it is placed only
                // after m_lbInfo has been positioned.
                m_PanelBtnTools.Location = new Point(m_lbInfo.Location.X - m_PanelBtnTools.Size.Width, 0);

                
                m_Filter.Location = new Point(0, m_iHeightHeader);
                m_Filter.AutoAdjustSize(m_TabPage.Size);


                m_GBButtonArea.Location = new Point(0, m_Filter.Location.Y + m_Filter.Size.Height + 10); // GroupBox under filter panel 
                // The height holds one column of top buttons, m_iBtnPerCol high, plus a 10-pixel
                // margin. With 3 per column, 25-pixel buttons and vertical padding p, this is
                // 3*(25+p)+10.
                m_GBButtonArea.Size = new Size(m_TabPage.Size.Width, m_ButtonArea.m_iBtnPerCol * (m_ButtonArea.m_iHeightButton + m_ButtonArea.m_PaddingVertical) + 10); // Size of GroupBox is size need to put all create buttons + 10px 
                
                // The move/refresh panel starts right where the action buttons end, inside the
                // same group box.
                m_PanelLastButton.Location = new Point(m_ButtonArea.GetWidth(), 0); // Panel containing buttons (move+refresh) after create panel
                m_PanelLastButton.Size = new Size(m_LastButtonArea.GetWidth(), m_GBButtonArea.Size.Height);

                //if there is radio button, we adjust size and location to support it
                if (m_aRadioButtonOpt != null)
                {
                    // The panel is widened by one 80-pixel column for every two radio buttons,
                    // with an odd count rounded up. Five buttons give three columns, so 240 extra
                    // pixels. The 80 has to stay equal to the width given to each radio button.
                    m_PanelLastButton.Size += new Size(((m_aRadioButtonOpt.Length % 2 == 0 ? m_aRadioButtonOpt.Length / 2 : m_aRadioButtonOpt.Length / 2 + 1) * 80), 0);
                }

                // Each block is stacked 10 pixels below the one above, so the list has to be
                // positioned after the group box has been sized.
                m_SmartSqlList.Location = new Point(0, m_GBButtonArea.Location.Y + m_GBButtonArea.Size.Height + 10);

                // The list gets all the space left below its top edge.
                m_SmartSqlList.MaxSize(new Size(m_TabPage.Size.Width, m_TabPage.Size.Height - m_SmartSqlList.Location.Y));


            }
            else  // the size of the window is too small so the main form will be display with a scroll bar
            {

                m_SmartSqlList.AdjustSize(new Size(m_Filter.m_iWidthMax, m_SmartSqlList.Location.Y - SystemInformation.VerticalScrollBarWidth + 10));

                //allow the use of scroll bar on the tabpage
                m_TabPage.AutoScroll = true;
            }
        }

        /// <summary>
        /// Change parameters of the current tab 
        /// </summary>
        /// <param name="x_ParamsFilter">Filter parameter to set</param>
        /// <param name="x_ParamsSqlList">SqlList parameter to set</param>
        public void ChangeParams(FilterParameters x_ParamsFilter, SqlListParameters x_ParamsSqlList)
        {
            //setting new params from parameters
            m_ParamsFilter = x_ParamsFilter;
            m_ParamsSqlList = x_ParamsSqlList;
            //init Form with new parameters
            InitSqlList();
            InitFilter();
        }

        /// <summary>
        /// Initialization of SqlList with params in sqllistparams
        /// </summary>
        public void InitSqlList()
        {
            //assign database variables to list
            m_SmartSqlList.m_ConnectedDataBase = m_ConnectedDataBase;
            m_SmartSqlList.m_Params = m_ParamsSqlList.SqlList;
            m_SmartSqlList.m_ParamsSmartList = m_ParamsSqlList.SmartSqlList;

            m_SmartSqlList.m_ActionOnList = m_ActOnList;

            m_SmartSqlList.m_RowSelection = true;

            //show database
            m_SmartSqlList.RefreshAll();
        }

        /// <summary>
        /// Initialization of Filter with parameters in ParamsFilter
        /// </summary>
        public void InitFilter()
        {
            //Clear any filter exist
            m_Filter.ClearAllFilter();
            //assign variables to filter
            m_Filter.m_ConnectedDatabase = m_ConnectedDataBase;
            m_Filter.m_Params = m_ParamsFilter.Filter;
            m_Filter.m_TextBoxAssociation.AddRange(m_ParamsFilter.TextBox);
            m_Filter.Initialization();

            //When validating textbox refreshlist is called
            m_Filter.m_ActValidationTextBox = () => { RefreshList(); };

            m_Filter.AutoAdjustColumn();
        }



        public void GoTo1stRow()
        {
            m_SmartSqlList.GoTo1stRow();
        }

        public void GoToLastRow()
        {
            m_SmartSqlList.GoToLastRow();
        }
        #endregion

        public void AutoSizeList()
        {
            m_SmartSqlList.AutoAdjust();
        }

        public string GetSelectedValue(string x_strCol)
        {
            return m_SmartSqlList.GetData(x_strCol);
        }
    }
}
