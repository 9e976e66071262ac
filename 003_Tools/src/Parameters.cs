/*
 * Describes, as plain property classes, the settings behind the list, filter, BOM import and
 * export features. JSONParameters gathers one named block per feature. Each block is a
 * SqlListParameters (query description plus display sizes), a FilterParameters (layout plus text
 * box definitions), an ExportExcel layout, or a BOM import or condensing setting. Queries are
 * described by ParamsSqlList through Table and Column arrays, Association join pairs, Condition
 * restrictions and grouping, and ParamsSqlList is reused inside ExportExcel. No class here checks
 * its values: unset references stay null and unset numbers stay zero.
 */
using System.Drawing;

namespace Tools
{
    /// <summary>
    /// Every property is a settable reference with no initializer, so a block that was never
    /// assigned stays null and must be checked before use.
    /// </summary>
    public class JSONParameters
    {
        public LogInDataBase LogInInformation { get; set; }
        public Applications Applications { get; set; }
        public SqlListParameters SqlListPNDesign { get; set; }
        public FilterParameters FilterPNDesign { get; set; }
        public SqlListParameters SqlListPNAll { get; set; }
        public FilterParameters FilterPNAll { get; set; }
        public SqlListParameters SqlListPNStock { get; set; }
        public FilterParameters FilterPNStock { get; set; }
        public SqlListParameters SqlListPNQuality { get; set; }
        public FilterParameters FilterPNQuality { get; set; }
        public SqlListParameters SqlListMPN { get; set; }
        public FilterParameters FilterMPN { get; set; }
        public SqlListParameters SqlListCase { get; set; }
        public FilterParameters FilterCase { get; set; }
        public SqlListParameters SqlListPCBA { get; set; }
        public FilterParameters FilterPCBA { get; set; }
        public FilterParameters InsertFilterPartNumber { get; set; }
        public FilterParameters InsertFilterStock { get; set; }
        public FilterParameters InsertFilterCase { get; set; }
        public FilterParameters InsertFilterPCBA { get; set; }
        public SqlListParameters SqlListPNDetailsStock { get; set; }
        public SqlListParameters SqlListPNDetailsMPN { get; set; }
        public SqlListParameters SqlListStockDetailsStock { get; set; }
        public SqlListParameters SqlListStockDetailsInPrep { get; set; }
        public SqlListParameters SqlListStockDetailsPotRet { get; set; }
        public SqlListParameters SqlListSearchPNinPCBA { get; set; }
        public SqlListParameters SqlListPCBADetails { get; set; }
        public FilterParameters FilterPCBADetails { get; set; }
        public SqlListParameters SqlListPCBADetailsBOM { get; set; }
        public CondensedList BOMTableCondensed { get; set; }
        public ImportBomParameters ImportBOM { get; set; }
        public ExportExcel ExportBOM { get; set; }
        public ExportExcel ExportBOMAssembly { get; set; }
        public SqlListParameters SqlListPCBAStockDetails { get; set; }
        public SqlListParameters SqlListPCBAStockDetailsAll { get; set; }
        public SqlListParameters SqlListPCBAStockDetailsDetails { get; set; }
        public SqlListParameters SqlListPCBAStockDetailsSum { get; set; }
        public SqlListParameters SqlListPCBAStockDetailsInPrep { get; set; }
        public SqlListParameters SqlListPCBAStockDetailsPotRet { get; set; }
        public SqlListParameters SqlListMfrOrderMfr { get; set; }
        public SqlListParameters SqlListMfrOrderDeliveryStockOnly { get; set; }
        public SqlListParameters SqlListMfrOrderDeliverySentOnly { get; set; }
        public SqlListParameters SqlListMfrOrderDeliveryInPrep { get; set; }
        public SqlListParameters SqlListMfrOrderDeliverySuppliedByMfr { get; set; }
        public SqlListParameters SqlListMfrOrderDeliverySynthesis { get; set; }
        public SqlListParameters SqlListMfrOrderDeliveryStockAll { get; set; }
        public SqlListParameters SqlListMfrOrderDeliveryReturned { get; set; }
        public FilterParameters InsertFilterMFGOrder { get; set; }
        public ExportExcel ExportDeliveryNote { get; set; }
        public ExportExcel ExportDeliveryNoteAll { get; set; }
        public ExportExcel ExportDeliveryNoteReturned { get; set; }
        public ExportExcel ExportDeliveryNoteSynthesis { get; set; }
        public ExportExcel ExportDeliveryNoteSuppliedByMfr { get; set; }
        public ExportExcel ExportDeliveryNoteInPrep { get; set; }
        public ExportExcel ExportDeliveryNoteSentOnly { get; set; }
        public ExportExcel ExportDeliveryNoteSentOnlyAll { get; set; }
        public ExportExcel ExportDeliveryNoteStockOnly { get; set; }
        public ExportExcel ExportDeliveryNoteRemaining { get; set; }
        public ExportExcel ExportDeliveryNoteToReturn { get; set; }
        public SqlListParameters SqlListStockPNCheckBox { get; set; }
        public ExportExcel ExportPCBAStockDetails { get; set; }
        public ExportExcel ExportPCBAStockSum { get; set; }
        public ExportExcel ExportPCBAStockInPrep { get; set; }
        public ExportExcel ExportPCBAStockPotRet { get; set; }
        public ExportExcel ExportPCBAStockAll { get; set; }
        public FilterParameters InsertBOMReference { get; set; }
        public FilterParameters FilterSearchPNinPCBA { get; set; }
        public FilterParameters InsertMPN { get; set; }
        public SqlListParameters SqlListMPNDetails { get; set; }
        public SqlListParameters SqlListSearchCaseInPN { get; set; }

        public JSONParameters Clone()
        {
            // MemberwiseClone copies only the top level: the clone shares every nested
            // LogInDataBase, SqlListParameters, FilterParameters, ExportExcel and other object
            // with the source. Changing a value inside a nested object through the clone therefore
            // changes the original too, while replacing a whole property on the clone leaves the
            // original untouched.
            return (JSONParameters)MemberwiseClone();
        }
    }

    public class ExportExcel
    {
        public float[] WidthColumn { get; set; }
        public string[,] TitleText { get; set; }
        public ExcelHeaderStyle[] StyleTitle { get; set; }
        public ExcelStyle StyleHeader { get; set; }
        public ExcelStyle StyleHeaderTable { get; set; }
        public ParamsSqlList BOMTable { get; set; }
        public CondensedList BOMTableCondensed { get; set; }
        public ParamsSqlList TableToExport { get; set; }
        public CondensedList BOMTableExportCondensed { get; set; }
        public string RightHeaderPDF { get; set; }
        public string LeftHeaderPDF { get; set; }
        public string RightFooterPDF { get; set; }
        public string LeftFooterPDF { get; set; }
    }

    public class CondensedList
    {
        public Column ColumnToCondense { get; set; }
        public Column[] ColumnConsistence { get; set; }
        public Column CoutingColumn { get; set; }
    }

    public class Condition
    {
        public string Table { get; set; }
        public string Restriction { get; set; }
    }

    public class ExcelStyle
    {
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        /// <summary>
        /// Color is a struct, so an unset colour is Color.Empty rather than null.
        /// </summary>
        public Color TextColor { get; set; }
        public Color UnderlineTextColor { get; set; }
    }

    /// <summary>
    /// Pairs a column index with an ExcelStyle so that StyleTitle can style title columns one at a
    /// time.
    /// </summary>
    public class ExcelHeaderStyle
    {
        public int ColumnIndex { get; set; }
        public ExcelStyle Style { get; set; }
    }

    public class ImportBomParameters
    {
        public string[] CountValues { get; set; }
        public string[] CheckValues { get; set; }
        public CheckInfoPN[] CheckInfoPN { get; set; }
    }

    public class CheckInfoPN
    {
        public string PNFieldName { get; set; }
        public string BOMFieldName { get; set; }
        /// <summary>
        /// When left unset, this is NoError, the first ErrorType member.
        /// </summary>
        public ErrorType TErrorBOM { get; set; }
    }

    /// <summary>
    /// Result of a BOM import/export: NoError, Warning, Error (also the level of a CheckInfoPN),
    /// OK, KO or cancel
    /// </summary>
    public enum ErrorType { NoError, Warning, Error, OK, KO, cancel }

    /// <summary>
    /// Pairs a ParamsSqlList query description with ParamsSmartSqlList header and label sizes; the
    /// two parts are independent and either one may be null.
    /// </summary>
    public class SqlListParameters
    {
        public ParamsSqlList SqlList { get; set; }
        public ParamsSmartSqlList SmartSqlList { get; set; }
    }

    public class FilterParameters
    {
        public ParamsFilter Filter { get; set; }
        public ParamsTextBox[] TextBox { get; set; }
    }

    public class ParamsSmartSqlList
    {
        public int HeaderHeight { get; set; }
        public int SpaceBetweenLabel { get; set; }
        public string TextToDisplay { get; set; }
    }

    public class ParamsSqlList
    {
        public Table[] Tables { get; set; }
        /// <summary>
        /// Each entry links TableName1.Field1 to TableName2.Field2. GroupBy below reuses the same
        /// Association type, so its ToString output has the same format.
        /// </summary>
        public Association[] Associations { get; set; }
        public Condition[] Conditions { get; set; }
        public Association[] GroupBy { get; set; }
        /// <summary>Conditions on the groups (HAVING), e.g. on a SUM</summary>
        public Condition[] Having { get; set; }
    }

    public class ActionSQlList
    {
        /// <summary>
        /// Each action starts as an empty lambda, so invoking one that was never replaced does
        /// nothing instead of throwing a NullReferenceException. These are public fields, so
        /// callers can overwrite them or extend them with +=.
        /// </summary>
        public System.Action m_ActDClickSqlList = () => { };
        public System.Action m_ActDClickControlSqlList = () => { };
        public System.Action m_ActDClickShiftSqlList = () => { };
        public System.Action m_ActDataBinded = () => { };
        public System.Action m_ActSelectedIndexChanged = () => { };
    }

    public class ParamsTextBox
    {
        /// <summary>
        /// Search and SmartTextBox are the first members of their enums, so an unset TFonction
        /// means Search and an unset TType means SmartTextBox.
        /// </summary>
        public enum Fonction { Search, Insert };
        public enum TypeTextBox { SmartTextBox, SmartList, SmartCheckBox }
        public string Field { get; set; }
        public string TableName { get; set; }
        public TypeTextBox TType { get; set; }
        public string Descritpion { get; set; }
        public int SpaceLbTb { get; set; }
        public bool Enabled { get; set; }
        public bool ReadOnly { get; set; }
        public Fonction TFonction { get; set; }
        public string FieldDest { get; set; }
        public string TableNameDest { get; set; }
        public string DefaultValue { get; set; }
    }

    public class ParamsFilter
    {
        public int NbTextBox { get; set; }
        public int NbColumn { get; set; }
        public int VerticalSpace { get; set; }
        public int HorizontalSpace { get; set; }
        public int HorizontalPaddingLeft { get; set; }
        public int[] WidthColumn { get; set; }
    }

    public class Table
    {
        public string TableName { get; set; }
        public Column[] Columns { get; set; }
        /// <summary>
        /// Columns go inside braces, separated by "/", each written with Column.ToString(). For
        /// example, "T" with columns (Field "a", Index 0, Width 50) and (Field "b", Alias "x",
        /// Index 1, Width 80) gives
        /// "TableName:T{Field:a,Index:0,Width:50/Field:b,Alias:x,Index:1,Width:80}". If Columns is
        /// null, the comparison with Columns?.Length is false, so the loop does not run, and null
        /// or empty Columns both give "TableName:T".
        /// </summary>
        public string ToString()
        {
            string strReturn = $"TableName:{TableName}";
            for (int i = 0; i < Columns?.Length; i++)
            {
                if (i == 0)
                    strReturn += "{";
                strReturn += Columns[i].ToString();
                if (i == Columns.Length - 1)
                    strReturn += "}";
                else
                    strReturn += "/";
            }
            return strReturn;
        }

        /// <summary>
        /// Same layout, but each column contributes only its Field and Alias part (true) or only
        /// its Index and Width part (false). With the columns above, ToString(false) gives
        /// "TableName:T{Index:0,Width:50/Index:1,Width:80}".
        /// </summary>
        public string ToString(bool x_bColStringOnly)
        {
            string strReturn = $"TableName:{TableName}";
            for (int i = 0; i < Columns?.Length; i++)
            {
                if (i == 0)
                    strReturn += "{";
                strReturn += Columns[i].ToString(x_bColStringOnly);
                if (i == Columns.Length - 1)
                    strReturn += "}";
                else
                    strReturn += "/";
            }
            return strReturn;
        }
    }

    public class Column
    {
        public string Field { get; set; }
        public int Index { get; set; }
        public int Width { get; set; }
        public string Alias { get; set; }

        public string ToString()
        {
            // Field and Alias are left out when null, but Index and Width always appear, so the
            // result is never empty; e.g. Index 2 with Width 0 and no names gives
            // "Index:2,Width:0".
            string str = $"{ (Field == null ? "" : $",Field:{Field}") }" +
                $"{(Alias == null ? "" : $",Alias:{Alias}")}" +
                $",Index:{Index}" +
                $",Width:{Width}";
            return str.TrimStart(',');
        }

        public string ToString(bool x_bStringOnly)
        {
            string str = "";
            // With true and both names null the result is an empty string, so a Table of two such
            // columns prints "TableName:T{/}".
            if (x_bStringOnly)
                str = $"{ (Field == null ? "" : $",Field:{Field}") }" +
                $"{(Alias == null ? "" : $",Alias:{Alias}")}";
            else
                str = $",Index:{Index}" +
                $",Width:{Width}";
            return str.TrimStart(',');
        }
    }
}
