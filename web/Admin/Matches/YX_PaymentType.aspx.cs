/*
 * Maintains the YX_Remittance table of payment methods from one admin page, with the query string
 * choosing the mode. On first load, Page_Load does one of three things: fills the Panel2 edit
 * boxes from the row named by YX_MID, deletes that row and reloads, or shows Panel1 with every row
 * bound to dg1. Button1_Click writes the edit boxes back to the same row. Button2_Click1 inserts a
 * new row from a separate set of boxes. Both end with a message that leads back to the plain list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using ChangeHope;
using System.Web.Profile;

public partial class Admin_Matches_YX_PaymentType : System.Web.UI.Page
{
    /// <summary>
    /// Connection wrapper that every path opens before use and closes afterwards; Button1_Click and
    /// Button2_Click1 build their commands on its con.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
        // YX_FS picks the mode (Edit, Del, or anything else for the list) and YX_MID names the
        // row, both taken from the link that opened the page.
        string YX_FS = Request.QueryString["YX_FS"];
        string YX_MID = Request.QueryString["YX_MID"];//获取提交的参数
        string sql = "";
        // Only the first GET does this work, so on a postback from a save button the boxes keep
        // what the user typed instead of being reloaded.
        if (!IsPostBack)
        {
            if (YX_FS == "Edit")
            {
                if (YX_MID == null)
                {
                    ChangeHope_fc.Show_Msg("非法操作！");
                }
                else if (!ChangeHope_fc.RteNum(YX_MID))
                {
                    ChangeHope_fc.Show_Msg("非法操作！");
                }
                Panel1.Visible = false;
                Panel2.Visible = true;
                // Convert.ToInt16 throws for text that is not a whole number or lies outside
                // -32768 to 32767.
                sql = "Select * from YX_Remittance where YX_ID=" + Convert.ToInt16(YX_MID);
                Exc_sql.Open();

                SqlDataReader dr_u = Exc_sql.Re_dr(sql);
                // Only the first matching row is read; with no match the four boxes stay empty.
                if (dr_u.Read())
                {
                    TextBox3.Text = dr_u["YX_HKFution"].ToString();
                    TextBox11.Text = dr_u["YX_HKContent"].ToString();
                    TextBox5.Text = dr_u["YX_Username"].ToString();
                    TextBox6.Text = dr_u["YX_ZHao"].ToString();

                }
                dr_u.Close();
                Exc_sql.Close();
            }
            else if (YX_FS == "Del")
            {


                Exc_sql.Open();
                sql = "Delete from YX_Remittance where YX_ID=" + Convert.ToInt16(YX_MID);
                Exc_sql.YX_ExecSql(sql);
                Exc_sql.Close();
                Response.Redirect("YX_PaymentType.aspx");
            }
            else
            {
                Panel1.Visible = true;
                Panel2.Visible = false;
                this.bind();
            }

        }
    }
    /// <summary>
    /// Fills dg1 with every payment method row. The dataset comes from ChangHope_DB rather than
    /// Exc_sql. Errors are written into the response, and finally still closes Exc_sql.
    /// </summary>
    private void bind()
    {
        try
        {
            Exc_sql.Open();
            string sql = "select * from YX_Remittance";//构造查询语句
            ChangeHope.ChangHope_DB Operate_db = new ChangeHope.ChangHope_DB();
            DataSet Show_ds = Operate_db.Db_ds(sql, "YX_Remittance");//得到数据集
            dg1.DataSource = Show_ds;//绑定DataGrid数据
            dg1.DataBind();//渲染控件
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
       
    }
    /// <summary>
    /// Updates the row whose id is still in the query string, since the postback keeps the Edit
    /// URL.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string YX_MID = Request.QueryString["YX_MID"];

        string sql = "";

        sql = "Update YX_Remittance set YX_HKFution=@YX_HKFution,YX_HKContent=@YX_HKContent,YX_Username=@YX_Username,YX_ZHao=@YX_ZHao where YX_ID=" + Convert.ToInt16 (YX_MID);

        Exc_sql.Open();
        SqlCommand Cmd = new SqlCommand(sql, Exc_sql.con);


        // Sizes match the insert below: 50 characters for each field except YX_HKContent, which
        // gets 200.
        Cmd.Parameters.Add(new SqlParameter("@YX_HKFution", SqlDbType.VarChar, 50));
        Cmd.Parameters["@YX_HKFution"].Value = TextBox3.Text;
        Cmd.Parameters.Add(new SqlParameter("@YX_HKContent", SqlDbType.VarChar, 200));
        Cmd.Parameters["@YX_HKContent"].Value = TextBox11.Text;
        Cmd.Parameters.Add(new SqlParameter("@YX_Username", SqlDbType.VarChar, 50));
        Cmd.Parameters["@YX_Username"].Value = TextBox5.Text;
        Cmd.Parameters.Add(new SqlParameter("@YX_ZHao", SqlDbType.VarChar, 50));
        Cmd.Parameters["@YX_ZHao"].Value = TextBox6.Text;
        Cmd.ExecuteNonQuery();
        Exc_sql.Close();
        ChangeHope_fc.Show_Msg("操作成功！", "YX_PaymentType.aspx");
    }
    /// <summary>
    /// Adds a payment method from the add form's boxes (TextBox4, TextBox9, TextBox1, TextBox2),
    /// which are separate from the edit boxes; YX_ID is not in the column list.
    /// </summary>
    protected void Button2_Click1(object sender, EventArgs e)
    {
          string YX_MID = Request.QueryString["YX_MID"];
          string sql = "insert into YX_Remittance (YX_HKFution,YX_HKContent,YX_Username,YX_ZHao) values (@YX_HKFution,@YX_HKContent,@YX_Username,@YX_ZHao)";

                Exc_sql.Open();
                SqlCommand Cmd = new SqlCommand(sql, Exc_sql.con);
                Cmd.Parameters.Add(new SqlParameter("@YX_HKFution", SqlDbType.VarChar, 50));
                Cmd.Parameters["@YX_HKFution"].Value = TextBox4.Text;
                Cmd.Parameters.Add(new SqlParameter("@YX_HKContent", SqlDbType.VarChar, 200));
                Cmd.Parameters["@YX_HKContent"].Value = TextBox9.Text;
                Cmd.Parameters.Add(new SqlParameter("@YX_Username", SqlDbType.VarChar, 50));
                Cmd.Parameters["@YX_Username"].Value = TextBox1.Text;
                Cmd.Parameters.Add(new SqlParameter("@YX_ZHao", SqlDbType.VarChar, 50));
                Cmd.Parameters["@YX_ZHao"].Value = TextBox2.Text;
                Cmd.ExecuteNonQuery();
                Exc_sql.Close();
                ChangeHope_fc.Show_Msg("操作成功！", "YX_PaymentType.aspx");
    }





}
