/*
 * On first load with a query string, the page reads TxnRefNo and RequestType and looks up the
 * AXISHOLD bank request for that reference. It then polls the database until the bank's response
 * is flagged as received or a configured poll count runs out. The result of the last poll supplies
 * the response code and reference number, which go to CommonMethods.ProcessBankResponse, and the
 * HTML it returns fills divTransactionStatus. Errors are logged and their message is shown in the
 * same div.
 */
using System;
using System.Data;
using System.Threading;
using System.Collections.Specialized;
using Microsoft.Practices.EnterpriseLibrary.Data;
using FT.iNetNet;
using FT.PGConfigIntegration;

public partial class ResultAXIS : FT.BasePageUI
{
    #region Events Handler
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            try
            {
                if (Request.QueryString.Count > 0)
                {
                    FT.LogWriter.WriteLog("ResultAXIS.aspx", "Page_Load", Convert.ToString(Request.UrlReferrer), "PG");

                    string strTxnRefNo = Convert.ToString(Request.QueryString["TxnRefNo"]);
                    string strRequestType = Convert.ToString(Request.QueryString["RequestType"]);

                    DataSet dsGetBankRequestDetails = GetBankRequestDetails(strTxnRefNo, strRequestType);

                    if (dsGetBankRequestDetails != null && dsGetBankRequestDetails.Tables.Count > 0)
                    {
                        NameValueCollection dicInput = new NameValueCollection();
                        // These values come from the first row of the last poll, which is used
                        // even when every poll ended without a response.
                        dicInput["rescode"] = Convert.ToString(dsGetBankRequestDetails.Tables[0].Rows[0]["sResponseCode"]);
                        dicInput["BlockTranNum"] = Convert.ToString(dsGetBankRequestDetails.Tables[0].Rows[0]["sTxnRefNo"]    );
                        dicInput["TransactionId"] = Convert.ToString(dsGetBankRequestDetails.Tables[0].Rows[0]["sTxnRefNo"]    );
                        // The message id is "17" followed by the request type; for example,
                        // RequestType "N" gives "17N".
                        dicInput["msgId"] = "17" + strRequestType;   

                        new AllBankResponse();

                        divTransactionStatus.InnerHtml = CommonMethods.ProcessBankResponse("ResultAXIS.aspx", "AXISHOLD", dicInput, Convert.ToString(Request.UrlReferrer));

                    }
                }
            }
            catch (Exception ex)
            {
                FT.LogWriter.WriteLog("ResultAXIS.aspx", "Page_Load", ex.ToString(), "PG");
                // InnerText makes the exception message show as text rather than as markup.
                divTransactionStatus.InnerText = ex.Message;
            }
        }
    }

    /// <summary>
    /// to get details stored in t_pg_BankRequest table for given arguments
    /// </summary>
    private DataSet GetBankRequestDetails(string strTxnRefNo, string strRequestType)
    {
        // If the first lookup finds no rows, this empty DataSet is returned, and Page_Load then
        // sees zero tables and writes nothing.
        DataSet dsRequestDetails = new DataSet();
        try
        {
            Database objDbPG = DatabaseFactory.CreateDatabase(FT.GenericBL.GenericConfigManager.PG_CONN_STRING, true);
            DataTable dtBankRequestDetails = objDbPG.ExecuteDataSet("stp_GetBankRequestDetails", "AXISHOLD", strTxnRefNo, "").Tables[0];
            if (dtBankRequestDetails != null && dtBankRequestDetails.Rows.Count > 0)
            {

                string strFromCustID = Convert.ToString(dtBankRequestDetails.Rows[0]["sFromCustId"]);
                string strGroupID = Convert.ToString(dtBankRequestDetails.Rows[0]["sGroupId"]);
                // "N" maps to request type 3; any other value, including a missing one, stays 2.
                int iBankRequestType = 2;
                if (strRequestType == "N")
                {
                    iBankRequestType = 3;
                }

                // A count of zero or less skips polling and returns the empty DataSet.
                int intRequestPollCount = FT.GenericBL.PGConfigManager.PG_AXIS_REQUEST_DBPOLL_COUNT;

                for (int i = 1; i <= intRequestPollCount; i++)
                {
                    // Each poll replaces the previous result, so the caller receives the set from
                    // the last poll.
                    dsRequestDetails = objDbPG.ExecuteDataSet("stp_PGCheckIfBOBRequestProcessed", "AXISHOLD",
                       strTxnRefNo, strFromCustID, strGroupID, iBankRequestType, false);

                    if (dsRequestDetails != null && dsRequestDetails.Tables.Count > 0)
                    {
                        bool bResponseReceived = Convert.ToBoolean(dsRequestDetails.Tables[0].Rows[0]["bResponseRecd"]);
                        if (bResponseReceived)
                            break;
                    }
                    // The sleep blocks the request thread, even after the final poll. For example,
                    // 5 polls at 2000 ms can hold the page for about 10 seconds.
                    Thread.Sleep(FT.GenericBL.PGConfigManager.PG_AXIS_REQUEST_SLEEP_INTERVAL);
                }

            }
        }
        catch (Exception ex)
        {
            FT.LogWriter.WriteLog("ResultAXIS.aspx", "GetBankRequestDetails", ex.ToString(), "PG");
            // The exception is rethrown after logging, so Page_Load's handler can show the
            // message.
            throw;
        }

        return dsRequestDetails;
    }
    #endregion

}
