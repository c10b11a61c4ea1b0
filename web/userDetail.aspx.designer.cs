public partial class UserDetail {
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText userNickName;
    protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radio1;
    protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton radio2;
    protected global::System.Web.UI.HtmlControls.HtmlInputText YX_UserPwdQuestion;
    protected global::System.Web.UI.HtmlControls.HtmlInputText YX_UserAnswer;
    protected global::System.Web.UI.HtmlControls.HtmlInputText Text1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText mobile;
    protected global::System.Web.UI.HtmlControls.HtmlInputText trueName;
    protected global::System.Web.UI.HtmlControls.HtmlInputText IdCard;
    protected global::System.Web.UI.HtmlControls.HtmlInputText userAddr;
    protected global::System.Web.UI.HtmlControls.HtmlInputText postCode;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sPhoneNum1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sPhoneNum2;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sPhoneNum3;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sFaxNum1;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sFaxNum2;
    protected global::System.Web.UI.HtmlControls.HtmlInputText sFaxNum3;
    protected global::System.Web.UI.WebControls.Label status;
    protected global::System.Web.UI.WebControls.Label trademethod;
    protected global::System.Web.UI.HtmlControls.HtmlInputPassword AgainPassword;
    protected global::System.Web.UI.WebControls.FileUpload photo;
}
