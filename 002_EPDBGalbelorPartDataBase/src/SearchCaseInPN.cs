/*
 * Shows one case from the Case table, with its comment, footprint and image, and a SmartSqlList of
 * part numbers. The list's parameters get "$CurrentCase" replaced by the case name. The
 * constructor builds two button panels from caller-supplied button parameters, wires and fills the
 * list, reads the case row, lays out the controls from the form width and opens the window
 * non-modally. RefreshData reruns both the list query and the case read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GUI;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
	public partial class SearchCaseInPN : FormTemplate
	{
		/// <summary>
		/// These properties are the label texts themselves, so GetData both reads the case name
		/// from the title label and overwrites it with the database value.
		/// </summary>
		public string m_strCase { get { return m_lbTitleCase.Text; } set{ m_lbTitleCase.Text = value; } }
		public string m_strPCBfp { get { return m_lbPCBfpState.Text; } set { m_lbPCBfpState.Text = value; } }
		public string m_strComment { get { return m_lbCommentState.Text; } set { m_lbCommentState.Text = value; } }
		/// <summary>
		/// Both read a column of the row currently selected in the list.
		/// </summary>
		public string m_strSelectedPN { get { return m_SqlListCase.GetData("Part Number"); } }
		public string m_strSelectShortDesc { get { return m_SqlListCase.GetData("Short Description"); } }
		CreateButtonArea m_BtnBottom;
		CreateButtonArea m_BtnTools;

		ManageDataBase m_ConnectedDataBase;
		SqlListParameters m_ParamsList;
		MySQLRequestCreator m_RequestCreator = new MySQLRequestCreator();
		RequestSimplifier m_RequestSimplifier;

		public SearchCaseInPN()
		{
			InitializeComponent();
		}

		public SearchCaseInPN(
			ManageDataBase x_ConnectedDataBase,
			string x_strCase,
			SqlListParameters x_ParamsSqlList,
			ActionSQlList x_ActionList,
			List<MainForm.STParamsButton> x_ActBtnTools,
			List<MainForm.STParamsButton> x_ActBtnBottom,
			Action x_ActDClickPicture)
		{
			InitializeComponent();
			m_ConnectedDataBase = x_ConnectedDataBase;
			// This must come before InitWildChar, which reads the case name back from the title
			// label.
			m_strCase = x_strCase;
			m_ParamsList = Utils.ChangeSqlListParameters(x_ParamsSqlList, InitWildChar());
			m_BtnTools = new CreateButtonArea(m_PanelBtnTools);
			m_BtnTools.m_iBtnPerCol = 2;
			m_BtnTools.m_PaddingHorizontal = 2;
			m_BtnTools.m_PaddingVertical = 2;
			m_BtnTools.m_iWidthButton = 80;
			// There are four tool buttons at two per column, then the caller's parameters are
			// applied, and the panel is sized to fit them; the bottom area uses six buttons at one
			// per column.
			m_BtnTools.CreateButton(4);
			m_BtnTools.ChangeParameter(x_ActBtnTools);
			m_PanelBtnTools.Size = m_BtnTools.GetSize();

			m_BtnBottom = new CreateButtonArea(m_PanelBtnBottom);
			m_BtnBottom.m_iBtnPerCol = 1;
			m_BtnBottom.m_PaddingHorizontal = 30;
			m_BtnBottom.m_PaddingVertical = 2;
			m_BtnBottom.m_iWidthButton = 130;
			m_BtnBottom.CreateButton(6);
			m_BtnBottom.ChangeParameter(x_ActBtnBottom);
			m_PanelBtnBottom.Size = m_BtnBottom.GetSize();

			m_SqlListCase.m_ConnectedDataBase = m_ConnectedDataBase;
			m_SqlListCase.m_Params = m_ParamsList.SqlList;
			m_SqlListCase.m_ParamsSmartList = m_ParamsList.SmartSqlList;
			m_SqlListCase.m_strDesc = "PN(s)";
			m_SqlListCase.m_ActionOnList = x_ActionList;
			// The connection and both parameter sets are assigned first because RefreshAll queries
			// with them.
			m_SqlListCase.RefreshAll();

			m_RequestSimplifier = new RequestSimplifier(m_ConnectedDataBase);

			// GetData runs before ResizeComponent because the auto-sized case label takes its
			// width from the text loaded from the database.
			GetData();
			ResizeComponent();
			m_CasePicture.DoubleClick += (sender, e) => { x_ActDClickPicture(); };
			Show();
		}

		public Dictionary<string, string> InitWildChar()
		{
			Dictionary<string, string> x_WildChar = new Dictionary<string, string>();
			x_WildChar.Add("$CurrentCase", m_strCase);
			return x_WildChar;
		}

		public void RefreshData()
		{
			m_SqlListCase.RefreshAll();
			GetData();
		}

		public void ResizeComponent()
		{
			// Centres the title and case labels as a pair: for a width of 1117 with labels of 204
			// and 146, X is (1117-350)/2 = 383. The case label is then centred vertically on the
			// title, for example (32-25)/2 = 3.
			m_lbTitle.Location = new Point((Size.Width - m_lbTitle.Size.Width - m_lbTitleCase.Size.Width) / 2, 0);
			m_lbTitleCase.Location = new Point(m_lbTitle.Location.X + m_lbTitle.Size.Width, m_lbTitle.Location.Y + (m_lbTitle.Size.Height - m_lbTitleCase.Size.Height) / 2);
			m_CasePicture.Location = new Point(Size.Width - m_CasePicture.Size.Width - 20, 0);
			m_PanelBtnTools.Location = new Point(Size.Width - m_PanelBtnTools.Size.Width - 20, m_CasePicture.Location.Y + m_CasePicture.Size.Height);
			m_PanelInfo.Location = new Point( 0, m_lbTitleCase.Location.Y + m_lbTitleCase.Size.Height);
			// The list starts below whichever ends lower, the info panel or the tool panel, and
			// takes the full form width at a height of 250.
			m_SqlListCase.Location = new Point(0, (new int[] { m_PanelInfo.Location.Y + m_PanelInfo.Size.Height, m_PanelBtnTools.Location.Y + m_PanelBtnTools.Size.Height }).Max());
			m_SqlListCase.AdjustSize(new Size(Size.Width, 250));
			m_PanelBtnBottom.Location = new Point(0, m_SqlListCase.Size.Height + m_SqlListCase.Location.Y);
		}

		private void GetData()
		{
			DataTable x_DT = m_ConnectedDataBase.SendRequest(
				m_RequestCreator.SelectInMultitable(
					new ParamsSqlList()
					{
						Tables = new Table[] {
							new Table() { TableName = "Case",
										Columns = new Column[] {
											new Column() { Field = "Case" },
											new Column() { Field = "Comment" },
											new Column() { Field = "Image" },
											new Column() { Field = "Allegro_PCB_Footprint" }
										} }
						},
						Conditions = new Condition[] { new Condition() { Table = "Case", Restriction = "Case=" + m_strCase} }
					})
				, ManageDataBase.Access.Read);
			// Only the first matching row is used; with no match every field, including the image
			// path, is blanked.
			if (x_DT.Rows.Count > 0)
			{
				m_strCase = x_DT.Rows[0]["Case"].ToString();
				m_strPCBfp = x_DT.Rows[0]["Allegro_PCB_Footprint"].ToString();
				m_strComment = x_DT.Rows[0]["Comment"].ToString();
				m_CasePicture.ImageLocation = x_DT.Rows[0]["Image"].ToString();
			}
			else
			{
				m_strCase = "";
				m_strPCBfp = "";
				m_strComment = "";
				m_CasePicture.ImageLocation = "";
			}
			m_CasePicture.SizeMode = PictureBoxSizeMode.Zoom;
			// An empty path loads nothing, so ErrorImage is shown directly.
			if (m_CasePicture.ImageLocation == "")
			{
				m_CasePicture.Image = m_CasePicture.ErrorImage;
			}
		}
	}
}
