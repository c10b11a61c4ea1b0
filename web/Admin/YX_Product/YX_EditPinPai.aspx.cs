/*
 * Loads one YX_PinPai row, chosen by YX_MID, into the edit form on the first request.
 * Button3_Click1 then writes the form back to the row whose ID Page_Load stored in HiddenField1.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ChangeHope;


public partial class Admin_YX_Product_YX_EditPinPai : System.Web.UI.Page
{
    ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Exsql.Open();
            string sqlstr="";
            sqlstr="Select * from YX_PinPai where YX_ID="+Convert.ToInt16(Request["YX_MID"]);
            SqlCommand cmd = new SqlCommand(sqlstr, Exsql.con);
            // CommandBehavior.CloseConnection closes Exsql.con when the reader closes, and the
            // finally block closes both even if filling the controls throws.
            SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            try
            {
                if (dr.Read())
                {
                    TextBox1.Text = dr[1].ToString();
                    TextBox2.Text = dr["YX_panpaicontent"].ToString();
                    this.imgUrl.Text = dr["YX_pinpaipic"].ToString();
                    // A stored 1 checks RadioButton1 and any other number checks RadioButton2.
                    // Button3_Click1 maps RadioButton1 back to 1 and everything else to 0.
                    if (Convert.ToInt32(dr["YX_panpaitj"]) == 1)
                    {
                        RadioButton1.Checked = true;
                    }
                    else
                    {
                        RadioButton2.Checked = true;
                    }
                    this.pinpaiClass1.selectmore = 1;
                    this.pinpaiClass1.SelectID = dr["YX_ClassID"].ToString();
                   
                    // This hidden value is the only source of the row ID that Button3_Click1
                    // updates, and that handler converts it with Convert.ToInt16.
                    HiddenField1.Value = dr[0].ToString();
                }
            }
            finally
            {
                dr.Close();
                Exsql.Close();
            }
        }     
    }
    protected void Button3_Click1(object sender, EventArgs e)
    {
        Exsql.Open();
        int IsTj = 0;
        if (RadioButton1.Checked == true)
        {
            IsTj = 1;
        }

        // IsTj can only be 0 or 1, so it is written into the SQL text directly, while the text
        // fields go through parameters. The class ID is read from the posted classroot field.
        string sqlstr = "update YX_PinPai set YX_PinPaiName=@name,YX_ClassID=@classid,YX_pinpaipic=@pic,YX_panpaitj=" + IsTj + ",YX_panpaicontent=@content where YX_ID=" + Convert.ToInt16(HiddenField1.Value) + "";
        SqlCommand cmd = new SqlCommand(sqlstr, Exsql.con);
        cmd.Parameters.AddWithValue("@name", TextBox1.Text);
        cmd.Parameters.AddWithValue("@classid", this.Request.Form["classroot"].ToString());
        cmd.Parameters.AddWithValue("@pic", this.imgUrl.Text);
        cmd.Parameters.AddWithValue("@content", this.TextBox2.Text);
        cmd.ExecuteNonQuery();
        Exsql.Close();
        ChangeHope.ChangeHope_fc.Show_Msg("操作成功！", "AdminPPai.aspx?YX_FS=admin");
        Response.End();
    }

   
}
