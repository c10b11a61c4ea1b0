/*
 * Maintains YX_Product_ziduan rows, each a type name with ten text fields. On the first request
 * Flag=Del deletes the row named by YX_ID unless it is "1", Flag=Edit does nothing here, and any
 * other value lists all rows in Repeater1. Button1_Click inserts one row from the eleven inputs.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class Admin_YX_Product_addziduan : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
        if (!IsPostBack)
        {
            // Returning before bind leaves the repeater empty for Edit.
            if (Request["Flag"] == "Edit")
            {
                return;
            }
            else if (Request["Flag"] == "Del")
            {
                // The check is on the raw string, so only exactly "1" is kept back.
                if (Request["YX_ID"] == "1")
                {
                    ChangeHope.ChangeHope_fc.Show_Msg("该商品类型是默认的类型不能删除");
                    return;
                }
                else
                {
                    // Convert.ToInt32 turns a missing YX_ID into 0 and throws FormatException on
                    // non-numeric text.
                    string strSql = "delete From YX_Product_ziduan where YX_ID=" + Convert.ToInt32(Request["YX_ID"]);
                    Exsql.Executesql(strSql);
                    ChangeHope.ChangeHope_fc.Show_Msg("操作成功", "addziduan.aspx?YX_FS=Admin");
                }
            }
            else
            {
                bind();
            }
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();
        // The parameters are added in column order and then filled by index, so index 0 is zdname
        // and indexes 1 to 10 are zd1 to zd10; reordering one list without the other moves values
        // into the wrong columns.
        string strSql = "insert into YX_Product_ziduan (zdname,zd1,zd2,zd3,zd4,zd5,zd6,zd7,zd8,zd9,zd10) ";
        strSql += " values (@zdname,@zd1,@zd2,@zd3,@zd4,@zd5,@zd6,@zd7,@zd8,@zd9,@zd10)";
        SqlCommand cmd = new SqlCommand(strSql,Exsql.con);
        // With Size 200, a longer input value is cut to 200 characters when it is sent.
        cmd.Parameters.Add(new SqlParameter("@zdname",SqlDbType.VarChar ,200));
        cmd.Parameters.Add(new SqlParameter("@zd1", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd2", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd3", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd4", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd5", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd6", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd7", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd8", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd9", SqlDbType.VarChar, 200));
        cmd.Parameters.Add(new SqlParameter("@zd10", SqlDbType.VarChar, 200));

        cmd.Parameters[0].Value = zdname.Value;
        cmd.Parameters[1].Value = zd1.Value;
        cmd.Parameters[2].Value = zd2.Value;
        cmd.Parameters[3].Value = zd3.Value;
        cmd.Parameters[4].Value = zd4.Value;
        cmd.Parameters[5].Value = zd5.Value;
        cmd.Parameters[6].Value = zd6.Value;
        cmd.Parameters[7].Value = zd7.Value;
        cmd.Parameters[8].Value = zd8.Value;
        cmd.Parameters[9].Value = zd9.Value;
        cmd.Parameters[10].Value = zd10.Value;

        // The connection is opened only around the insert and closed right after it.
        Exsql.Open();
        cmd.ExecuteNonQuery();
        Exsql.Close();
        ChangeHope.ChangeHope_fc.Show_Msg("操作成功", "addziduan.aspx");
    }
    private void bind()
    {
        string str="select * from YX_Product_ziduan order by YX_ID";
        ChangeHope.YX_sql exec = new ChangeHope.YX_sql();
        SqlCommand cmd = new SqlCommand(str, exec.con);
        // Fill opens the closed connection itself and closes it afterwards, so bind needs no Open
        // call.
        SqlDataAdapter da = new SqlDataAdapter(cmd);
        DataSet ds = new DataSet();
        da.Fill(ds, "zd");
        Repeater1.DataSource = ds.Tables["zd"].DefaultView;
        Repeater1.DataBind();
    }    
}
