/*
 * Builds a panel of filter controls from a list of slot descriptions, lays them out in columns and
 * joins their conditions into one condition string combined with AND. Each slot in
 * m_TextBoxAssociation is a text box, a list or a three-state check box. Init creates the matching
 * control and appends it to one of three per-type lists, so a slot's control is found by counting
 * earlier slots of the same type, which most public methods do again inline. Validating a child
 * control calls Validation, which rebuilds m_strCondtion and raises m_ActValidationTextBox only
 * when the condition changed, while every edit raises m_ActOnDataChanged. m_Params,
 * m_TextBoxAssociation and m_ConnectedDatabase have to be set before Initialization, and
 * Initialization has to run before any index-based method.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Tools;
    
namespace GUI
{
    public partial class ManageFilter : UserControl
    {
        /// <summary>
        /// Controls for SmartTextBox slots, in slot order: a slot's position here is the number of
        /// earlier SmartTextBox slots. m_aSearchList and m_aSmartCheckBox follow the same rule for
        /// their own types.
        /// </summary>
        public List<SmartTextBox> m_aInputTextBox;          
        public List<SmartList> m_aSearchList;               
        public List<SmartCheckBoxThreeState> m_aSmartCheckBox; 
        protected Stopwatch sw = new System.Diagnostics.Stopwatch();    //Stopwatch monitor
        protected MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();
        /// <summary>
        /// Copy of each slot's TType, filled by Init. AutoAdjustTextBox reads it to pick which list
        /// holds the control for slot i.
        /// </summary>
        protected ParamsTextBox.TypeTextBox[] m_TType;
        /// <summary>
        /// Starting at "1" means that when no control has a condition yet, the first Validation
        /// produces "1" again and raises nothing.
        /// </summary>
        protected string m_strConditionOld = "1";       //Condtion for last validation
        /// <summary>
        /// "1" is what Validation writes when no control has a non-empty condition.
        /// </summary>
        public string m_strCondtion = "1";              //Condition for this validation
        /// <summary>
        /// Sum of WidthColumn over the first NbColumn columns, recomputed only by Init.
        /// AutoAdjustSize(Size) changes the widths without updating it.
        /// </summary>
        public int m_iWidthMax = 0;                     //With total for all the ManageFiltre
        /// <summary>
        /// One entry per slot, in layout and tab order. It must hold at least m_Params.NbTextBox
        /// entries before Initialization, because Init and the lookup methods index it up to that
        /// count.
        /// </summary>
        public List<ParamsTextBox> m_TextBoxAssociation = new List<ParamsTextBox>();
        /// <summary>
        /// Handed to every SmartTextBox and SmartList when it is created, so it has to be set
        /// before Initialization.
        /// </summary>
        public ManageDataBase m_ConnectedDatabase;      //Class Database
        public System.Action m_ActValidationTextBox = () => { };     //ACTION IT WILL BE TOLD WHEN MUST SEARCH DATA
        /// <summary>
        /// Raised on every text change, list selection change or check state change. The lambdas
        /// that raise it do not rebuild m_strCondtion.
        /// </summary>
        public System.Action m_ActOnDataChanged = () => { };
        /// <summary>
        /// Slot count, column count, column widths and spacing used by Init and the layout methods.
        /// InitParam fills in default values.
        /// </summary>
        public ParamsFilter m_Params = new ParamsFilter();
        /// <summary>
        /// The three lists exist before InitializeComponent, so they are never null. No child
        /// control is created until Initialization.
        /// </summary>
        public ManageFilter()
        {
            m_aInputTextBox = new List<SmartTextBox>();
            m_aSearchList = new List<SmartList>();
            m_aSmartCheckBox = new List<SmartCheckBoxThreeState>();
            InitializeComponent();
            if (Global.DebugMode) { BorderStyle = BorderStyle.FixedSingle; }
        }
        /// <summary>
        /// Clear only drops the list references: controls from an earlier run stay in Controls, and
        /// ClearAllFilter is what removes them. Init needs the lists empty because it addresses
        /// each new control by a counter that starts at 0.
        /// </summary>
        public void Initialization()
        {
            m_aSearchList.Clear(); //Delete all preexist List
            m_aInputTextBox.Clear(); //Delete all preexist Tb
            m_aSmartCheckBox.Clear(); //Delete all preexist Cb
            //Set behavior to search Text
            for (int i = 0; i < m_TextBoxAssociation.Count; ++i)
                m_TextBoxAssociation[i].TFonction = ParamsTextBox.Fonction.Search;
            // TFonction is set on every slot above before Init hands these ParamsTextBox objects
            // to the new controls.
            Init();
        }
        /// <summary>
        /// Creates one control per slot and sets TabIndex to the slot index, so Tab and Enter
        /// follow slot order whatever the type. Each per-type counter equals the new control's
        /// position in its list only because the lists start empty.
        /// </summary>
        protected void Init()
        {
            m_iWidthMax = 0;
            // Reallocated on every call, so its length matches the current NbTextBox.
            m_TType = new ParamsTextBox.TypeTextBox[m_Params.NbTextBox];
            int iIndexInputTb = 0;      //Counter For TextBox
            int iIndexList = 0;         //Counter For Combobox
            int iIndexCb = 0;           //Counter For Checkbox
            //"ParamsTextBox" only defined + Initialization
            for (int i = 0; i < m_Params.NbTextBox; i++)
            {
                m_TType[i] = m_TextBoxAssociation[i].TType;
                switch (m_TType[i])
                {
                    case ParamsTextBox.TypeTextBox.SmartTextBox:
                        InitSearchBox(iIndexInputTb, m_TextBoxAssociation[i]);
                        m_aInputTextBox[iIndexInputTb].TabIndex = i;
                        ++iIndexInputTb;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartList:
                        InitSearchList(iIndexList, m_TextBoxAssociation[i]);
                        m_aSearchList[iIndexList].TabIndex = i;
                        ++iIndexList;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartCheckBox:
                        InitCheckBox(iIndexCb, m_TextBoxAssociation[i]);
                        m_aSmartCheckBox[iIndexCb].TabIndex = i;
                        ++iIndexCb;
                        break;
                    // An unknown type gets no control. The control count then stays below
                    // NbTextBox, and AutoAdjustTextBox returns without placing anything.
                    default:
                        MessageBox.Show("Error Switch\nManagerFilter.cs\nl79");
                        break;
                }
            }
            // With the InitParam defaults of 200, 200 and 500 this gives 900.
            for (int i = 0; i < m_Params.NbColumn; ++i)
                m_iWidthMax += m_Params.WidthColumn[i];
            // Every slot now has a control, so this call passes the completeness check in
            // AutoAdjustTextBox and places all of them.
            AutoAdjustTextBox();
        }
        //Tells your filter that it has to learn to be a CheckBox
        protected void InitCheckBox(int x_iIndex, ParamsTextBox x_Param)
        {
            // Appended at position x_iIndex, which is what Init's counter expects. It sits at the
            // origin until AutoAdjustTextBox moves it.
            m_aSmartCheckBox.Add(new SmartCheckBoxThreeState(x_Param));
            this.Controls.Add(m_aSmartCheckBox[x_iIndex]);
            m_aSmartCheckBox[x_iIndex].Location = new Point(0, 0);
            m_aSmartCheckBox[x_iIndex].ResizeAuto();
            // Validating the check box rebuilds the whole panel's condition, while a state change
            // only raises m_ActOnDataChanged.
            m_aSmartCheckBox[x_iIndex].m_ActValidated = () =>
            {
                Validation();
            };
            m_aSmartCheckBox[x_iIndex].m_ActStateChanged = () =>
            {
                m_ActOnDataChanged();
            };
            // Initial state comes from the slot's parameters. EnableTB can change it later.
            m_aSmartCheckBox[x_iIndex].Enabled = x_Param.Enabled;
            m_aSmartCheckBox[x_iIndex].Show();
        }
        //Tells your filter that it has to learn to be a Combobox
        protected void InitSearchList(int x_iIndex, ParamsTextBox x_Param)
        {
            m_aSearchList.Add(new SmartList(x_Param, m_ConnectedDatabase));
            this.Controls.Add(m_aSearchList[x_iIndex]);
            m_aSearchList[x_iIndex].Location = new Point(0, 0);
            m_aSearchList[x_iIndex].ResizeAuto();
            // SelectNextControl with forward, tab-stop-only, nested and wrap set: Enter moves
            // focus to the next tab stop inside this control and wraps from the last one back to
            // the first.
            m_aSearchList[x_iIndex].m_ActKeyEnter = () =>
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            };
            m_aSearchList[x_iIndex].m_ActValidated = () =>
            {
                Validation();       //ACTION IT WILL BE TOLD WHEN MUST SEARCH DATA
            };
            m_aSearchList[x_iIndex].m_ActSelectedIndexChanged = () =>
            {
                m_ActOnDataChanged();
            };
            m_aSearchList[x_iIndex].Enabled = x_Param.Enabled;
            // Only enabled lists call FillData at creation. EnableTB later only sets Enabled and
            // does not call FillData.
            if (m_aSearchList[x_iIndex].Enabled)
                m_aSearchList[x_iIndex].FillData();
            m_aSearchList[x_iIndex].Show();
        }
        //Tells your filter that it has to learn to be a InputTextBox
        protected void InitSearchBox(int x_iIndex, ParamsTextBox x_Param)
        {
            // Same wiring as InitSearchList, without a data fill. Typing raises
            // m_ActOnDataChanged, and validation rebuilds the condition.
            m_aInputTextBox.Add(new SmartTextBox(x_Param, m_ConnectedDatabase));
            this.Controls.Add(m_aInputTextBox[x_iIndex]);
            m_aInputTextBox[x_iIndex].Location = new Point(0, 0);
            m_aInputTextBox[x_iIndex].ResizeAuto();
            m_aInputTextBox[x_iIndex].m_ActKeyEnter = () =>
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            };
            m_aInputTextBox[x_iIndex].m_ActValidated = () =>
            {
                Validation();         //ACTION IT WILL BE TOLD WHEN MUST SEARCH DATA
            };
            m_aInputTextBox[x_iIndex].m_ActTextChanged = () =>
            {
                m_ActOnDataChanged();
            };
            m_aInputTextBox[x_iIndex].Enabled = x_Param.Enabled;
            m_aInputTextBox[x_iIndex].Show();
        }
        /// <summary>
        /// Removes every child filter control from this control and forgets the slot descriptions.
        /// m_Params and m_strCondtion are left as they are, so m_TextBoxAssociation has to be
        /// refilled with NbTextBox entries before the next Initialization.
        /// </summary>
        public void ClearAllFilter()
        {
            for (int i = 0; i < m_aInputTextBox.Count; i++)
            {
                this.Controls.Remove(m_aInputTextBox[i]);
            }
            for (int i = 0; i < m_aSearchList.Count; i++)
            {
                this.Controls.Remove(m_aSearchList[i]);
            }
            for(int i = 0 ; i < m_aSmartCheckBox.Count ; ++i)
            {
                this.Controls.Remove(m_aSmartCheckBox[i]);
            }
            m_aSearchList.Clear();
            m_aInputTextBox.Clear();
            m_aSmartCheckBox.Clear();
            m_TextBoxAssociation.Clear();
        }
        /// <summary>
        /// Empties each control's input and has it recompute its own condition, but does not call
        /// Validation. m_strCondtion and m_ActValidationTextBox therefore keep the old filter until
        /// the next Validation.
        /// </summary>
        public void ClearAllTextBox()
        {
            for(int i = 0 ; i < m_aInputTextBox.Count ; ++i)
            {
                m_aInputTextBox[i].m_InputTextBox = "";
                m_aInputTextBox[i].SetCondition();
            }
            for(int i = 0 ; i < m_aSearchList.Count ; ++i)
            {
                m_aSearchList[i].m_InputList = "";
                m_aSearchList[i].SetCondition();
            }
            for (int i = 0 ; i < m_aSmartCheckBox.Count ; ++i) 
            {
                m_aSmartCheckBox[i].m_InputCheckBox = "";
                m_aSmartCheckBox[i].SetCondition();
            }
        }
        /// <summary>
        /// Default layout: 15 slots in 3 columns of 5 rows, widths 200, 200 and 500, 5 between rows
        /// and a gap of 10 between columns. Only m_Params is set, so m_TextBoxAssociation must
        /// still supply 15 entries.
        /// </summary>
        public void InitParam()
        {
            m_Params.NbTextBox = 15;
            m_Params.NbColumn = 3;

            m_Params.VerticalSpace = 5;
            m_Params.HorizontalSpace = 10;
            m_Params.HorizontalPaddingLeft = 2;

            m_Params.WidthColumn = new int[m_Params.NbColumn];
            for (int i = 0; i < m_Params.WidthColumn.Length; ++i)
                m_Params.WidthColumn[i] = 200;

            // Only the third column is widened, and only when there are more than two columns.
            if (m_Params.WidthColumn.Length > 2)
                m_Params.WidthColumn[2] = 500;
        }
        //Get The index of your textbox from table's name and column's name
        public int GetTextBox(string x_strTable, string x_strField)
        {
            // Table and field are compared case-insensitively. A slot index comes back only when
            // exactly one slot matches, so both no match and two slots with the same table and
            // field give -1.
            int iNbSameFields = 0;
            int iIndexTextBox = -1;
            for (int i = 0; i < m_Params.NbTextBox; i++)
            {
                if (m_TextBoxAssociation[i].Field.ToUpper() == x_strField.ToUpper() && m_TextBoxAssociation[i].TableName.ToUpper() == x_strTable.ToUpper())
                {
                    iNbSameFields++;
                    iIndexTextBox = i;
                }
            }
            return iNbSameFields == 1 ? iIndexTextBox : -1;
        }
        public void SetValue(string x_strTable, string x_strField, string x_strValue)
        {
            // A missing or ambiguous slot only shows a warning. Validation still runs afterwards,
            // so it can raise m_ActValidationTextBox for changes made through other methods.
            int i = GetTextBox(x_strTable, x_strField);
            if (i > -1)
            {
                SetDataTextBox(x_strValue, i);
            }
            else
            {
                MessageBox.Show("Couldn't find textbox index", "ManageFilter.cs", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            Validation();
        }
        /// <summary>
        /// Converts a slot index into the index within its type's list by counting slots of each
        /// type from 0 up to and including that slot. Example: slots TextBox, List, TextBox with
        /// index 2 leave the text-box count at 1, so the third slot is m_aInputTextBox[1]. An
        /// unknown type returns -1.
        /// </summary>
        public int GetIndexType(int x_iIndexTextBoxAssociation, ParamsTextBox.TypeTextBox x_TType)
        {
            int iIndexInputTb = -1;
            int iIndexList = -1;
            int iIndexCb = -1;
            int iRet = -1;

            for (int i = 0; i <= x_iIndexTextBoxAssociation; ++i)
            {
                switch(m_TextBoxAssociation[i].TType)
                {
                    case ParamsTextBox.TypeTextBox.SmartTextBox:
                        ++iIndexInputTb;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartList:
                        ++iIndexList;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartCheckBox:
                        ++iIndexCb;
                        break;
                    default:
                        MessageBox.Show("Error managefilter.cs l275");
                        break;
                }
            }
            switch(m_TextBoxAssociation[x_iIndexTextBoxAssociation].TType)
            {
                case ParamsTextBox.TypeTextBox.SmartTextBox:
                    iRet = iIndexInputTb;
                    break;
                case ParamsTextBox.TypeTextBox.SmartList:
                    iRet = iIndexList;
                    break;
                case ParamsTextBox.TypeTextBox.SmartCheckBox:
                    iRet = iIndexCb;
                    break;
                default:
                    MessageBox.Show("Error managefilter.cs l292");
                    break;
            }
            return iRet;
        }
        //Modify textbox value
        public void SetDataTextBox(string x_strValue, int x_iIndexTextBox)
        {
            // Same slot-to-list mapping as GetIndexType. The value is stored and the control
            // recomputes its own condition, but Validation is left to the caller, as SetValue
            // does.
            int iIndexInputTb = -1;
            int iIndexList = -1;
            int iIndexCb = -1;
            for (int i = 0; i <= x_iIndexTextBox; i++)
            {
                switch (m_TextBoxAssociation[i].TType)
                {
                    case ParamsTextBox.TypeTextBox.SmartTextBox:
                        iIndexInputTb++;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartList:
                        iIndexList++;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartCheckBox:
                        iIndexCb++;
                        break;
                    default:
                        MessageBox.Show("Error managefilter.cs l241");
                        break;
                }
            }
            // A slot of unknown type is left unchanged.
            switch (m_TextBoxAssociation[x_iIndexTextBox].TType)
            {
                case ParamsTextBox.TypeTextBox.SmartTextBox:
                    m_aInputTextBox[iIndexInputTb].m_InputTextBox = x_strValue;
                    m_aInputTextBox[iIndexInputTb].SetCondition();
                    break;
                case ParamsTextBox.TypeTextBox.SmartList:
                    m_aSearchList[iIndexList].m_InputList = x_strValue;
                    m_aSearchList[iIndexList].SetCondition();
                    break;
                case ParamsTextBox.TypeTextBox.SmartCheckBox:
                    m_aSmartCheckBox[iIndexCb].m_InputCheckBox = x_strValue;
                    m_aSmartCheckBox[iIndexCb].SetCondition();
                    break;
            }
        }
        /// <summary>
        /// Returns the raw input stored in the slot's control, not its condition, or "" when the
        /// slot type is unknown.
        /// </summary>
        public string GetDataTextBox(int x_iIndexTextBox)
        {
            int iIndexInputTb = -1;
            int iIndexList = -1;
            int iIndexCb = -1;
            string strRet = "";

            for (int i = 0; i <= x_iIndexTextBox; i++)
            {
                switch (m_TextBoxAssociation[i].TType)
                {
                    case ParamsTextBox.TypeTextBox.SmartTextBox:
                        iIndexInputTb++;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartList:
                        iIndexList++;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartCheckBox:
                        iIndexCb++;
                        break;
                    default:
                        MessageBox.Show("Error managefilter.cs l241");
                        break;
                }
            }
            switch (m_TextBoxAssociation[x_iIndexTextBox].TType)
            {
                case ParamsTextBox.TypeTextBox.SmartTextBox:
                    strRet = m_aInputTextBox[iIndexInputTb].m_InputTextBox;
                    break;
                case ParamsTextBox.TypeTextBox.SmartList:
                    strRet = m_aSearchList[iIndexList].m_InputList;
                    break;
                case ParamsTextBox.TypeTextBox.SmartCheckBox:
                    strRet = m_aSmartCheckBox[iIndexCb].m_InputCheckBox;
                    break;
            }
            return strRet;
        }
        //Enable or disable a textbox
        public void EnableTB(int x_iIndexTextBox)
        {
            EnableTB(x_iIndexTextBox, true);
        }
        public void DisableTB(int x_iIndexTextBox)
        {
            EnableTB(x_iIndexTextBox, false);
        }
        /// <summary>
        /// Shared by EnableTB and DisableTB: maps the slot to its list index as GetIndexType does,
        /// then sets Enabled. Neither the condition nor the list data is refreshed.
        /// </summary>
        public void EnableTB(int x_iIndexTextBox, bool l_bEnable)
        {
            int iIndexInputTb = -1;
            int iIndexList = -1;
            int iIndexCb = -1;
            for (int i = 0; i <= x_iIndexTextBox; i++)
            {
                switch (m_TextBoxAssociation[i].TType)
                {
                    case ParamsTextBox.TypeTextBox.SmartTextBox:
                        iIndexInputTb++;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartList:
                        iIndexList++;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartCheckBox:
                        iIndexCb++;
                        break;
                    default:
                        MessageBox.Show("Error managefilter.cs l241");
                        break;
                }
            }
            switch (m_TextBoxAssociation[x_iIndexTextBox].TType)
            {
                case ParamsTextBox.TypeTextBox.SmartTextBox:
                    m_aInputTextBox[iIndexInputTb].Enabled = l_bEnable;
                    break;
                case ParamsTextBox.TypeTextBox.SmartList:
                    m_aSearchList[iIndexList].Enabled = l_bEnable;
                    break;
                case ParamsTextBox.TypeTextBox.SmartCheckBox:
                    m_aSmartCheckBox[iIndexCb].Enabled = l_bEnable;
                    break;
            }
        }
        /// <summary>
        /// Only SmartList slots have anything to reload. Other slot types are accepted and ignored.
        /// </summary>
        public void RefreshList(int x_iIndexTextBox)
        {
            int iIndexInputTb = -1;
            int iIndexList = -1;
            int iIndexCb = -1;
            for (int i = 0; i <= x_iIndexTextBox; i++)
            {
                switch (m_TextBoxAssociation[i].TType)
                {
                    case ParamsTextBox.TypeTextBox.SmartTextBox:
                        iIndexInputTb++;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartList:
                        iIndexList++;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartCheckBox:
                        iIndexCb++;
                        break;
                    default:
                        MessageBox.Show("Error managefilter.cs l241");
                        break;
                }
            }
            switch (m_TextBoxAssociation[x_iIndexTextBox].TType)
            {
                case ParamsTextBox.TypeTextBox.SmartTextBox:
                    break;
                case ParamsTextBox.TypeTextBox.SmartList:
                    m_aSearchList[iIndexList].RefreshList();
                    break;
                case ParamsTextBox.TypeTextBox.SmartCheckBox:
                    break;
            }
        }
        //Action called lorsque your filter need to "talk" to others brothers
        public void Validation()
        {
            // Joins non-empty conditions grouped by type (all text boxes, then lists, then check
            // boxes), not in slot order. Example: "a=1" and "b=2" build "a=1 AND b=2 AND ", and
            // cutting the last 5 characters leaves "a=1 AND b=2".
            m_strCondtion = "";
            for (int i = 0; i < m_aInputTextBox.Count; ++i)
                if (m_aInputTextBox[i].m_strCondition != "")
                    m_strCondtion += m_aInputTextBox[i].m_strCondition + " AND ";

            for (int i = 0; i < m_aSearchList.Count; ++i)
                if (m_aSearchList[i].m_strCondition != "")
                    m_strCondtion += m_aSearchList[i].m_strCondition + " AND ";

            for (int i = 0; i < m_aSmartCheckBox.Count; ++i)
                if (m_aSmartCheckBox[i].m_strCondition != "")
                    m_strCondtion += m_aSmartCheckBox[i].m_strCondition + " AND ";

            // Only the empty string is shorter than 4, since any condition adds at least the 5
            // characters of " AND ". The empty result becomes "1".
            if (m_strCondtion.Length < 4)
            {
                m_strCondtion = "1";
            }
            else
            {
                m_strCondtion = m_strCondtion.Substring(0, m_strCondtion.Length - 5);
            }
            // Comparing with the last raised value stops repeated validations without a real
            // change from raising m_ActValidationTextBox again.
            if (m_strCondtion != m_strConditionOld)
            {
                m_ActValidationTextBox();
                m_strConditionOld = m_strCondtion;
            }
        }
        /// <summary>
        /// Lays the controls out again, then sizes this control to the sum of the column widths and
        /// to one row height per line.
        /// </summary>
        public void AutoAdjustSize()
        {
            AutoAdjustTextBox();            //Adjust textbox

            var NewSize = new Size();  //Create a new size with this new width and height
            // Rows per column are NbTextBox / NbColumn rounded up: 15 and 3 give 5, and 16 and 3
            // give 6.
            int iNbLinesPerColumn = m_Params.NbTextBox % m_Params.NbColumn == 0 ? m_Params.NbTextBox / m_Params.NbColumn : m_Params.NbTextBox / m_Params.NbColumn + 1;
            //Cumul width
            for (int i = 0; i < m_Params.NbColumn; i++)
            {
                NewSize.Width += m_Params.WidthColumn[i];
            }
            //Height or little optimization
            if (m_aInputTextBox.Count > 1)
                NewSize.Height = (m_aInputTextBox[0].Size.Height + m_Params.VerticalSpace) * iNbLinesPerColumn;
            else
                NewSize.Height = Size.Height;        
            // The row height comes from m_aInputTextBox[0] for every row, whatever the slot's
            // type, and is only computed with more than one text box. Otherwise the current height
            // is kept.
            this.Size = NewSize;//And now resise
        }
        /// <summary>
        /// Spreads the gap between x_Size.Width and the current total evenly over the columns and
        /// gives the last column whatever remains, so the widths sum exactly to x_Size.Width.
        /// Example: 200, 200, 500 and a target of 1000 add 100 / 3 = 33 to the first two (233, 233)
        /// and set the last to 1000 - 466 = 534. A smaller target shrinks the columns the same way.
        /// </summary>
        public void AutoAdjustSize(Size x_Size)
        {
            int NewWidth = 0;                           //Use for calculated size
            int iSizeColumnToAdd = 0;
            for(int i = 0 ; i < m_Params.NbColumn ; ++i)
                NewWidth += m_Params.WidthColumn[i];

            iSizeColumnToAdd = (x_Size.Width - NewWidth) / m_Params.NbColumn;
            NewWidth = 0;
            for (int i = 0; i < m_Params.NbColumn - 1; ++i)
            {
                m_Params.WidthColumn[i] += iSizeColumnToAdd;
                NewWidth += m_Params.WidthColumn[i];                
            }
            m_Params.WidthColumn[m_Params.NbColumn - 1] = x_Size.Width - NewWidth;
            AutoAdjustSize();
        }
        /// <summary>
        /// Places slots column by column, top to bottom. With the InitParam defaults there are 5
        /// rows per column: slots 0-4 go at x 0, 5-9 at x 200 and 10-14 at x 400. The first two
        /// columns' controls are 190 wide and the last column's are 500 - 10 - 10 = 480.
        /// </summary>
        public void AutoAdjustTextBox()//Adjust textbox position
        {
            // Filling a list while Init adds the boxes can move the focus, and the tab then lays
            // out boxes that do not exist yet (seen under Mono): Init lays them out once all exist.
            if (m_aInputTextBox.Count + m_aSearchList.Count + m_aSmartCheckBox.Count < m_Params.NbTextBox)
            {
                return;
            }
            int y = 0;                  //Auto adjust translation
            int x = 0;                  //Auto adjust translation           
            int iColumn = 0;            //Auto adjust Column            
            int iNbLinesPerColumn = m_Params.NbTextBox % m_Params.NbColumn == 0 ? m_Params.NbTextBox / m_Params.NbColumn : m_Params.NbTextBox / m_Params.NbColumn + 1;
            // NbColumn * rows divided again by NbColumn below is just the row count, so a new
            // column starts every iNbLinesPerColumn slots.
            int iIndexCurrentTextBox = m_Params.NbColumn * iNbLinesPerColumn;            
            int iIndexInputTB = 0;
            int iIndexList = 0;
            int iIndexCb = 0;
            for (int i = 0; i < m_Params.NbTextBox; i++)
            {
                if (i % (iIndexCurrentTextBox / m_Params.NbColumn) == 0 && i != 0)    //Column
                {
                    ++iColumn;
                    y = 0;
                    x += m_Params.WidthColumn[iColumn - 1];
                }
                else if (i != 0)
                {
                    // Within a column, y moves down by the height of slot i's own control plus
                    // VerticalSpace before that control is placed. The per-type index still points
                    // at this control because it only advances after placement.
                    switch (m_TType[i])
                    {
                        case ParamsTextBox.TypeTextBox.SmartTextBox:
                            y += m_aInputTextBox[iIndexInputTB].Height + m_Params.VerticalSpace;
                            break;
                        case ParamsTextBox.TypeTextBox.SmartList:
                            y += m_aSearchList[iIndexList].Height + m_Params.VerticalSpace;              
                            break;
                        case ParamsTextBox.TypeTextBox.SmartCheckBox:
                            y += m_aSmartCheckBox[iIndexCb].Height + m_Params.VerticalSpace;
                            break;
                        default:
                            MessageBox.Show("Error Switch\nManagerFilter.cs\nl227");
                            break;
                    }
                }
                switch (m_TType[i])
                {
                    case ParamsTextBox.TypeTextBox.SmartTextBox:
                        m_aInputTextBox[iIndexInputTB].Size = new Size(m_Params.WidthColumn[iColumn] - m_Params.HorizontalSpace, m_aInputTextBox[iIndexInputTB].Size.Height);  //We dimension this object
                        // Slots from (NbColumn - 1) * rows onward are in the last column and lose
                        // a second HorizontalSpace. Only the width is reduced.
                        m_aInputTextBox[iIndexInputTB].Size -= i >= (m_Params.NbColumn - 1) * iNbLinesPerColumn ? new Size(m_Params.HorizontalSpace, 0) : new Size(0, 0);  //remove the extend space to last line
                        m_aInputTextBox[iIndexInputTB].ResizeAuto();   //Resize proprely element in object
                        m_aInputTextBox[iIndexInputTB].Location = new Point(x, y);   //Set control location
                        ++iIndexInputTB;                      //Increment current index
                        break;
                    case ParamsTextBox.TypeTextBox.SmartList:
                        m_aSearchList[iIndexList].Size = new Size(m_Params.WidthColumn[iColumn] - m_Params.HorizontalSpace, m_aSearchList[iIndexList].Size.Height);  //We dimension this object
                        //Adust position for last column object
                        m_aSearchList[iIndexList].Size -= i >= (m_Params.NbColumn - 1) * iNbLinesPerColumn ? new Size(m_Params.HorizontalSpace, 0) : new Size(0, 0);  //remove the extend space to last line
                        m_aSearchList[iIndexList].ResizeAuto();       //Resize proprely element in object
                        m_aSearchList[iIndexList].Location = new Point(x, y);   //Set control location
                        ++iIndexList;                                                 //Increment current index
                        break;
                    case ParamsTextBox.TypeTextBox.SmartCheckBox:
                        m_aSmartCheckBox[iIndexCb].Size = new Size(m_Params.WidthColumn[iColumn] - m_Params.HorizontalSpace, m_aSmartCheckBox[iIndexCb].Size.Height);
                        m_aSmartCheckBox[iIndexCb].Size -= i >= (m_Params.NbColumn - 1) * iNbLinesPerColumn ? new Size(m_Params.HorizontalSpace, 0) : new Size(0, 0);
                        m_aSmartCheckBox[iIndexCb].ResizeAuto();
                        m_aSmartCheckBox[iIndexCb].Location = new Point(x, y);
                        ++iIndexCb;
                        break;
                    default:
                        MessageBox.Show("Error Switch\nManagerFilter.cs\nl242");
                        break;
                }
            }
        }
        /// <summary>
        /// Aligns one column: every text box and list in it gets SpaceLbTb = widest label in the
        /// column minus its own label width, so their input parts start at the same offset.
        /// Example: labels 40, 60 and 50 get 20, 0 and 10. Check boxes are skipped. It ends with
        /// AutoAdjustSize, which lays everything out again.
        /// </summary>
        public void AutoAdjustColumn(int x_iColumn)  //Adjust specific column
        {
            int iNbLinesPerColumn = m_Params.NbTextBox % m_Params.NbColumn == 0 ? m_Params.NbTextBox / m_Params.NbColumn : m_Params.NbTextBox / m_Params.NbColumn + 1;
            int iIndexResizeTextBox = x_iColumn * iNbLinesPerColumn;
            int iIndexInputTB = -1;
            int iIndexSearchTb = -1;
            int iMaxLabelWidth = 0;
            // Walks every slot up to the end of the column so the per-type indices end on the
            // column's last text box and last list. Only slots from iIndexResizeTextBox onward
            // count for the maximum, and the NbTextBox test covers a last column with fewer slots
            // than rows.
            for (int i = 0; i < iIndexResizeTextBox + iNbLinesPerColumn; i++)
            {
                if (i < m_Params.NbTextBox)
                {
                    switch (m_TextBoxAssociation[i].TType)
                    {
                        case ParamsTextBox.TypeTextBox.SmartTextBox:
                            ++iIndexInputTB;
                            if (m_aInputTextBox[iIndexInputTB].m_iWidthLB > iMaxLabelWidth && i >= iIndexResizeTextBox)
                            {
                                iMaxLabelWidth = m_aInputTextBox[iIndexInputTB].m_iWidthLB;
                            }
                            break;
                        case ParamsTextBox.TypeTextBox.SmartList:
                            ++iIndexSearchTb;
                            if (m_aSearchList[iIndexSearchTb].m_iWidthLB > iMaxLabelWidth && i >= iIndexResizeTextBox)
                            {
                                iMaxLabelWidth = m_aSearchList[iIndexSearchTb].m_iWidthLB;
                            }
                            break;
                        case ParamsTextBox.TypeTextBox.SmartCheckBox:
                            break;
                        default:
                            MessageBox.Show("Error switch l296 ManaFilter.cs");
                            break;

                    }
                }
            }
            // Slots run forward while the indices run backward from the last control. Each control
            // of the column is still visited exactly once, and its padding depends only on its own
            // label, so the pairing order does not change the result.
            for (int i = iIndexResizeTextBox; i < iIndexResizeTextBox + iNbLinesPerColumn; i++)
            {
                if (i < m_Params.NbTextBox)
                {
                    switch (m_TextBoxAssociation[i].TType)
                    {
                        case ParamsTextBox.TypeTextBox.SmartTextBox:
                            m_aInputTextBox[iIndexInputTB].m_Params.SpaceLbTb = iMaxLabelWidth - m_aInputTextBox[iIndexInputTB].m_iWidthLB;
                            iIndexInputTB--;

                            break;
                        case ParamsTextBox.TypeTextBox.SmartList:
                            m_aSearchList[iIndexSearchTb].m_Params.SpaceLbTb = iMaxLabelWidth - m_aSearchList[iIndexSearchTb].m_iWidthLB;
                            iIndexSearchTb--;
                            break;
                        case ParamsTextBox.TypeTextBox.SmartCheckBox:
                            break;
                        default:
                            MessageBox.Show("Error switch l312 ManaFilter.cs");
                            break;

                    }
                }
            }
            AutoAdjustSize();
        }
        /// <summary>
        /// AutoAdjustSize and the full layout run once per column, so NbColumn times in all.
        /// </summary>
        public void AutoAdjustColumn()  //Adjust all column
        {
            for (int i = 0; i < m_Params.NbColumn; ++i)
                AutoAdjustColumn(i);
        }
        /// <summary>
        /// Returns where the input part of a slot's control begins, in this control's coordinates:
        /// its X plus label width plus SpaceLbTb, and a Y that centres a field of height
        /// m_iHeightTB in the control. Example: X 200, label 60, spacing 20, Y 30, height 24 and
        /// field 20 give (280, 32). Check boxes return (0, 0).
        /// </summary>
        public Point GetLocation(int x_iIndex)
        {
            int iIndexInputTB = -1;
            int iIndexSearchTb = -1;
            int iIndexCb = -1;
            Point cPoint = new Point();
            for (int i = 0; i <= x_iIndex; ++i)
            {
                switch (m_TextBoxAssociation[i].TType)
                {
                    case ParamsTextBox.TypeTextBox.SmartTextBox:
                        ++iIndexInputTB;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartList:
                        ++iIndexSearchTb;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartCheckBox:
                        ++iIndexCb;
                        break;
                }
            }
            switch (m_TextBoxAssociation[x_iIndex].TType)
            {
                case ParamsTextBox.TypeTextBox.SmartTextBox:
                    cPoint = new Point(m_aInputTextBox[iIndexInputTB].m_iWidthLB + m_aInputTextBox[iIndexInputTB].m_Params.SpaceLbTb + m_aInputTextBox[iIndexInputTB].Location.X, m_aInputTextBox[iIndexInputTB].Location.Y + (m_aInputTextBox[iIndexInputTB].Size.Height - m_aInputTextBox[iIndexInputTB].m_iHeightTB) / 2);
                    break;
                case ParamsTextBox.TypeTextBox.SmartList:
                    cPoint = new Point(m_aSearchList[iIndexSearchTb].m_iWidthLB + m_aSearchList[iIndexSearchTb].m_Params.SpaceLbTb + m_aSearchList[iIndexSearchTb].Location.X, m_aSearchList[iIndexSearchTb].Location.Y + (m_aSearchList[iIndexSearchTb].Size.Height - m_aSearchList[iIndexSearchTb].m_iHeightTB) / 2);
                    break;
                case ParamsTextBox.TypeTextBox.SmartCheckBox:
                    break;
                default:
                    MessageBox.Show("Error switch ManageFilter.cs l539");
                    break;
            }
            return cPoint;
        }
        /// <summary>
        /// Gives the label width for text boxes and lists. A check box gives its whole control
        /// width instead.
        /// </summary>
        public int GetlbSize(int x_iIndex)
        {
            int iIndexInputTB = -1;
            int iIndexSearchTb = -1;
            int iIndexCb = -1;
            int iRet = 0;
            for (int i = 0; i <= x_iIndex; ++i)
            {
                switch (m_TextBoxAssociation[i].TType)
                {
                    case ParamsTextBox.TypeTextBox.SmartTextBox:
                        ++iIndexInputTB;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartList:
                        ++iIndexSearchTb;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartCheckBox:
                        ++iIndexCb;
                        break;
                }
            }
            switch (m_TextBoxAssociation[x_iIndex].TType)
            {
                case ParamsTextBox.TypeTextBox.SmartTextBox:
                    iRet = m_aInputTextBox[iIndexInputTB].m_iWidthLB;
                    break;
                case ParamsTextBox.TypeTextBox.SmartList:
                    iRet = m_aSearchList[iIndexSearchTb].m_iWidthLB;
                    break;
                case ParamsTextBox.TypeTextBox.SmartCheckBox:
                    iRet = m_aSmartCheckBox[iIndexCb].Size.Width;
                    break;
                default:
                    MessageBox.Show("Error switch ManageFilter.cs l585");
                    break;
            }
            return iRet;
        }
    }
}
