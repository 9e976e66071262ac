using System;

namespace Tools.CustomMessage
{
    public class PCBStruct
    {
        private string Value_PCBNumber = "000";
        private string Value_PCBMajRev = "01";
        private string Value_PCBAMajRev = "01";
        private string Value_PCBAMinRev = "A";

        // ---------------------------
        // Accessor
        // ---------------------------
        /// <summary>
        /// Get, Set PCB Name. Set value in structure member if format valid.
        /// </summary>
        public string PCBName
        {
            set
            {
                // The name is split on '_'. With fewer than two parts nothing is changed. With
                // exactly two parts the assembly revisions are left as they were.
                string[] l_strAr = value.Split('_');
                if (l_strAr.Length > 1)
                {
                    // TrimStart removes the leading letters of the "JALVEVIK" prefix. For example,
                    // "JALVEVIK0042" becomes "0042".
                    PCBNumber = l_strAr[0].TrimStart("JALVEVIK".ToCharArray());
                    PCBMajRev = l_strAr[1];
                    if (l_strAr.Length > 2)
                    {
                        // The third part is split into a letter part and a number part. Slot [1,0]
                        // goes to the assembly major revision and slot [0,0] to the minor
                        // revision.
                        string[,] l_strArL = Utils.GetLetterNumberPart( l_strAr[2] );
                        PCBAMajRev = l_strArL[1, 0];
                        PCBAMinRev = l_strArL[0, 0];
                    }
                }
            }// set
            get
            {
                // The name is composed from the four parts. With the defaults it ends in
                // "000_01_01A". Reading this back through the setter only works after the prefix
                // letters are trimmed.
                return String.Format("JALVEVIK{0}_{1}_{2}{3}", PCBNumber, PCBMajRev, PCBAMajRev, PCBAMinRev);
            }// get
        }

        /// <summary>
        /// Set value of Value_PCBNumber if string contain a number.
        /// </summary>
        public string PCBNumber
        {
            get
            {
                return this.Value_PCBNumber;
            }// get
            set
            {
                // An invalid value is dropped without notice, so the previous value (initially
                // "000") is kept.
                if (Utils.CheckForNumber(value))
                {
                    this.Value_PCBNumber = value;
                }
            }// set
        }// PCBNumber

        /// <summary>
        /// Set value of Value_PCBMajRev if string contain a number.
        /// </summary>
        public string PCBMajRev
        {
            get
            {
                return this.Value_PCBMajRev;
            }// get
            set
            {
                if (Utils.CheckForNumber(value))
                {
                    this.Value_PCBMajRev = value;
                }
            }// set
        }// PCBMajRev

        /// <summary>
        /// Set value of Value_PCBAMajRev if string contain a number.
        /// </summary>
        public string PCBAMajRev
        {
            get
            {
                return this.Value_PCBAMajRev;
            }// get
            set
            {
                if (Utils.CheckForNumber(value))
                {
                    this.Value_PCBAMajRev = value;
                }
            }// set
        }// PCBAMajRev

        /// <summary>
        /// Set value of Value_PCBAMinRev if string contain a capital letter.
        /// </summary>
        public string PCBAMinRev
        {
            get
            {
                return this.Value_PCBAMinRev;
            }// get
            set
            {
                // Only values that pass the capital-letter check are stored. Callers upper-case
                // first, as the dialog does.
                if (Utils.CheckForCapitalLetter(value))
                {
                    this.Value_PCBAMinRev = value;
                }
            }// set
        }// PCBAMinRev

        /// ---------------------------
        /// Constructeur
        /// ---------------------------
        public PCBStruct()
        {

        }

        /// <summary>
        /// A malformed string leaves the defaults in place. No exception is raised.
        /// </summary>
        public PCBStruct(string x_strPCB )
        {
            this.PCBName = x_strPCB;
        }
    }
}
