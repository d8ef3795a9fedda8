/*
 * Writes log lines, reads integer and string settings from appSettings, and sends bank responses
 * to handlers kept in one static table. Constructing AllBankResponse registers the "AXISHOLD"
 * handler in CommonMethods.BankResponses. ProcessBankResponse logs the call and then runs the
 * handler stored for the given bank code, so that registration has to happen first.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Web;

namespace FT
{
    public class BasePageUI : System.Web.UI.Page
    {
    }

    public static class LogWriter
    {
        public static void WriteLog(string strPage, string strMethod, string strMessage, string strModule)
        {
            // The file is the application root plus the module name and ".log", so module "PG"
            // writes to PG.log; each call appends one line.
            File.AppendAllText(HttpRuntime.AppDomainAppPath + strModule + ".log",
                DateTime.Now + " " + strPage + " " + strMethod + " " + strMessage + Environment.NewLine);
        }
    }
}

namespace FT.GenericBL
{
    public static class GenericConfigManager
    {
        public static string PG_CONN_STRING => ConfigurationManager.AppSettings["PG_CONN_STRING"];
    }

    public static class PGConfigManager
    {
        /// <summary>
        /// A missing key gives null, which Convert.ToInt32 turns into 0, while a non-numeric value
        /// throws FormatException.
        /// </summary>
        public static int PG_AXIS_REQUEST_DBPOLL_COUNT => Convert.ToInt32(ConfigurationManager.AppSettings["PG_AXIS_REQUEST_DBPOLL_COUNT"]);
        public static int PG_AXIS_REQUEST_SLEEP_INTERVAL => Convert.ToInt32(ConfigurationManager.AppSettings["PG_AXIS_REQUEST_SLEEP_INTERVAL"]);
    }
}

namespace FT.iNetNet
{
    public static class CommonMethods
    {
        public static Dictionary<string, Func<NameValueCollection, string>> BankResponses = new Dictionary<string, Func<NameValueCollection, string>>();

        public static string ProcessBankResponse(string strPage, string strBankCode, NameValueCollection dicInput, string strReferrer)
        {
            LogWriter.WriteLog(strPage, "ProcessBankResponse", strBankCode + " " + dicInput["msgId"] + " " + dicInput["rescode"] + " " + strReferrer, "PG");
            // A bank code with no registered handler throws KeyNotFoundException, after the log
            // line has been written.
            return BankResponses[strBankCode](dicInput);
        }
    }
}

namespace FT.PGConfigIntegration
{
    public class AllBankResponse
    {
        public AllBankResponse()
        {
            // Only rescode "00" counts as success. Each echoed value is HTML-encoded. Constructing
            // the class again overwrites the same key, not a duplicate.
            FT.iNetNet.CommonMethods.BankResponses["AXISHOLD"] = dicInput => dicInput["rescode"] == "00"
                ? "Transaction successful. Block transaction number: " + HttpUtility.HtmlEncode(dicInput["BlockTranNum"])
                : "Transaction failed. Response code: " + HttpUtility.HtmlEncode(dicInput["rescode"]) + ", transaction id: " + HttpUtility.HtmlEncode(dicInput["TransactionId"]);
        }
    }
}
