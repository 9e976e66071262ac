using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tools;
using Tools.CustomMessage;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Issue 4: the program's own lookups (RequestSimplifier, as the jobs call them) run against the schema and give back
    /// what was inserted; a misspelt table or column gives an "Error SQL" box, which fails the test.
    /// </summary>
    [Collection("Program")]
    public class LookupTests
    {
        private readonly ProgramFixture m_Program;
        private RequestSimplifier m_Request => m_Program.m_Main.m_RequestSimplifier;
        public LookupTests(ProgramFixture x_Program) { m_Program = x_Program; }

        /// <summary>Run the lookups on the window thread; any SQL error box they raise is closed and fails the test</summary>
        private T Lookup<T>(Func<T> x_Lookups)
        {
            bool l_bDone = false;
            string l_strError = null;
            T l_Result = Ui.Run(() =>
            {
                Ui.Answer<MessageDetails>(f => { l_strError = f.Text + ": " + string.Join(" / ", Ui.Controls(f).Select(c => c.Text).Where(t => t != "")); f.Close(); }, f => !l_bDone);
                return x_Lookups();
            });
            Ui.Run(() => Application.DoEvents());
            l_bDone = true;
            Assert.Null(l_strError);
            return l_Result;
        }

        /// <summary>Case lookups: data, picture, datasheets, ALT_SYMBOLS path, part numbers using it, key</summary>
        [Fact]
        public void CaseLookupsReturnTheInsertedCase()
        {
            string l_strCase = ProgramFixture.Unique("LKC"), l_strPN = ProgramFixture.Unique("LKP");
            m_Program.Sql("INSERT INTO `Case` (`Case`, Allegro_PCB_Footprint, ALT_SYMBOLS, Comment, Image, Path, PDF, PDF2, PDF3) VALUES (@0, 'fpL', 'altL', 'cmt', 'img.gif', @1, 'a.pdf', '', 'c.pdf')", l_strCase, @"L:\lib\fp.dra");
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`, `Case`) VALUES (@0, @1)", l_strPN, l_strCase);
            var l_Found = Lookup(() => (m_Request.DataCase(l_strCase, "Comment"), m_Request.PathImageCase(l_strCase), m_Request.PathImageCasePN(l_strPN),
                m_Request.DataSheetCase(l_strCase), m_Request.AltCasePath(l_strCase), m_Request.GetPNsCase(l_strCase),
                m_Request.FieldValueExists("Case", "Case", l_strCase), m_Request.GetNamePrimaryKey("Case")));
            Assert.Equal(("cmt", "img.gif", "img.gif"), (l_Found.Item1, l_Found.Item2, l_Found.Item3));
            Assert.Equal(new[] { "a.pdf", "", "c.pdf" }, l_Found.Item4);
            Assert.Equal((@"L:\lib\altL.dra", 1, true, "Case"), (l_Found.Item5, l_Found.Item6, l_Found.Item7, l_Found.Rest.Item1));
        }

        /// <summary>Part number and MPN lookups: PN data, attached MPNs and quantity, MPN data and datasheets, manufacturer, statuses</summary>
        [Fact]
        public void PartNumberAndMpnLookupsReturnTheInsertedRows()
        {
            string l_strPN = ProgramFixture.Unique("LKN"), l_strMfr = ProgramFixture.Unique("MFR");
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`, `Short Description`, Value) VALUES (@0, 'sd', '10k')", l_strPN);
            m_Program.Sql("INSERT INTO MfrName (`Manufacturer Name`) VALUES (@0)", l_strMfr);
            string l_strMPN = m_Program.Sql("INSERT INTO MfrPartNumber (`Mfr Item No`, `Manufacturer Name`, PDF, PDF2, PDF3, `Quality Status 1`, `Purchasing Status`) VALUES ('item', (SELECT ID FROM MfrName WHERE `Manufacturer Name`=@0), 'd1.pdf', 'd2.pdf', '', 1, 1); SELECT LAST_INSERT_ID()", l_strMfr).Rows[0][0].ToString();
            m_Program.Sql("INSERT INTO PartNumberAssembly (`Part Number`, `Mfr Part Number ID`, Quantity) VALUES (@0, @1, 7)", l_strPN, l_strMPN);
            var l_Found = Lookup(() =>
            {
                m_Request.UpdateMFRPurchAndQualityStatus();
                return (m_Request.DataPartNumber(l_strPN, "Short Description"), string.Join(",", m_Request.DataPartNumber(l_strPN, new[] { "Value", "Short Description" })),
                    m_Request.PNExist(l_strPN), string.Join(",", m_Request.GetMfrPartNumberID(l_strPN)), m_Request.GetQuantity(l_strMPN, l_strPN),
                    m_Request.GetAttachedPN(l_strMPN), m_Request.DataMfrPartNumber(l_strMPN, "Mfr Item No"),
                    (string.Join(",", m_Request.DataSheetMPN(l_strMPN)), m_Request.MPNExists(l_strMPN), m_Request.MfrNameExists(l_strMfr), m_Request.GetMultiSourceStatus(l_strPN)));
            });
            Assert.Equal(("sd", "10k,sd", true, l_strMPN, "7", 1, "item"), (l_Found.Item1, l_Found.Item2, l_Found.Item3, l_Found.Item4, l_Found.Item5, l_Found.Item6, l_Found.Item7));
            Assert.Equal(("d1.pdf,d2.pdf,", true, true, "1"), l_Found.Rest.Item1);
            Assert.Equal("1", m_Program.Sql("SELECT `Purchasing & Quality Status` FROM MfrPartNumber WHERE ID=@0", l_strMPN).Rows[0][0].ToString());
        }

        /// <summary>PCBA lookups: data, path, warnings of archived unprotected boards, Capture project and Allegro board in its folder</summary>
        [Fact]
        public void PcbaLookupsReturnTheInsertedBoard()
        {
            string l_strPCB = ProgramFixture.Unique("LKB");
            string l_strFolder = Path.Combine(Path.GetTempPath(), l_strPCB);
            Directory.CreateDirectory(Path.Combine(l_strFolder, "A60"));
            Directory.CreateDirectory(Path.Combine(l_strFolder, "allegro"));
            File.WriteAllText(Path.Combine(l_strFolder, "A60", "board.opj"), "");
            File.WriteAllText(Path.Combine(l_strFolder, "allegro", "board.brd"), "");
            m_Program.Sql("INSERT INTO PCBAssembly (PCB, Description, Path, Archived, Protected) VALUES (@0, 'dsc', @1, 1, 0)", l_strPCB, l_strFolder + @"\A60\");
            var l_Found = Lookup(() => (m_Request.DataPCBA(l_strPCB, "Description"), m_Request.PathPCBA(l_strPCB), m_Request.WarningPCBA("$PCB!"),
                m_Request.CapturePathPCBA(l_strPCB), m_Request.AllegroBoardPathPCBA(l_strPCB)));
            Directory.Delete(l_strFolder, true);
            Assert.Equal(("dsc", l_strFolder + @"\A60"), (l_Found.Item1, l_Found.Item2));
            Assert.Contains(l_strPCB + "!", l_Found.Item3);
            Assert.EndsWith("board.opj", l_Found.Item4);
            Assert.EndsWith("board.brd", l_Found.Item5);
        }

        /// <summary>BOM lookups: a reference's data, the short-circuit PNs missing from PartNumber, the quantity per board</summary>
        [Fact]
        public void BomLookupsReturnTheInsertedReferences()
        {
            string l_strPCB = ProgramFixture.Unique("LKM"), l_strPN = ProgramFixture.Unique("LKQ");
            m_Program.Sql("INSERT INTO PCBAssembly (PCB) VALUES (@0)", l_strPCB);
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`) VALUES (@0)", l_strPN);
            string l_strBOMID = m_Program.Sql("INSERT INTO BOM (PCB, `Part Reference`, `Part Number`, Value) VALUES (@0, 'R1', @1, '1k'); SELECT LAST_INSERT_ID()", l_strPCB, l_strPN).Rows[0][0].ToString();
            m_Program.Sql("INSERT INTO BOM (PCB, `Part Reference`, `Part Number`, Value) VALUES (@0, 'R2', @1, '1k')", l_strPCB, l_strPN);
            m_Program.Sql("INSERT INTO BOM (PCB, `Part Reference`, `Part Number`, Value, SC_PN) VALUES (@0, 'SC1', 'SHORT', 'SC', 'NOSUCHPN')", l_strPCB);
            var l_Found = Lookup(() => (m_Request.DataBOM(l_strBOMID, "Part Reference"), m_Request.GetAllWrongSC_PN(l_strPCB), m_Request.GetUnitaryQty(l_strPN, l_strPCB)));
            Assert.Equal("R1", l_Found.Item1);
            Assert.Equal(new[] { "NOSUCHPN" }, l_Found.Item2);
            Assert.Equal(2, l_Found.Item3);
        }

        /// <summary>Manufacturing order and delivery note lookups: order data, type, manufacturer, its notes and their lines</summary>
        [Fact]
        public void OrderAndDeliveryNoteLookupsReturnTheInsertedRows()
        {
            string l_strPCB = ProgramFixture.Unique("LKO"), l_strPN = ProgramFixture.Unique("LKR"), l_strOrder = ProgramFixture.Unique("ODR");
            m_Program.Sql("INSERT INTO PCBAssembly (PCB, Path) VALUES (@0, 'pcbpath')", l_strPCB);
            m_Program.Sql("INSERT INTO PartNumber (`Part Number`) VALUES (@0)", l_strPN);
            m_Program.Sql("INSERT INTO BOM (PCB, `Part Reference`, `Part Number`, Value) VALUES (@0, 'U1', @1, 'ic')", l_strPCB, l_strPN);
            m_Program.Sql("INSERT INTO TypeMFGOrder (Type) VALUES (@0)", l_strOrder + "type");
            m_Program.Sql("INSERT INTO Manufacturer (`MFG Name`) VALUES (@0)", l_strOrder + "mfg");
            string l_strMfg = m_Program.Sql("SELECT ID FROM Manufacturer WHERE `MFG Name`=@0", l_strOrder + "mfg").Rows[0][0].ToString();
            string l_strType = m_Program.Sql("SELECT ID FROM TypeMFGOrder WHERE Type=@0", l_strOrder + "type").Rows[0][0].ToString();
            m_Program.Sql("INSERT INTO MFGorder (`MFG Order`, PCBA, `Offer link`, Type, `MFG ID`, `Boards Qty`) VALUES (@0, @1, 'offer', @2, @3, 5)", l_strOrder, l_strPCB, l_strType, l_strMfg);
            string l_strDN = m_Program.Sql("INSERT INTO BL (`MFG Order`, Sent) VALUES (@0, 0); SELECT LAST_INSERT_ID()", l_strOrder).Rows[0][0].ToString();
            string l_strLine = m_Program.Sql("INSERT INTO BOMorder (`DN N°`, PN, `Unitary Qty`, `Delivered Qty`) VALUES (@0, @1, 1, 4); SELECT LAST_INSERT_ID()", l_strDN, l_strPN).Rows[0][0].ToString();
            var l_Found = Lookup(() => (m_Request.MfgOrderOfferLink(l_strOrder), string.Join(",", m_Request.DNMfgOrder(l_strOrder)), m_Request.MfgType(l_strOrder),
                m_Request.MfgName(l_strOrder), m_Request.DataMFGOrder(l_strOrder, "Boards Qty"), m_Request.MFGOrderDN(l_strDN), m_Request.GetPCBPathDn(l_strDN),
                (m_Request.GetPCBDN(l_strDN), m_Request.GetMFGOrderDN(l_strDN), m_Request.IsDNSent(l_strDN), m_Request.GetDNNotSent(l_strPCB, "other"),
                 string.Join(",", m_Request.GetBOMorderID(l_strPN, l_strOrder)), m_Request.GetBOMDeliveredQty(l_strLine), m_Request.BOMorderData(l_strLine, "Unitary Qty"),
                 (m_Request.GuessBOMorderID(l_strPN, l_strDN, "4"), m_Request.GetInPrepSentTot(l_strPN, "`BOMorder`.`DN N°` in('" + l_strDN + "')"),
                  m_Request.CountPNInPrep(l_strDN), m_Request.CheckDeliveredQty(l_strDN)))));
            Assert.Equal(("offer", l_strDN, l_strOrder + "type", l_strOrder + "mfg", "5", l_strOrder, "pcbpath"),
                (l_Found.Item1, l_Found.Item2, l_Found.Item3, l_Found.Item4, l_Found.Item5, l_Found.Item6, l_Found.Item7));
            var l_DN = l_Found.Rest.Item1;
            Assert.Equal((l_strPCB, l_strOrder, 0, l_strDN), (l_DN.Item1, l_DN.Item2, l_DN.Item3, string.Join(",", l_DN.Item4)));
            Assert.Equal((l_strLine, 4, "1"), (l_DN.Item5, l_DN.Item6, l_DN.Item7));
            Assert.Equal((l_strLine, 4, 1, 0), l_DN.Rest.Item1);
        }
    }
}
