/*
 * Serves one page in three modes chosen from the query string on first load. Stat=Ok deletes brand
 * YX_MID and returns to the list. YX_FS=admin hides the add form and binds every YX_PinPai row,
 * newest first, to dg1. Anything else hides the list and shows the add form. Button1_Click inserts
 * a brand from the form and returns to the list. Ret_Class and Ret_Tj turn a stored class id and
 * recommend flag into display text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ChangeHope;

/// <summary>
/// 品牌（YX_PinPai）：YX_FS=admin 列出品牌（名称、所属分类、推荐），各有修改（YX_EditPinPai.aspx）和删除；
/// 其余为添加表单，字段与 YX_EditPinPai 保存的相同。
/// </summary>
public partial class Admin_YX_Product_AdminPPai : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string YX_FS = Request.QueryString["YX_FS"];
            string Stat = Request.QueryString["Stat"];
            this.Page.Title = Application["http"].ToString();
            if (Stat == "Ok")
            {
                ChangHope_DB db = new ChangHope_DB();
                // Convert.ToInt16 gives 0 for a missing YX_MID, throws a FormatException on
                // non-numeric text, and throws an OverflowException above 32767.
                db.YX_Del("YX_PinPai", Convert.ToInt16(Request.QueryString["YX_MID"]));
                ChangeHope_fc.Show_Msg("操作成功！", "AdminPPai.aspx?YX_FS=admin");
            }
            else if (YX_FS == "admin")
            {
                Panel1.Visible = false;
                ChangHope_DB db = new ChangHope_DB();
                dg1.DataSource = db.Db_ds("select * from YX_PinPai order by YX_ID desc", "YX_PinPai");
                dg1.DataBind();
            }
            else
            {
                Panel2.Visible = false;
                pinpaiClass1.selectmore = 1;
            }
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // The recommend flag is stored as 1 when RadioButton1 is checked and 0 otherwise, which is
        // the pair of values Ret_Tj tells apart.
        int IsTj = 0;
        if (RadioButton1.Checked == true)
        {
            IsTj = 1;
        }
        // The class id is read from the raw posted classroot field rather than from a server
        // control; when that field is absent, an empty string is stored.
        new YX_sql().YX_ExecSql("insert into YX_PinPai (YX_PinPaiName,YX_ClassID,YX_pinpaipic,YX_panpaitj,YX_panpaicontent) values (@name,@classid,@pic,@tj,@content)",
            new SqlParameter("@name", TextBox1.Text), new SqlParameter("@classid", Request.Form["classroot"] ?? ""),
            new SqlParameter("@pic", imgUrl.Text), new SqlParameter("@tj", IsTj), new SqlParameter("@content", TextBox2.Text));
        ChangeHope_fc.Show_Msg("操作成功！", "AdminPPai.aspx?YX_FS=admin");
    }

    //所属分类的名称
    public string Ret_Class(string id)
    {
        // The id passes through Checknumber before the lookup; Convert.ToString turns a null
        // result into an empty string.
        return Convert.ToString(new YX_sql().YX_GetObj("select YX_ClassName from YX_ProductClass where YX_ID=@id", new SqlParameter("@id", ChangeHope_fc.Checknumber(id))));
    }

    public string Ret_Tj(int i)
    {
        // Only exactly 1 shows a check mark; 0 or any other value shows a cross.
        if (i == 1)
        {
            return "√";
        }
        else
        {
            return "×";
        }
    }
}
