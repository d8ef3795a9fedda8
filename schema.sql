CREATE TABLE IF NOT EXISTS t_pg_BankRequest (sBankCode VARCHAR(20), sTxnRefNo VARCHAR(50), sFromCustId VARCHAR(50), sGroupId VARCHAR(50), iRequestType INT, bResponseRecd BOOL, sResponseCode VARCHAR(10));

CREATE OR REPLACE PROCEDURE stp_GetBankRequestDetails(pBankCode VARCHAR(20), pTxnRefNo VARCHAR(50), pUnused VARCHAR(50))
SELECT * FROM t_pg_BankRequest WHERE sBankCode = pBankCode AND sTxnRefNo = pTxnRefNo;

CREATE OR REPLACE PROCEDURE stp_PGCheckIfBOBRequestProcessed(pBankCode VARCHAR(20), pTxnRefNo VARCHAR(50), pFromCustId VARCHAR(50), pGroupId VARCHAR(50), pRequestType INT, pUnused BOOL)
SELECT * FROM t_pg_BankRequest WHERE sBankCode = pBankCode AND sTxnRefNo = pTxnRefNo AND sFromCustId = pFromCustId AND sGroupId = pGroupId AND iRequestType = pRequestType;
