namespace Tools
{
    // Names of the database tables and of their columns, as the SQL strings elsewhere write them.
    // Only the members that RequestSimplifier uses.

    /// <summary>
    /// Table PartNumber
    /// </summary>
    public static class PartNumber
    {
        public const string DataTableName = "PartNumber";
        public const string PartNumberField = "Part Number";
        public const string Case = "Case";
        public const string MultiSourceStatus = "Multi-Source Status";
    }

    /// <summary>
    /// Table Case (the column Case is CaseField: a member cannot take the name of its class)
    /// </summary>
    public static class Case
    {
        public const string DataTableName = "Case";
        public const string CaseField = "Case";
        public const string Image = "Image";
        public const string AltSymbol = "ALT_SYMBOLS";
        public const string Path = "Path";
        public const string PDF = "PDF";
        public const string PDF2 = "PDF2";
        public const string PDF3 = "PDF3";
    }

    /// <summary>
    /// Table MfrPartNumber
    /// </summary>
    public static class MfrPartNumber
    {
        public const string DataTableName = "MfrPartNumber";
        public const string ID = "ID";
        /// <summary>
        /// Foreign key to MfrName.ID
        /// </summary>
        public const string ManufacturerName = "Manufacturer Name";
        /// <summary>
        /// Foreign key to PurchasingQualityStatus.ID
        /// </summary>
        public const string PurchasingAndQualityStatus = "Purchasing & Quality Status";
        public const string QualityStatus1 = "Quality Status 1";
        public const string PurchasingStatus = "Purchasing Status";
        public const string PDF = "PDF";
        public const string PDF2 = "PDF2";
        public const string PDF3 = "PDF3";
    }

    /// <summary>
    /// Table PartNumberAssembly (links a PN to its manufacturer part numbers)
    /// </summary>
    public static class PartNumberAssembly
    {
        public const string DataTableName = "PartNumberAssembly";
        public const string PartNumberField = "Part Number";
        public const string MPNID = "Mfr Part Number ID";
        public const string Quantity = "Quantity";
    }

    /// <summary>
    /// Table PCBAssembly
    /// </summary>
    public static class PCBAssembly
    {
        public const string DataTableName = "PCBAssembly";
        public const string PCB = "PCB";
        public const string Path = "Path";
        public const string Archived = "Archived";
        public const string Protected = "Protected";
    }

    /// <summary>
    /// Table BOM
    /// </summary>
    public static class BOM
    {
        public const string DataTableName = "BOM";
        public const string BOMID = "BOM ID";
        public const string PCB = "PCB";
        public const string PartReference = "Part Reference";
        public const string PartNumberField = "Part Number";
        public const string Value = "Value";
        public const string BOM_SC_PN = "SC_PN";
        public const string NoExport = "NoExport";
    }

    /// <summary>
    /// Table BOMorder (lines of a delivery note)
    /// </summary>
    public static class BOMorder
    {
        public const string DataTableName = "BOMorder";
        public const string ID = "N°";
        public const string DNNumber = "DN N°";
        /// <summary>
        /// The PN column of BOMorder
        /// </summary>
        public const string PartNumber = "PN";
        /// <summary>
        /// Alias given to the PN column, the name of the PN column in the other tables
        /// </summary>
        public const string PartNumberField = "Part Number";
        public const string DeliveredQty = "Delivered Qty";
        public const string Returned = "Returned";
        public const string SuppliedMFR = "SuppliedMFR";
    }

    /// <summary>
    /// Table MFGorder (manufacturing orders)
    /// </summary>
    public static class MFGorder
    {
        public const string DataTableName = "MFGorder";
        public const string MfgOrder = "MFG Order";
        public const string PCBA = "PCBA";
        public const string OfferLink = "Offer link";
        /// <summary>
        /// Foreign key to TypeMFGOrder.ID
        /// </summary>
        public const string Type = "Type";
        /// <summary>
        /// Foreign key to Manufacturer.ID
        /// </summary>
        public const string MfgID = "MFG ID";
    }

    /// <summary>
    /// Table BL (delivery notes)
    /// </summary>
    public static class BL
    {
        public const string DataTableName = "BL";
        public const string DNNumber = "DN N°";
        public const string MfgOrder = "MFG Order";
        public const string Sent = "Sent";
    }

    /// <summary>
    /// Table MfrName (names of the part manufacturers)
    /// </summary>
    public static class MfrName
    {
        public const string DataTableName = "MfrName";
        public const string ID = "ID";
        public const string ManufacturerName = "Manufacturer Name";
    }

    /// <summary>
    /// Table Manufacturer (the board manufacturers of the manufacturing orders)
    /// </summary>
    public static class Manufacturer
    {
        public const string DataTableName = "Manufacturer";
        public const string ID = "ID";
        public const string MfgName = "MFG Name";
    }

    /// <summary>
    /// Table PurchasingQualityStatus
    /// </summary>
    public static class PurchasingQualityStatus
    {
        public const string DataTableName = "PurchasingQualityStatus";
        public const string ID = "ID";
        public const string PurchasingAndQualityStatus = "Purchasing and quality status";
    }

    /// <summary>
    /// Table TypeMFGOrder (types of manufacturing order)
    /// </summary>
    public static class TypeMFGOrder
    {
        public const string DataTableName = "TypeMFGOrder";
        public const string ID = "ID";
        public const string Type = "Type";
    }
}
