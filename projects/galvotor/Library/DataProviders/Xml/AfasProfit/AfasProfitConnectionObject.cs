/*
 * Holds the provider's settings as plain properties with defaults: file mode reading a local XML
 * path, a list of ten table names, a placeholder token, and a page size of 1000 kept as text.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Xml.AfasProfit
{
    public class AfasProfitConnectionObject
    {
        public AfasProfitConnectionObject()
        {
        }

        public String Mode { get; set; } = "file";
        public String File { get; set; } = "dist\\Designer\\WebservicesResult.xml";
        public String Server { get; set; }
        /// <summary>
        /// AfasProfitConnectionStringBuilder stores this list as one comma-joined string and splits
        /// it back into a list.
        /// </summary>
        public List<String> Tables { get; set; } = new List<string>() { "APP.Wnd",
                                                                        "APP.Fld",
                                                                        "APP.Act",
                                                                        "APP.Gat",
                                                                        "APP.WndGat_Tb",
                                                                        "APP.WndGat_Fb",
                                                                        "APP.FbrFie",
                                                                        "APP.TbcTri",
                                                                        "APP.FbrFbr",
                                                                        "APP.FldRel" };
        /// <summary>
        /// PasswordPropertyText tells property grids to mask the token when it is shown.
        /// </summary>
        [System.ComponentModel.PasswordPropertyText(true)]
        public String Token { get; set; } = "<token></token>";
        public String PageSize { get; set; } = "1000";
    }

}
