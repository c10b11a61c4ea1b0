/*
 * Loads one YX_Factory row, picked by the YX_MID query value, into the edit form and writes the
 * edited values back. Page_Load fills the text boxes and the tj checkbox on first load only,
 * reading columns by position, so a postback keeps what the user typed. Button1_Click reads the
 * same controls, turns the checkbox into 1 or 0 and runs a parameterized update on that row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
/// <summary>
/// 修改厂商
/// </summary>
public partial class Admin_YX_Product_YX_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ChangeHope.YX_sql mydb = new ChangeHope.YX_sql();
            try
            {
                string gid = Request.QueryString["YX_MID"];
                // Only ids accepted by ChangeHope_fc.RteNum are read; any other value transfers to
                // erro.html.
                if (ChangeHope.ChangeHope_fc.RteNum(gid))
                {
                    // Convert.ToInt16 caps the id at 32767; a larger number throws
                    // OverflowException, which the catch below wraps as "Data Erro".
                    int Id = Convert.ToInt16(gid);
                    System.Data.SqlClient.SqlDataReader dr = mydb.Re_dr(Id, "YX_Factory");
                    if (dr.Read())
                    {
                        // Column 8 feeds the tj checkbox; columns 1 to 7 go to the controls whose
                        // values Button1_Click writes back.
                        int Tj = Convert.ToInt16(dr[8]);
                        YX_fcname.Text = dr[1].ToString();
                        YX_fcaddr.Text = dr[2].ToString();
                        YX_fcurl.Text = dr[3].ToString();
                        YX_fclxs.Text = dr[4].ToString();
                        YX_fctel.Text = dr[5].ToString();
                        YX_fcemail.Text = dr[6].ToString();
                        YX_fctxt.Value = dr[7].ToString();
                        // Only a stored 1 checks the box; any other value leaves it as the markup
                        // sets it.
                        if (Tj == 1)
                        {
                            tj.Checked = true;
                        }
                    }
                    mydb.Close();
                }
                else
                {
                    Server.Transfer("../../erro.html", false);
                }
            }
            catch (Exception err)
            {
                throw new Exception("Data Erro", err);
            }
            finally
            {
                mydb.Close();
            }

        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        ChangeHope.YX_sql mydb = new ChangeHope.YX_sql();
        mydb.Open();
        // The id is converted before the try, so an oversized YX_MID throws outside the catch
        // below; a missing one becomes 0 and the update targets YX_ID=0.
        int gid = Convert.ToInt16(Request.QueryString["YX_MID"]);
        try
        {
            string YX_fcname1 = "";
            string YX_fcaddr1 = "";
            string YX_fcurl1 = "";
            string YX_fclxs1 = "";
            string YX_fctel1 = "";
            string YX_fcemail1 = "";
            string YX_fctxt1 = "";
            int YX_tj1 = 0;
            YX_fcname1 = YX_fcname.Text;
            YX_fcaddr1 = YX_fcaddr.Text;
            YX_fcurl1 = YX_fcurl.Text;
            YX_fclxs1 = YX_fclxs.Text;
            YX_fctel1 = YX_fctel.Text;
            YX_fcemail1 = YX_fcemail.Text;
            YX_fctxt1 = YX_fctxt.Value;
            // The checkbox is stored as 1 or 0 in the SmallInt YX_Tj column, the same value
            // Page_Load tests to restore it.
            if (tj.Checked)
            {
                YX_tj1 = 1;
            }
            else
            {
                YX_tj1 = 0;
            }
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            // Only the integer id is joined into the text; every value the user enters goes
            // through a parameter.
            str.Append("update  YX_Factory set YX_Fac_Name=@YX_Fac_Name,YX_Fac_Addr=@YX_Fac_Addr,YX_Fac_Url=@YX_Fac_Url,YX_Fac_Parson=@YX_Fac_Parson,YX_Fac_Tel=@YX_Fac_Tel,YX_Fac_Email=@YX_Fac_Email,YX_Tj=@YX_Tj,YX_Txt=@YX_Txt where YX_ID=" + gid);
            string upd = str.ToString();
            System.Data.SqlClient.SqlCommand mycom = new System.Data.SqlClient.SqlCommand(upd, mydb.con);
            // The VarChar sizes of 50 and 500 set the parameter lengths, and longer text is cut to
            // that length when sent.
            mycom.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_Fac_Name", SqlDbType.VarChar, 50));
            mycom.Parameters["@YX_Fac_Name"].Value = YX_fcname1;
            mycom.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_Fac_Addr", SqlDbType.VarChar, 50));
            mycom.Parameters["@YX_Fac_Addr"].Value = YX_fcaddr1;
            mycom.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_Fac_Url", SqlDbType.VarChar, 50));
            mycom.Parameters["@YX_Fac_Url"].Value = YX_fcurl1;
            mycom.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_Fac_Parson", SqlDbType.VarChar, 50));
            mycom.Parameters["@YX_Fac_Parson"].Value = YX_fclxs1;
            mycom.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_Fac_Tel", SqlDbType.VarChar, 50));
            mycom.Parameters["@YX_Fac_Tel"].Value = YX_fctel1;
            mycom.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_Fac_Email", SqlDbType.VarChar, 50));
            mycom.Parameters["@YX_Fac_Email"].Value = YX_fcemail1;
            mycom.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_Tj", SqlDbType.SmallInt));
            mycom.Parameters["@YX_Tj"].Value = YX_tj1;
            mycom.Parameters.Add(new System.Data.SqlClient.SqlParameter("@YX_Txt", SqlDbType.VarChar, 500));
            mycom.Parameters["@YX_Txt"].Value = YX_fctxt1;
            mycom.ExecuteNonQuery();
            // On success the script shows an alert and sends the browser to
            // YX_Facturer.aspx?YX_SF=Admin; on failure the catch writes only the exception
            // message.
            Response.Write("<script>alert('操作成功！,返回后请继续操作');location.href='YX_Facturer.aspx?YX_SF=Admin';</script>");
        }
        catch (Exception err)
        {
            Response.Write(err.Message);
        }
        finally
        {
            // The connection opened before the try is closed here whether or not the update
            // succeeded.
            mydb.Close();
        }
    }
}
