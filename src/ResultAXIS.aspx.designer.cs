public partial class ResultAXIS
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divTransactionStatus;
}
