/*
 * Builds MySQL statement text for selects, joins, conditions, updates, inserts, deletes, foreign
 * keys and schema queries, and returns it without running it. Most select overloads end in
 * SelectInMultitable(Table[], string[], string, string), which writes the column list, LEFT JOINs,
 * WHERE and GROUP BY. Conditions come from CreateCondition, which turns a small value syntax ('&'
 * for AND, '|' for OR, '*' for LIKE, '!' for negation, '>' and '<', VOID for NULL) into SQL.
 * Column texts carrying markers such as (SUM), (COUNT), (IF), (DEFAULT), (CONCAT) or arithmetic
 * words are rewritten by ManageCharOperation, which recurses and then fixes backticks with string
 * replacements. A leading '$' on a table name marks constants or skipped entries, and the only
 * shared state read is Global.DataTableField, Global.DebugMode and ManageDataBase.DataBaseName.
 */
using MySql.Data.Common;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tools.CustomMessage;

namespace Tools
{
    /// <summary>
    /// Has no fields, so one instance can build any number of statements; identifiers are wrapped
    /// in backticks, while values passed through MySqlHelper.EscapeString are put in single quotes.
    /// </summary>
    public class MySQLRequestCreator
    {
        #region "SELECT"

        /// <summary>
        /// Returns the bare statement with no WHERE and no trailing ';', unlike the multi-table
        /// builder.
        /// </summary>
        public string SelectAllInTable(string x_strTable)
        {
            string s = string.Format("SELECT * FROM `{0}`", x_strTable);
            return s;
        }

        //Return select with conditions
        public string SelectAllInTable(string x_strTable, string x_strCond)
        {
            // A lone "*" field makes SelectInTable take its SELECT * branch, so the condition is
            // used unchanged and no ';' is added.
            string[] l_strFields = { "*" };
            return SelectInTable(x_strTable, l_strFields, x_strCond);
        }


        /// <summary>
        /// Builds a one-table select. A "*" anywhere in the field array wins over the other names
        /// and gives "SELECT * FROM `t` WHERE cond" without ';'. Otherwise each name becomes a
        /// Column with no alias and the work goes to the multi-table builder, which adds the ';'.
        /// </summary>
        public string SelectInTable(string x_strTable, string[] x_astrField, string x_strCondition)
        {
            Column[] l_Column = new Column[x_astrField.Length];
            string str = "";
            if (x_astrField.Contains("*"))
            {
                str = string.Format("SELECT * FROM `{0}` WHERE {1}", x_strTable, x_strCondition);
            }
            else
            {
                for (int i = 0; i < x_astrField.Length; i++)
                {
                    l_Column[i] = new Column { Field = x_astrField[i] };
                }
                // An empty association array is enough: the join loop starts at the second table,
                // so with one table it never reads the array.
                str = SelectInMultitable(new Table[]
                {
                        new Table { TableName = x_strTable, Columns = l_Column },

                },
                new string[] { },
                x_strCondition, "");
            }

            return (str);
        }


        public string SelectInTable(string x_strTable, string[] x_astrField)
        {
            // 'true' is passed as the condition, giving "... WHERE true;".
            return (SelectInTable(x_strTable, x_astrField, "true"));
        }

        //Return select with different table and field
        public string SelectInMultitable(Table[] x_tTable, string[] x_strAssociation)
        {
            // '1' is an always-true WHERE and "" means no GROUP BY.
            return (SelectInMultitable(x_tTable, x_strAssociation, "1", ""));
        }

        public string SelectInMultitable(ParamsSqlList x_Infos)
        {
            // The inner call ends its text with ';', which is trimmed so the HAVING clause can
            // follow; CreateHaving puts the ';' back whether or not a HAVING is written.
            return (SelectInMultitable(x_Infos.Tables, x_Infos.Associations, x_Infos.Conditions, x_Infos.GroupBy).TrimEnd(';') + CreateHaving(x_Infos.Having));
        }

        public string SelectInMultitable(ParamsSqlList x_Infos, string x_strCondition)
        {
            // Same as the overload above, with x_strCondition placed before the list's own
            // conditions and joined to them by AND, as the five-argument overload below does.
            return (SelectInMultitable(x_Infos.Tables, x_Infos.Associations, x_Infos.Conditions, x_Infos.GroupBy, x_strCondition).TrimEnd(';') + CreateHaving(x_Infos.Having));
        }

        /// <summary>The HAVING clause of the conditions on the groups, then the ';' (only the ';' without conditions)</summary>
        public string CreateHaving(Condition[] x_Having)
        {
            // A non-null array is joined with AND by the params overload of CreateCondition; an
            // empty array still writes the HAVING keyword with nothing after it.
            return (x_Having == null ? ";" : " HAVING " + CreateCondition(x_Having) + ";");
        }

        public string SelectInMultitable(Table[] x_tTable, Association[] x_Association, Condition[] x_Condition, Association[] x_GroupBy)
        {
            // Turns the Association objects into ON texts, the Condition objects into one
            // AND-joined WHERE text (null gives the always-true '1'), and the group-by
            // associations into a GROUP BY clause (null gives "").
            return (SelectInMultitable(x_tTable, AssociationMultiTable(x_Association), (x_Condition == null ? "1" : CreateCondition(x_Condition)), CreateGroupBy(x_GroupBy)));
        }

        public string SelectInMultitable(Table[] x_tTable, Association[] x_Association, Condition[] x_Condition, Association[] x_GroupBy, string x_strAdditionalCondition)
        {
            // The WHERE text is the extra condition, then " AND " only when conditions exist, then
            // the created conditions; with neither it is "1". Example: extra "`a`.`x`>2" with null
            // conditions gives "`a`.`x`>2"; both null give "1"; both set give "`a`.`x`>2 AND "
            // followed by the created conditions.
            return (SelectInMultitable(x_tTable, AssociationMultiTable(x_Association), (x_strAdditionalCondition != null ? x_strAdditionalCondition + (x_Condition != null ? " AND " : "") : "") + (x_Condition == null ? (x_strAdditionalCondition != null ? "" : "1") : CreateCondition(x_Condition)), CreateGroupBy(x_GroupBy)));
        }

        //Return select with different table and field
        public string SelectInMultitable(Table[] x_tTable, Association[] x_Association, Condition[] x_Condition)
        {
            // Null conditions become the always-true '1' before the string-condition overload is
            // called.
            return (SelectInMultitable(x_tTable, x_Association, (x_Condition == null ? "1" : CreateCondition(x_Condition))));
        }

        public string SelectInMultitable(Table[] x_tTable, Association[] x_Association, string x_strCondition)
        {
            // A null association array stays null; the main builder reads it only when a second
            // table is listed.
            string[] l_strAssociation = null;
            if (x_Association != null)
            {
                l_strAssociation = new string[x_Association.Length];
                for (int i = 0; i < l_strAssociation.Length; i++)
                {
                    l_strAssociation[i] = AssociationMultiTable(x_Association[i]);
                }
            }
            // No GROUP BY is written by this path.
            return (SelectInMultitable(x_tTable, l_strAssociation, x_strCondition, ""));
        }


        //Return select with different table and field
        public string SelectInMultitable(Table[] x_tTable, string[] x_strAssociation, string x_strCondition, string x_strGroupBy)
        {
            //Allow to return an unjoined table it is needed to display a view
            int l_iAssociation = 0;
            // An empty or null condition becomes '1', so the WHERE clause always has content.
            if (x_strCondition == "" || x_strCondition == null) x_strCondition = "1";
            string str = "SELECT ";
            // Column list: each table not starting with '$' and having Columns adds
            // `table`.`field`, an optional AS `alias`, and a comma. Example: table a with id and
            // name (alias N), table b with x, and association "`a`.`id`=`b`.`aid`" give "SELECT
            // `a`.`id`,`a`.`name` AS `N`,`b`.`x`FROM `a`LEFT JOIN `b` ON `a`.`id`=`b`.`aid` WHERE
            // 1;".
            for (int i = 0; i < x_tTable.Length; i++)
            {
                // TableName[0] and, below, Field[0] are read, so these names must be non-empty.
                if (x_tTable[i].TableName[0] != '$' && x_tTable[i].Columns != null)
                {
                    for (int j = 0; j < x_tTable[i].Columns.Length; j++)
                    {
                        // A plain field is quoted under its table; a field carrying an operation
                        // marker is rewritten by ManageCharOperation; a plain field starting with
                        // '$' writes nothing, not even its comma.
                        if (x_tTable[i].Columns[j].Field[0] != '$' && !CheckCharOperation(x_tTable[i].Columns[j].Field))
                        {
                            str += string.Format("`{0}`.`{1}`", x_tTable[i].TableName, x_tTable[i].Columns[j].Field);
                        }
                        else if (CheckCharOperation(x_tTable[i].Columns[j].Field))
                        {
                            str += ManageCharOperation(x_tTable[i].TableName, x_tTable[i].Columns[j].Field);
                        }
                        // Alias and comma are written only for the fields that produced text
                        // above.
                        if (x_tTable[i].Columns[j].Field[0] != '$' || CheckCharOperation(x_tTable[i].Columns[j].Field))
                        {
                            if (x_tTable[i].Columns[j].Alias != "" && x_tTable[i].Columns[j].Alias != null)
                            {
                                str += string.Format(" AS `{0}`", x_tTable[i].Columns[j].Alias);
                            }
                            str += ",";
                        }
                    }
                }
            }
            // Removes the comma left after the last column.
            str = str.TrimEnd(new char[] { ',' });
            // The first table is the FROM table; each later one is joined with the next unused
            // association.
            str += string.Format("FROM `{0}`", x_tTable[0].TableName);
            // l_iAssociation advances only when a join is written, so a '$' table does not use up
            // an association. A null association is never written: every later table meets the
            // same null entry and stays unjoined.
            for (int i = 1; i < x_tTable.Length; i++)
            {
                try
                {
                    if (x_strAssociation[l_iAssociation] != null)
                    {
                        if (x_tTable[i].TableName[0] != '$')
                        {
                            str += string.Format("LEFT JOIN `{0}` ON {1}", x_tTable[i].TableName, x_strAssociation[l_iAssociation]);
                            l_iAssociation++;
                        }
                    }
                }
                catch (IndexOutOfRangeException e)
                {
                    // Only a too-short association array is caught here: its message is shown in a
                    // dialog and, once that is closed, the process ends with exit code 0.
                    new ThreadExceptionDialog(new Exception(e.Message + "\nNot enough Association object as parameter\nApplication will exit")).ShowDialog();
                    Environment.Exit(0);
                }

            }
            // The condition text is written as given; nothing is escaped at this step.
            str += string.Format(" WHERE {0}", x_strCondition);
            // x_strGroupBy carries its own GROUP BY keyword, as CreateGroupBy writes it.
            str += (x_strGroupBy != null && x_strGroupBy != "" ? " " + x_strGroupBy : "");
            return (str + ";");
        }


        #region SpecialFunctionSELECT
        /// <summary>
        /// Tells whether a column text uses the operation mini-language; each test is a
        /// case-sensitive substring check, so a marker anywhere in the text counts.
        /// </summary>
        public bool CheckCharOperation(string x_strField)
        {
            return (x_strField.Contains("(minus)") || x_strField.Contains("(add)") || x_strField.Contains("(multiply)")
                    || x_strField.Contains("(divide)") || x_strField.Contains("(SUM)") || x_strField.Contains("(COUNT)")
                    || x_strField.Contains("(DEFAULT)") || x_strField.Contains("(CONCAT)") || x_strField.Contains("(IF)"));
        }


        /// <summary>
        /// Rewrites a marked column text into a SQL expression. SUM is taken off first, CONCAT
        /// hands the text to ManageConcat, DEFAULT opens an IFNULL, and then COUNT, IF, IFNULL or
        /// SUM shapes the body; otherwise a backtick is just opened. Arithmetic words then become
        /// operators and replacements fix the backticks. Example: table t, "price(multiply)t.qty"
        /// gives "`price`*`t`.`qty`".
        /// </summary>
        public string ManageCharOperation(string x_strTable, string x_strField)
        {
            int i = x_strField.IndexOf("(SUM)");
            bool l_bFirstTime = false;
            string l_SpecificOperation = "";
            // (SUM) can open the text alone, as (SUM)x, or wrap it, as (SUM)x(SUM). l_bFirstTime
            // is true only for the first form and makes the closing parenthesis get added at the
            // end; in the second form the remaining marker becomes "`)". Both "(SUM)price" and
            // "(SUM)price(SUM)" give "SUM(`price`)".
            if (i >= 0)
            {
                l_SpecificOperation = "SUM(`";
                x_strField = x_strField.Remove(i, "(SUM)".Length);
                l_bFirstTime = !x_strField.Contains("(SUM)");
            }
            bool l_bHaveDefaultValue = false;
            string l_strDefaultValue = "";
            string l_CharOperation = "";
            // A text holding (CONCAT) is returned as ManageConcat builds it, from the text left
            // after the SUM marker is removed.
            if (x_strField.Contains("(CONCAT)"))
            {
                l_SpecificOperation = ManageConcat(x_strTable, x_strField);
                return (l_SpecificOperation);
            }
            // The text after the first (DEFAULT) is the fallback, written unquoted into
            // IFNULL(expr,value). Example: table t, "price(DEFAULT)0" gives
            // "IFNULL(`t`.`price`,0)": removing the marker leaves "price0", TrimDefaultValue cuts
            // the "0", and the IFNULL branch below adds the table.
            if (x_strField.Contains("(DEFAULT)"))
            {
                l_bHaveDefaultValue = true;
                l_strDefaultValue = x_strField.Split(new string[] { "(DEFAULT)" }, StringSplitOptions.None)[1];
                l_SpecificOperation += "IFNULL(";
                // With a second (DEFAULT), the text after it is kept in l_CharOperation. When that
                // text holds an operation, the IFNULL is closed at once around the first part and
                // the default, the third part becomes the field worked on below, and no default is
                // added at the end. Otherwise l_CharOperation is appended raw after IFNULL's
                // closing parenthesis.
                if (x_strField.Split(new string[] { "(DEFAULT)" }, StringSplitOptions.None).Length > 2)
                {
                    l_CharOperation = x_strField.Split(new string[] { "(DEFAULT)" }, StringSplitOptions.None)[2];
                    if (CheckCharOperation(l_CharOperation))
                    {
                        l_CharOperation = ManageCharOperation(x_strTable, l_CharOperation);
                        l_SpecificOperation += string.Format("`{0}`,{1})", x_strField.Split(new string[] { "(DEFAULT)" }, StringSplitOptions.None)[0], l_strDefaultValue);
                        x_strField = x_strField.Split(new string[] { "(DEFAULT)" }, StringSplitOptions.None)[2];
                        l_bHaveDefaultValue = false;
                    }
                }
                x_strField = x_strField.Replace("(DEFAULT)", "");
                // Removing the markers joins the field to its default ("price0"), so the default
                // is cut back off the end.
                x_strField = TrimDefaultValue(x_strField, l_strDefaultValue);
            }
            if (x_strField.Contains("(COUNT)"))
            {
                // Text before (COUNT) is written raw in front, with a backtick opened first when
                // it holds an operation so the replacements below can quote it. The text after is
                // counted as `table.field` unless it is itself an operation, and any further
                // (COUNT) parts are processed and appended. Example: "a(minus)(COUNT)id" on t
                // gives "`a`-COUNT(`t`.`id`)".
                string[] l_strReplaceString = x_strField.Split(new string[] { "(COUNT)" }, StringSplitOptions.None);
                l_SpecificOperation += (CheckCharOperation(l_strReplaceString[0]) ? "`" : "");
                if (CheckCharOperation(l_strReplaceString[1]))
                {
                    l_SpecificOperation += string.Format("{0}COUNT({1})", l_strReplaceString[0], ManageCharOperation(x_strTable, l_strReplaceString[1]));
                }
                else
                    l_SpecificOperation += string.Format("{0}COUNT(`{1}.{2}`)", l_strReplaceString[0], x_strTable, l_strReplaceString[1]);
                l_SpecificOperation = l_SpecificOperation.Replace("(COUNT)", "");
                for (int j = 2; j < l_strReplaceString.Length; j++)
                {
                    l_SpecificOperation += ManageCharOperation(x_strTable, l_strReplaceString[j]);
                }
            }
            else if (x_strField.Contains("(IF)"))
            {
                // The text after (IF) is split on commas into condition, then-value and
                // else-value, so it needs at least two commas. A further (IF) is nested as the
                // else-value: "(IF)c=1,x,(IF)d=2,y,z" puts a second IF in the third argument.
                // Items past the third are appended unchanged to the else-value with their commas.
                string[] l_strReplaceString = x_strField.Split(new string[] { "(IF)" }, StringSplitOptions.None)[1].Split(new char[] { ',' });
                if (x_strField.Split(new string[] { "(IF)" }, StringSplitOptions.None).Length > 2)
                {
                    l_strReplaceString[2] = "(IF)" + x_strField.Split(new string[] { "(IF)" }, StringSplitOptions.None)[2];
                }
                for (int j = 0; j < 3; j++)
                {
                    if (CheckCharOperation(l_strReplaceString[j]))
                    {
                        l_strReplaceString[j] = ManageCharOperation(x_strTable, l_strReplaceString[j]);
                    }
                    else
                    {
                        // A part holding =, > or < whose right side has no '.' compares a column
                        // with a literal: wrapping it as `...' and turning each operator into `op'
                        // gives `status`='1' for "status=1". A right side with a '.' compares two
                        // columns and is quoted as `a`=`t.b`, later split by the '.' replacement.
                        // Any other part without CONCAT becomes a quoted literal, so "yes" gives
                        // 'yes'.
                        if ((l_strReplaceString[j].Contains('=') && l_strReplaceString[j].Split('=')[1]?.Contains('.') != true) ||
                            (l_strReplaceString[j].Contains('>') && l_strReplaceString[j].Split('>')[1]?.Contains('.') != true) ||
                            (l_strReplaceString[j].Contains('<') && l_strReplaceString[j].Split('<')[1]?.Contains('.') != true))
                        {
                            l_strReplaceString[j] = string.Format("`{0}'", l_strReplaceString[j]);
                            
                            l_strReplaceString[j] = l_strReplaceString[j].Replace("=", "`='");
                            l_strReplaceString[j] = l_strReplaceString[j].Replace(">", "`>'");
                            l_strReplaceString[j] = l_strReplaceString[j].Replace("<", "`<'");
                        }
                        else if (l_strReplaceString[j].Contains('.'))
                        {
                            l_strReplaceString[j] = string.Format("`{0}`", l_strReplaceString[j]);

                            l_strReplaceString[j] = l_strReplaceString[j].Replace("=", "`=`");
                            l_strReplaceString[j] = l_strReplaceString[j].Replace(">", "`>`");
                            l_strReplaceString[j] = l_strReplaceString[j].Replace("<", "`<`");
                        }
                        else if (!l_strReplaceString[j].Contains("CONCAT"))
                        {
                            l_strReplaceString[j] = string.Format("'{0}'", l_strReplaceString[j]);
                        }
                    }

                    // ManageCharCondition repairs the quote pairs left around operators, so
                    // "(IF)status=1,yes,no" ends as "IF(`status`='1','yes','no')".
                    l_strReplaceString[j] = ManageCharCondition(l_strReplaceString[j]);
                }
                for (int j = 3; j < l_strReplaceString.Length; j++)
                {
                    l_strReplaceString[2] += ',' + l_strReplaceString[j];
                }
                l_SpecificOperation += string.Format("IF({0},{1},{2})", l_strReplaceString[0], l_strReplaceString[1], l_strReplaceString[2]);
            }
            else if (l_SpecificOperation.Contains("IFNULL"))
            {
                // After DEFAULT, a field without its own table gets x_strTable in front; the
                // IFNULL is closed at the end while the default is still pending.
                l_SpecificOperation += "`" + (x_strField.Contains('.') ? "" : string.Format("{0}.", x_strTable)) + x_strField.Replace("(DEFAULT)", "");
            }
            else if (l_SpecificOperation.Contains("SUM"))
            {
                // In the (SUM)x(SUM) form the second marker becomes the closing "`)".
                l_SpecificOperation += x_strField.Replace("(SUM)", "`)");
            }
            else
            {
                // With no body marker, a backtick is opened, so arithmetic texts end as `a`*`b`.
                l_SpecificOperation += "`" + x_strField;
            }
            // Arithmetic words become operators surrounded by backticks that close one name and
            // open the next; '.' is split the same way into `table`.`field`.
            l_SpecificOperation = l_SpecificOperation.Replace("(multiply)", "`*`");
            l_SpecificOperation = l_SpecificOperation.Replace("(minus)", "`-`");
            l_SpecificOperation = l_SpecificOperation.Replace("(add)", "`+`");
            l_SpecificOperation = l_SpecificOperation.Replace("(divide)", "`/`");
            l_SpecificOperation = l_SpecificOperation.Replace(".", "`.`");
            // These replacements undo quoting that lands in the wrong place: doubled backticks,
            // backticks before COUNT and IFNULL, and backticks after a closing parenthesis.
            l_SpecificOperation = l_SpecificOperation.Replace("``", "`");
            l_SpecificOperation = l_SpecificOperation.Replace("`COUNT", "COUNT");
            l_SpecificOperation = l_SpecificOperation.Replace(")`", ")");
            l_SpecificOperation = l_SpecificOperation.Replace("`IFNULL", "IFNULL");
            // Closes the last name when the text ends inside it; an empty text would throw here.
            if (l_SpecificOperation[l_SpecificOperation.Length - 1] != ')' && l_SpecificOperation[l_SpecificOperation.Length - 1] != '`')
            {
                l_SpecificOperation += "`";
            }
            if (l_bHaveDefaultValue)
            {
                // The default is written unquoted, so a text default must carry its own quotes.
                l_SpecificOperation += string.Format(",{0}){1}", l_strDefaultValue, l_CharOperation);
            }
            // Only the (SUM)x form, marked by l_bFirstTime, still needs SUM's parenthesis closed.
            l_SpecificOperation += (l_SpecificOperation.Contains("SUM") & l_bFirstTime ? ")" : "");
            return (l_SpecificOperation);
        }

        /// <summary>
        /// Cuts x_strDefaultValue off the end of x_strField, comparing ordinally; an empty default,
        /// or a field that does not end with it, is returned unchanged. Example: "price0" with "0"
        /// gives "price".
        /// </summary>
        private static string TrimDefaultValue(string x_strField, string x_strDefaultValue)
        {
            if (x_strDefaultValue.Length > 0 && x_strField.EndsWith(x_strDefaultValue, StringComparison.Ordinal))
            {
                return (x_strField.Substring(0, x_strField.Length - x_strDefaultValue.Length));
            }
            return (x_strField);
        }

        /// <summary>
        /// Builds " CONCAT(a,b,...)" from the comma-separated list after (CONCAT): items with an
        /// operation marker or a '.' become column expressions through ManageCharOperation, and
        /// other items become quoted literals with their spaces kept. Example on t: "(CONCAT)t.a,
        /// ,t.b" gives " CONCAT(`t`.`a`,' ',`t`.`b`)", leading space included.
        /// </summary>
        public string ManageConcat(string x_strTable, string x_strRequestWithConcat)
        {
            string str = " CONCAT(";
            string strTextCharOp = "";
            // Text before (CONCAT) is kept only when it holds an operation marker; it is then
            // passed back to ManageCharOperation with the built CONCAT appended. The built text
            // holds "CONCAT(" but no "(CONCAT)" marker, so that call does not come back here.
            if (CheckCharOperation(x_strRequestWithConcat.Split(new string[] { "(CONCAT)" }, StringSplitOptions.None)[0]))
            {
                strTextCharOp = x_strRequestWithConcat.Split(new string[] { "(CONCAT)" }, StringSplitOptions.None)[0];
            }

            string[] l_strSplitConcat = x_strRequestWithConcat.Substring(x_strRequestWithConcat.IndexOf("(CONCAT)")).Replace("(CONCAT)", "").Split(',');
            for (int i = 0; i < l_strSplitConcat.Length; i++)
            {
                if (CheckCharOperation(l_strSplitConcat[i]) || l_strSplitConcat[i].Contains('.'))
                {
                    str += ManageCharOperation(x_strTable, l_strSplitConcat[i]);
                }
                else
                {
                    str += string.Format("'{0}'", l_strSplitConcat[i]);
                }
                if (i == l_strSplitConcat.Length - 1)
                {
                    str += ")";
                }
                else
                {
                    str += ",";
                }
            }
            if (strTextCharOp != "")
            {
                str = ManageCharOperation(x_strTable, strTextCharOp + str);
            }
            return (str);
        }



        #endregion
        //End "SELECT"




        #endregion


        #region "ASSOCIATION"

        public string AssociationMultiTable(Association l_Association)
        {
            // TableName1 and Field1 form the left side of the ON equality, TableName2 and Field2
            // the right side.
            return (AssociationMultiTable(l_Association.TableName1, l_Association.Field1, l_Association.TableName2, l_Association.Field2));
        }
        /// <summary>
        /// Null in gives null out; otherwise one ON text per association, in the same order.
        /// </summary>
        public string[] AssociationMultiTable(Association[] l_Association)
        {
            string[] Association = null;
            if (l_Association != null)
            {
                Association = new string[l_Association.Length];
                for (int i = 0; i < Association.Length; i++)
                {
                    Association[i] = AssociationMultiTable(l_Association[i]);
                }
            }
            return (Association);
        }

        //Allow to create multicondition association
        //$ at the start of the table name indicate that field is a constant
        public string AssociationMultiTable(string x_strTable1, string x_strField1, string x_strTable2, string x_strField2)
        {
            string l_strResult = "";
            // A '+' in the first table name packs several pairs: all four strings are split on
            // '+', paired by position and joined with AND, so the other three need at least as
            // many parts. Example: "a+a", "id+type", "b+$", "aid+X" give "`a`.`id`=`b`.`aid` AND
            // `a`.`type`='X'".
            if (x_strTable1.Contains('+'))
            {
                for (int i = 0; i < x_strTable1.Split('+').Length; i++)
                {
                    l_strResult += AssociationMultiTable(x_strTable1.Split('+')[i],
                                        x_strField1.Split('+')[i],
                                        x_strTable2.Split('+')[i],
                                        x_strField2.Split('+')[i]);
                    if (i != x_strTable1.Split('+').Length - 1)
                    {
                        l_strResult += " AND ";
                    }
                }
            }
            else
            {
                // If any of the other three strings is null, this pair writes nothing and an empty
                // string is returned.
                if (x_strTable1 != null && x_strField1 != null && x_strTable2 != null && x_strField2 != null)
                {
                    // A side whose table starts with '$' is a constant: its field is written as a
                    // quoted literal, or, when it holds an operation marker, as an expression over
                    // the table named after the '$'.
                    if (x_strTable1[0] == '$')
                    {
                        if (CheckCharOperation(x_strField1))
                        {
                            l_strResult += ManageCharOperation(x_strTable1.TrimStart('$'), x_strField1);
                        }
                        else
                        {
                            l_strResult += string.Format("'{0}'", x_strField1);
                        }
                    }
                    else
                    {
                        l_strResult += string.Format("`{0}`.`{1}`", x_strTable1, x_strField1);
                    }
                    l_strResult += "=";
                    if (x_strTable2[0] == '$')
                    {
                        if (CheckCharOperation(x_strField2))
                        {
                            l_strResult += ManageCharOperation(x_strTable2.TrimStart('$'), x_strField2);
                        }
                        else
                        {
                            l_strResult += string.Format("'{0}'", x_strField2);
                        }
                    }
                    else
                    {
                        l_strResult += string.Format("`{0}`.`{1}`", x_strTable2, x_strField2);
                    }

                }
            }
            return (l_strResult);
        }

        #endregion


        #region "Get"

        public string GetTable()
        {
            // Lists the tables of the current database; the text has no trailing ';'.
            return ("SHOW TABLES");
        }
        public string GetColumn(string x_strTable)
        {
            return (string.Format("SHOW COLUMNS FROM `{0}`;", x_strTable));
        }

        public string GetColumnWithoutPrimaryKey(string x_strTable)
        {
            // Keeps only the columns whose Key is not PRI.
            return (string.Format("SHOW COLUMNS FROM `{0}`  WHERE `KEY` != 'PRI'", x_strTable));
        }

        public string GetColumn(string x_strTable, string x_strField)
        {
            // Returns the column row for x_strField, or none when the table lacks it.
            return (string.Format("SHOW COLUMNS FROM `{0}`  WHERE `Field` = '{1}'", x_strTable, x_strField));
        }
        public string GetRows(string x_strTable)
        {
            // '1' makes every row count.
            return (GetRows(x_strTable, "1"));
        }
        public string GetRows(string x_strTable, string x_strCondition)
        {
            // Counts the rows matching a condition that is inserted unchanged.
            string s = string.Format("SELECT COUNT(*) FROM `{0}` WHERE {1};", x_strTable, x_strCondition);
            return (s);
        }
        #endregion

        #region "Condition"

        /// <summary>
        /// Decides whether a value names a known column: exactly one '.', a table found in
        /// Global.DataTableField and a field listed for it give `table`.`field`; anything else
        /// becomes a quoted literal escaped by MySqlHelper.EscapeString. Example: "orders.id" with
        /// that table and field known gives "`orders`.`id`", while "3.5" gives "'3.5'". A null
        /// Global.DataTableField makes every value a literal.
        /// </summary>
        public string SetConditionField(string x_strCondition)
        {
            bool l_bIsTableField = false;
            if (x_strCondition.Contains('.') && x_strCondition.Split('.')?.Length == 2)
            {
                if (Global.DataTableField?.Keys.Contains(x_strCondition.Split('.')[0]) == true)
                {
                    if (Global.DataTableField[x_strCondition.Split('.')[0]].Contains(x_strCondition.Split('.')[1]))
                    {
                        l_bIsTableField = true;
                    }
                }
            }
            return (l_bIsTableField ? string.Format("`{0}`", x_strCondition.Replace(".", "`.`")) : string.Format("'{0}'", MySqlHelper.EscapeString(x_strCondition)));
        }

        //Mysql helper tools
        //Return a condition when a table cell is equal to a condition
        public string CreateCondition(string x_strTable, string x_strField, string x_strCond)
        {
            // Parses the value syntax into a WHERE fragment for one column: '&' separates AND
            // groups, '|' separates OR alternatives bracketed together, and each alternative goes
            // through SetConditionField and ManageOthersCondParams, or through ManageCharOperation
            // when it holds a marker. Example: field f on t with "1|2&*abc*" gives "(`t`.`f`='1'
            // OR `t`.`f`='2') AND `t`.`f`LIKE'%abc%'".
            string l_strCondition = "";
            bool l_bHaveCharOp = this.CheckCharOperation(x_strField);
            // A null condition is read as empty, which ends as "`t`.`f`=''".
            string l_strRequest = (x_strCond == null ? "" : x_strCond);
            bool l_bContainVOID = l_strRequest.Contains("VOID");
            bool l_bContainANTIVOID = l_strRequest.Contains("!VOID");
            // A plain VOID gets an empty alternative, so "VOID" gives "(`t`.`f`IS NULL OR
            // `t`.`f`='')", matching NULL or the empty string. A text holding !VOID also contains
            // VOID and is left as is, ending as IS NOT NULL.
            if (l_bContainVOID && !l_bContainANTIVOID)
            {
                l_strRequest = l_strRequest.Replace("VOID", "VOID|");
            }
            else if (l_bContainANTIVOID && !l_bContainVOID)
            {
                l_strRequest = l_strRequest.Replace("!VOID", "!VOID|!");
            }

            string l_strTableField = "";
            // A field written as table.field is used as is only when Global.DataTableField lists
            // it; otherwise it is quoted under x_strTable below.
            if (x_strField.Contains('.'))
            {
                if (Global.DataTableField?.Keys.Contains(x_strField.Split('.')[0]) == true)
                {
                    if (Global.DataTableField[x_strField.Split('.')[0]].Contains(x_strField.Split('.')[1]))
                    {
                        l_strTableField = string.Format("`{0}`", x_strField.Replace(".", "`.`"));
                    }
                }
            }
            //Default value
            l_strTableField = (l_strTableField == "" ? string.Format("`{0}`.`{1}`", x_strTable, x_strField) : l_strTableField);


            // A value that is the path of an existing file is compared whole, escaped and quoted,
            // so its '&', '|' or other characters are not parsed as syntax.
            if (!File.Exists(x_strCond))
            {
                for (int i = 0; i < l_strRequest.Split('&').Length; i++)
                {
                    if (l_strRequest.Split('&')[i].Contains('|'))
                    {
                        for (int j = 0; j < l_strRequest.Split('&')[i].Split('|').Length; j++)
                        {
                            if (j == 0) l_strCondition += "(";
                            // An alternative with an operation marker is compared to the
                            // expression ManageCharOperation builds and skips
                            // ManageOthersCondParams.
                            if (CheckCharOperation(l_strRequest.Split('&')[i].Split('|')[j]))
                            {
                                l_strCondition += string.Format("{0}={1}", l_strTableField, ManageCharOperation(x_strTable, l_strRequest.Split('&')[i].Split('|')[j]));
                            }
                            else
                            {
                                l_strCondition += this.ManageOthersCondParams(string.Format("{0}=", l_strTableField) + SetConditionField(l_strRequest.Split('&')[i].Split('|')[j]));
                            }
                            if (j == l_strRequest.Split('&')[i].Split('|').Length - 1)
                            {
                                l_strCondition += ")";
                                if (i != l_strRequest.Split('&').Length - 1)
                                {
                                    l_strCondition += " AND ";
                                }
                            }
                            else
                            {
                                l_strCondition += " OR ";
                            }
                        }
                    }
                    else
                    {
                        if (CheckCharOperation(l_strRequest.Split('&')[i]))
                        {
                            l_strCondition += string.Format("{0}={1}", l_strTableField, ManageCharOperation(x_strTable, l_strRequest.Split('&')[i])); //Operation on requests
                        }
                        else
                        {
                            l_strCondition += this.ManageOthersCondParams(string.Format("{0}=", l_strTableField) + SetConditionField(l_strRequest.Split('&')[i]));
                        }
                        if (i != l_strRequest.Split('&').Length - 1)
                        {
                            l_strCondition += " AND ";

                        }
                    }
                    // When the field itself holds a marker, its `table`.`field` placeholder is
                    // swapped for the built expression after each group; groups appended later are
                    // handled on later passes.
                    if(l_bHaveCharOp)
                    {
                        l_strCondition = l_strCondition.Replace(l_strTableField, ManageCharOperation(x_strTable, x_strField));
                    }
                }
            }
            else
            {
                l_strCondition = string.Format("{0}='{1}'", l_strTableField, MySqlHelper.EscapeString(x_strCond));
            }
            return (l_strCondition);
        }

        /// <summary>
        /// Repairs quoting left by the IF rewriting in ManageCharOperation. Example: "a&gt;=1"
        /// arrives as "`a`&gt;'`='1'"; removing "'`" gives "`a`&gt;'='1'", "&gt;'=" becomes
        /// "&gt;='" giving "`a`&gt;=''1'", and "=''" becomes "='" giving "`a`&gt;='1'". It also
        /// turns 'NULL' into NULL and moves the closing backtick before "!=".
        /// </summary>
        public string ManageCharCondition(string x_strRequest)
        {
            string l_strResult = x_strRequest;
            l_strResult = l_strResult.Replace("``", "`");
            l_strResult = l_strResult.Replace("'`", "'");
            l_strResult = l_strResult.Replace(">`=", ">=`");
            l_strResult = l_strResult.Replace("<`=", "<=`");
            l_strResult = l_strResult.Replace(">'=", ">='");
            l_strResult = l_strResult.Replace("<'=", "<='");
            l_strResult = l_strResult.Replace("'NULL'", "NULL");
            l_strResult = l_strResult.Replace("!`=", "`!=");
            l_strResult = l_strResult.Replace("=''", "='");

            return (l_strResult);
        }

        //Return a condition when all field are valid at the same time (AND condition)
        public string CreateCondition(string x_strTable, params string[] x_strCondition)
        {
            // Each argument is one "field=value" pair split at its last '=', earlier ones staying
            // in the field part; items without any '=' are skipped. Example on t: "name=Bob" and
            // "age=>30" give "`t`.`name`='Bob' AND `t`.`age`>'30'".
            string l_strCondition = "";
            for (int i = 0; i < x_strCondition.Length; i++)
            {
                string[] l_strSplit = x_strCondition[i].Split('=');
                if (l_strSplit.Length > 1) // if = exists in request but it's a link
                {
                    for (int j = 1; j < l_strSplit.Length - 1; j++)
                    {
                        l_strSplit[0] += string.Format("={0}", l_strSplit[j]);
                    }
                    l_strCondition += CreateCondition(x_strTable, l_strSplit[0], l_strSplit[l_strSplit.Length - 1]);
                    if (i != x_strCondition.Length - 1)
                    {
                        l_strCondition += " AND ";
                    }
                }
            }
            // With Global.DebugMode set, the table, the built condition and the current time are
            // passed to MessageDetails.ShowAsync together with the raw inputs.
            if (Global.DebugMode)
            {
                MessageDetails.ShowAsync("Debug mode", string.Format("Table : {0}\nSQL condition created : {1}\n{2}", x_strTable, l_strCondition, Global.CurrentDateTime), x_strCondition, MessageBoxIcon.Asterisk, false);
            }
            return (l_strCondition);
        }
        //Multi table condition, you can switch to OR condition by changing bool
        public string CreateCondition(Condition[] x_Condition, bool l_bAND)
        {
            // Each non-null Condition is built from its Table and Restriction and followed by "
            // AND " or " OR "; null entries are skipped and a null array gives "".
            string l_strCondition = "";
            string l_strOperator = (l_bAND ? "AND" : "OR");
            char[] l_cTrimEnd = l_strOperator.ToCharArray();
            if (x_Condition != null)
            {
                for (int i = 0; i < x_Condition.Length; i++)
                {
                    if (x_Condition[i] != null)
                    {
                        l_strCondition += CreateCondition(x_Condition[i].Table, new string[] { x_Condition[i].Restriction });
                        l_strCondition += string.Format(" {0} ", l_strOperator);
                    }
                }
            }
            // An empty char array makes TrimEnd strip white space, so the trailing separator goes
            // in three steps: "x AND " becomes "x AND", trimming the operator's letters leaves "x
            // ", and the last trim leaves "x".
            return (l_strCondition.TrimEnd(new char[] { }).TrimEnd(l_cTrimEnd).TrimEnd(new char[] { }));
        }
        public string CreateCondition(params Condition[] x_Condition)
        {
            // AND is used to join the conditions.
            return (CreateCondition(x_Condition, true));
        }
        public string CreateCondition(Condition x_Condition)
        {
            // Builds the text for one Condition; UpdateMultiTable uses it as a SET assignment,
            // e.g. "`b`.`x`='5'" for Restriction "x=5" on table b.
            return (CreateCondition(x_Condition.Table, new string[] { x_Condition.Restriction }));
        }

        #region "Join
        /// <summary>
        /// Writes "GROUP BY " and one `table`.`field` per association, using only TableName1 and
        /// Field1; a '$' table contributes only when its field holds an operation marker. The final
        /// Trim and TrimEnd drop the trailing ", ", and null gives "". Example: a.x and b.y give
        /// "GROUP BY `a`.`x`, `b`.`y`".
        /// </summary>
        public string CreateGroupBy(Association[] x_GroupByAssociation)
        {
            string l_strCondition = "";
            if (x_GroupByAssociation != null)
            {
                l_strCondition = "GROUP BY ";
                for (int i = 0; i < x_GroupByAssociation.Length; i++)
                {
                    if (x_GroupByAssociation[i].TableName1[0] == '$')
                    {
                        if (CheckCharOperation(x_GroupByAssociation[i].Field1))
                        {
                            l_strCondition += ManageCharOperation(x_GroupByAssociation[i].TableName1.TrimStart('$'), x_GroupByAssociation[i].Field1);
                        }
                    }
                    else
                    {
                        l_strCondition += string.Format("`{0}`.`{1}`", x_GroupByAssociation[i].TableName1, x_GroupByAssociation[i].Field1);
                    }
                    l_strCondition += ", ";
                }
            }
            return (l_strCondition.Trim().TrimEnd(new char[] { ',' }));
        }


        #endregion

        #region "Manage Condition Params"
        /// <summary>
        /// Turns "`t`.`f`='value'" into its final operator. '*' makes a LIKE pattern with % (NOT
        /// LIKE with '!'), VOID becomes IS NULL or IS NOT NULL, and a lone '!' turns = into !=;
        /// each marker is removed from the whole text. Example: "&gt;5" gives "`t`.`f`&gt;'5'".
        /// </summary>
        private string ManageOthersCondParams(string x_strConditionWithParam)
        {
            if (x_strConditionWithParam.Contains('*'))
            {
                // LIKE reads a backslash as its own escape, so each escaped backslash is doubled again
                x_strConditionWithParam = x_strConditionWithParam.Replace("\\\\", "\\\\\\\\");
                x_strConditionWithParam = x_strConditionWithParam.Replace("*", "%");
                if (x_strConditionWithParam.Contains('!'))
                {
                    x_strConditionWithParam = x_strConditionWithParam.Replace("!", "");
                    x_strConditionWithParam = x_strConditionWithParam.Replace("=", "NOT LIKE");
                }
                else
                {
                    x_strConditionWithParam = x_strConditionWithParam.Replace("=", "LIKE");
                }
            }
            else if (x_strConditionWithParam.Contains("VOID"))
            {
                if (x_strConditionWithParam.Contains('!'))
                {
                    x_strConditionWithParam = x_strConditionWithParam.Replace("!", "");
                    x_strConditionWithParam = x_strConditionWithParam.Replace("='VOID'", "IS NOT NULL");
                }
                else
                {
                    x_strConditionWithParam = x_strConditionWithParam.Replace("='VOID'", "IS NULL");
                }
            }
            else if (x_strConditionWithParam.Contains('!'))
            {
                x_strConditionWithParam = x_strConditionWithParam.Replace("!", "");
                x_strConditionWithParam = x_strConditionWithParam.Replace("=", "!=");
            }


            // The comparison markers are applied last: the marker is removed, then every '='
            // becomes it.
            if (x_strConditionWithParam.Contains('>'))
            {
                x_strConditionWithParam = x_strConditionWithParam.Replace(">", "");
                x_strConditionWithParam = x_strConditionWithParam.Replace("=", ">");
            }
            else if (x_strConditionWithParam.Contains('<'))
            {
                x_strConditionWithParam = x_strConditionWithParam.Replace("<", "");
                x_strConditionWithParam = x_strConditionWithParam.Replace("=", "<");
            }

            return (x_strConditionWithParam);
        }
        #endregion


        #endregion
        #region "FK"
        /// <summary>
        /// The constraint is named fk_ followed by the referenced table and then the child table;
        /// deleting a referenced row is refused and key updates cascade. Example:
        /// ("orders","client_id","clients","id") gives "ALTER TABLE `orders` ADD CONSTRAINT
        /// fk_clientsorders FOREIGN KEY (`client_id`) REFERENCES `clients` (`id`) ON DELETE
        /// RESTRICT ON UPDATE CASCADE;".
        /// </summary>
        public string AddForeignKey(string x_strTable, string x_strField, string x_strRefTable, string x_strRefField)
        {
            string str = "ALTER TABLE ";
            str += string.Format("`{0}` ADD CONSTRAINT fk_{1}{2} FOREIGN KEY (`{3}`) REFERENCES `{4}` (`{5}`) ON DELETE RESTRICT ON UPDATE CASCADE;", x_strTable, x_strRefTable, x_strTable, x_strField, x_strRefTable, x_strRefField);
            return (str);
        }

        public string AddForeignKey(Association l_Association)
        {
            // TableName1 and Field1 are the child column, TableName2 and Field2 the referenced
            // one.
            return (AddForeignKey(l_Association.TableName1, l_Association.Field1, l_Association.TableName2, l_Association.Field2));
        }
        public string DeleteForeignKey(string x_strTable, string x_strFKName)
        {
            // Two statements in one string: the constraint is dropped, then an index with the same
            // name.
            return (string.Format("ALTER TABLE `{0}` DROP FOREIGN KEY `{1}`;ALTER TABLE `{2}` DROP INDEX `{3}`;", x_strTable, x_strFKName, x_strTable, x_strFKName));

        }

        #endregion


        #region "UPDATE"
        /// <summary>
        /// Concatenates one full UPDATE per "old=new" value, each ending with ';' from the overload
        /// below.
        /// </summary>
        public string UpdateTable(string x_strTable, string x_strField, string[] x_Values)
        {
            string l_strValue = "";
            for (int i = 0; i < x_Values.Length; i++)
            {
                l_strValue += this.UpdateTable(x_strTable, x_strField, x_Values[i]);
            }
            return (l_strValue);
        }

        /// <summary>
        /// Each entry is "field=value" and must contain '='; a value of exactly NULL is written
        /// bare, others are escaped and quoted. Example: {"a=1","b=NULL"} with "`id`=3" gives
        /// "UPDATE `t` SET `a`='1',`b`=NULL WHERE `id`=3;".
        /// </summary>
        public string UpdateTable(string x_strTable, string[] x_strValue, string x_strCondition)
        {
            string l_strSql = string.Format("UPDATE `{0}` SET ", x_strTable);
            for (int i = 0; i < x_strValue.Length; i++)
            {
                // Split on the first '=' only: the value may hold more of them.
                string[] l_strFieldValue = x_strValue[i].Split(new char[] { '=' }, 2);
                if (l_strFieldValue[1] == "NULL")
                {
                    l_strSql += string.Format("`{0}`={1},", l_strFieldValue[0], l_strFieldValue[1]);
                }
                else
                {
                    l_strSql += string.Format("`{0}`='{1}',", l_strFieldValue[0], MySqlHelper.EscapeString(l_strFieldValue[1]));
                }
                if (i == x_strValue.Length - 1)
                {
                    l_strSql = l_strSql.TrimEnd(new char[] { ',' });
                }
            }
            // The condition is inserted unchanged.
            l_strSql += string.Format(" WHERE {0};", x_strCondition);
            return (l_strSql);

        }

        /// <summary>
        /// Rewrites a stored value: x_Values is "old=new", and rows whose field holds old get new.
        /// Example: "A=B" gives "UPDATE `t` SET `f`= 'B' WHERE `f`='A'; "; NULL as the new value is
        /// written bare and NULL as the old value becomes IS NULL.
        /// </summary>
        public string UpdateTable(string x_strTable, string x_strField, string x_Values)
        {
            string l_strSql = "";
            if (x_Values.Split('=').Length == 2)
            {
                l_strSql = string.Format("UPDATE `{0}` SET `{1}`= {2} WHERE `{3}`", x_strTable, x_strField, (x_Values.Split('=')[1] == "NULL" ? "NULL" : string.Format("'{0}'", MySqlHelper.EscapeString(x_Values.Split('=')[1]))), x_strField);
                if (x_Values.Split('=')[0] == "NULL")
                {
                    l_strSql += "IS NULL;";
                }
                else
                {
                    l_strSql += string.Format("='{0}'; ", MySqlHelper.EscapeString(x_Values.Split('=')[0]));
                }
            }
            else
            {
                // With more than one '=', the last part is the new value and the earlier parts,
                // joined back with '=', are the old value: "a=b=c" sets 'c' where `f`='a=b'.
                l_strSql = string.Format("UPDATE `{0}` SET `{1}`= '{2}' WHERE `{3}`", x_strTable, x_strField, MySqlHelper.EscapeString(x_Values.Split('=')[x_Values.Split('=').Length - 1]), x_strField);
                for (int i = 0; i < x_Values.Split('=').Length - 1; i++)
                {
                    if (i == 0) l_strSql += "='";
                    else l_strSql += "=";
                    l_strSql += MySqlHelper.EscapeString(x_Values.Split('=')[i]);
                }
                l_strSql += "';";
            }
            return (l_strSql);
        }


        public string UpdateMultiTable(string[] x_strSqlTable, Association[] x_Association, Condition[] x_Value)
        {
            // '1' updates every row the joins reach.
            return (UpdateMultiTable(x_strSqlTable, x_Association, x_Value, "1"));
        }

        //Allow to handle Multi table update, it's care of relationship and foreign keys
        public string UpdateMultiTable(string[] x_strSqlTable, Association[] x_Association, Condition[] x_Value, string x_strConditionString)
        {
            string l_strRequest = string.Format("UPDATE `{0}` ", x_strSqlTable[0]);
            string[] MultitableAssociation = AssociationMultiTable(x_Association);
            for (int i = 0; i < x_strSqlTable.Length; i++)
            {
                // Every table must be a key of Global.DataTableField and there must be exactly one
                // association per joined table, or an exception is thrown before any SET text is
                // written.
                if (!Global.DataTableField.ContainsKey(x_strSqlTable[i]))
                {
                    throw new Exception("Table doesn't exist");
                }
            }

            if (x_Association.Length == x_strSqlTable.Length - 1)
            {
                for (int i = 0; i < x_Association.Length; i++)
                {
                    l_strRequest += string.Format("LEFT JOIN `{0}` ON {1} ", x_strSqlTable[i + 1], MultitableAssociation[i]);
                }
            }
            else
            {
                throw new Exception("Wrong association number");
            }
            l_strRequest += "SET ";
            for (int i = 0; i < x_Value.Length; i++)
            {
                // Each Condition becomes an assignment through CreateCondition, and the pieces are
                // joined with commas.
                l_strRequest += CreateCondition(x_Value[i]);
                if (i != x_Value.Length - 1)
                {
                    l_strRequest += ", ";
                }
            }
            return (l_strRequest + string.Format(" WHERE {0};", x_strConditionString));
        }

        public string UpdateMultiTable(string x_strTable, ParamsSqlList x_Params, Condition[] x_HavingCondition, string x_strAlias, Association x_Association, Condition[] x_Value, string x_strConditionString)
        {
            // Joins x_strTable to a derived table: the select built from x_Params without its ';',
            // followed by a HAVING from x_HavingCondition and named x_strAlias, then matched ON
            // the association. x_strConditionString follows the SET list after one space with no
            // WHERE keyword, so it carries its own.
            string l_strRequest = string.Format("UPDATE `{0}` INNER JOIN ({1} HAVING {2}) as `{3}`", x_strTable, SelectInMultitable(x_Params).TrimEnd(';'), CreateCondition(x_HavingCondition), x_strAlias);
            l_strRequest += string.Format(" ON {0} SET ", AssociationMultiTable(x_Association));
            for (int i = 0; i < x_Value.Length; i++)
            {
                l_strRequest += CreateCondition(x_Value[i]);
                if (i != x_Value.Length - 1)
                {
                    l_strRequest += ", ";
                }
            }
            return (l_strRequest + " " + x_strConditionString + ";");
        }


        #endregion
        #region "INSERT"
        public string ChangeFieldToInt(string x_strTable, string x_strField)
        {
            // Redefines the column as a nullable INT with a NULL default, keeping its name.
            return (string.Format("ALTER TABLE `{0}` CHANGE `{1}` `{2}` INT NULL DEFAULT NULL;", x_strTable, x_strField, x_strField));
        }

        /// <summary>
        /// Writes one multi-row INSERT: the DataTable's column names give the column list and each
        /// row a tuple of values taken with ToString, escaped and quoted, so every value is sent as
        /// a string and a DBNull cell as ''.
        /// </summary>
        public string InsertInTable(string x_strTable, DataTable x_DataToInsert)
        {
            string l_strSql = string.Format("INSERT INTO `{0}` (", x_strTable);
            for (int i = 0; i < x_DataToInsert.Columns.Count; i++)
            {
                l_strSql += string.Format("`{0}`,", x_DataToInsert.Columns[i].ColumnName);
            }
            l_strSql = l_strSql.TrimEnd(new char[] { ',' }) + ") VALUES ";
            for (int i = 0; i < x_DataToInsert.Rows.Count; i++)
            {
                l_strSql += "(";
                for (int j = 0; j < x_DataToInsert.Columns.Count; j++)
                {
                    l_strSql += string.Format("'{0}'", MySqlHelper.EscapeString(x_DataToInsert.Rows[i][j].ToString()));
                    if (j != x_DataToInsert.Columns.Count - 1)
                    {
                        l_strSql += ",";
                    }
                }
                l_strSql += "),";
            }
            l_strSql = l_strSql.TrimEnd(new char[] { ',' });
            return (l_strSql + ";");
        }


        /// <summary>
        /// Each entry is "field=value": the column is the text before the first '=', the value the
        /// text after it, and a value of exactly NULL is written bare; the array must not be empty.
        /// Example: {"a=1","b=NULL"} gives "INSERT INTO `t`(`a`,`b`) VALUES ('1',NULL);".
        /// </summary>
        public string InsertInTable(string x_strTable, string[] x_ValueField)
        {
            string l_strSql = string.Format("INSERT INTO `{0}`", x_strTable);
            for (int i = 0; i < x_ValueField.Length; i++)
            {
                if (i == 0)
                {
                    l_strSql += "(";
                }
                // Split('=')[0] is the text before the first '=', matching the value split below.
                l_strSql += string.Format("`{0}`", x_ValueField[i].Split('=')[0]);
                if (i < x_ValueField.Length - 1)
                {
                    l_strSql += ",";
                }
            }

            l_strSql += ") VALUES (";
            for (int i = 0; i < x_ValueField.Length; i++)
            {
                // The value is what follows the first '=': it may hold more of them.
                string l_strValue = x_ValueField[i].Split(new char[] { '=' }, 2)[1];
                if (l_strValue == "NULL")
                {
                    l_strSql += l_strValue;
                }
                else
                {
                    l_strSql += string.Format("'{0}'", MySqlHelper.EscapeString(l_strValue));
                }
                if (i < x_ValueField.Length - 1)
                {
                    l_strSql += ",";
                }
            }
            l_strSql += ");";

            return (l_strSql);
        }

        #endregion


        #region "DELETE"
        public string DeleteFromTable(string x_strTable, string x_strCondition)
        {
            string l_strSql = string.Format("DELETE FROM `{0}` WHERE ", x_strTable);
            // x_strCondition is "field=value"; the value after the first '=' is parsed by
            // CreateCondition. Example: "id=3|4" gives "DELETE FROM `t` WHERE (`t`.`id`='3' OR
            // `t`.`id`='4');".
            l_strSql += CreateCondition(x_strTable, x_strCondition.Split('=')[0], x_strCondition.Split(new char[] { '=' }, 2)[1]);
            return (l_strSql + ";");
        }
        public string DeleteTableCond(string x_strTable, string x_strCondition)
        {
            string l_strSql = string.Format("DELETE FROM `{0}` WHERE ", x_strTable);
            // The condition is appended unchanged.
            l_strSql += x_strCondition;
            return (l_strSql + ";");

        }
        public string DeleteField(string x_strTable, string x_strField)
        {
            return (string.Format("ALTER TABLE `{0}` DROP `{1}`;", x_strTable, x_strField));
        }

        public string DeleteTable(string x_strTable)
        {
            // The text has no trailing ';'.
            return (string.Format("DROP TABLE `{0}`", x_strTable));
        }
        public string ClearTable(string x_strTable)
        {
            // TRUNCATE empties the table and keeps its definition.
            return (string.Format("TRUNCATE `{0}`;", x_strTable));
        }
        #endregion

        #region "INFO"
        public string GetInfoPrimaryKey(string x_strTable)
        {
            // Lists the index rows of the primary key.
            return (string.Format("SHOW INDEXES FROM `{0}` WHERE Key_name = 'PRIMARY';", x_strTable));
        }

        public string GetInfoForeignKey(string x_strTable)
        {
            // Lists every index other than PRIMARY.
            return (string.Format("SHOW INDEXES FROM `{0}` WHERE Key_name != 'PRIMARY';", x_strTable));
        }

        public string GetInfoRelation(string x_strTable)
        {
            return (string.Format("SHOW INDEXES FROM `{0}`;", x_strTable));
        }

        public string GetReferenceTable(string x_strFK)
        {
            // Looks up in INFORMATION_SCHEMA.KEY_COLUMN_USAGE the table and column that a
            // constraint of this name points to, limited to the schema in
            // ManageDataBase.DataBaseName.
            return (string.Format("SELECT REFERENCED_TABLE_NAME, REFERENCED_COLUMN_NAME FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE REFERENCED_TABLE_SCHEMA = '{0}' AND CONSTRAINT_NAME = '{1}'", ManageDataBase.DataBaseName, x_strFK));
        }

        public string GetDetailsFK(string x_strFK)
        {
            // Same filter as GetReferenceTable, but returns every column of the matching rows.
            return (string.Format("SELECT * FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE WHERE REFERENCED_TABLE_SCHEMA ='{0}' AND CONSTRAINT_NAME = '{1}'", ManageDataBase.DataBaseName, x_strFK));
        }
        #endregion

        #region "NEW"
        public string NewField(string x_strTable, string x_strFieldName, string x_strType, bool l_bAllowNull, string x_strDefault)
        {
            // A default of VOID gives DEFAULT NULL; any other default is escaped and quoted.
            // Example: ("t","n","INT",true,"0") gives "ALTER TABLE `t` ADD `n` INT NULL DEFAULT
            // '0';".
            return (string.Format("ALTER TABLE `{0}` ADD `{1}` {2} {3} DEFAULT {4};", x_strTable, x_strFieldName, x_strType, (l_bAllowNull ? "NULL" : "NOT NULL"), (x_strDefault == "VOID" ? "NULL" : string.Format("'{0}'", MySqlHelper.EscapeString(x_strDefault)))));
        }
        //Create new table with given field type and allownull
        public string NewTable(string x_strTableName, string x_strFieldName, string x_strType, bool l_bAllowNull, string x_strDefault)
        {
            // Reuses NewField for the column definition: the text after "ADD" is cut out, trimmed
            // and stripped of ';', so none of the name, type and default may contain "ADD".
            // Example: ("t","id","INT",false,"0") gives "CREATE TABLE `t`(`id` INT NOT NULL
            // DEFAULT '0')ENGINE=INNODB;".
            return (string.Format("CREATE TABLE `{0}`({1})ENGINE=INNODB;", x_strTableName, NewField("Not important", x_strFieldName, x_strType, l_bAllowNull, x_strDefault).Split(new string[] { "ADD" }, StringSplitOptions.None)[1].Trim().TrimEnd(new char[] { ';' })));
        }
        public string SetAutoIncrement(string x_strTable, string x_strField)
        {
            // Redefines the column as INT NOT NULL AUTO_INCREMENT, keeping its name; the text has
            // no trailing ';'.
            return (string.Format("ALTER TABLE `{0}` CHANGE `{1}` `{2}` INT NOT NULL AUTO_INCREMENT ", x_strTable, x_strField, x_strField));
        }
        #endregion
    }
}
