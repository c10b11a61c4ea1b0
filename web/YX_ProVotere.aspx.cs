/*
 * Lets the seller of a product answer or delete a question asked about it. The seller is the user
 * in the login cookie, and proid and voteid name the product and question. Action=OK stores the
 * posted reply and Action=del removes the question. Both SQL statements also filter on
 * yx_selluser, so only the owning seller's row changes. The question is then loaded through the
 * "showsql" procedure. If the seller matches, a reply form that posts back with Action=OK is built
 * and inserted into the "YX_ProVotere" template at {$Hope_ShowWriteVote$}.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ChangeHope;
using System.Text;
public partial class YX_ProVotere : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        YX_sql Exsql = new YX_sql();
        int proid = 0;
        int voteid = 0;
        int Yx_selluserid = 0;
        StringBuilder sb = new StringBuilder();
        // Without the cookie the seller id stays 0, and every later query filters or compares
        // against that 0.
        if (Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()] != null)
        {
            Yx_selluserid = Convert.ToInt32(Request.Cookies[RALTAFEN.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
        }
        else
        {
            ChangeHope_fc.Show_Msg("请先登录", "yx_viplogin.aspx");
        }
        if (Request["proid"] != null)
        {
            proid = Convert.ToInt32(Request["proid"]);
        }
        if (Request["voteid"] != null)
        {
            voteid = Convert.ToInt32(Request["voteid"]);
        }
        // Both ids must be nonzero. Absent parameters leave them at 0, and non-numeric text throws
        // FormatException in Convert.ToInt32.
        if (proid == 0 || voteid == 0)
        {
            ChangeHope_fc.Show_Msg("参数错误");
        }
        #region

        string Action = "";
        if (Request["Action"] != null)
        {
            Action = Request["Action"];
        }
        if (Action == "OK")
        {
            // Single quotes in the reply are doubled so it fits the SQL literal, and appending ""
            // turns a missing field into an empty reply. The reply time is stored as DateTime.Now
            // text in the server's culture.
            string sql = "update yx_vote set yx_hfcontent='" + (Request["replycontent"] + "").Replace("'", "''") + "',yx_voidhftime='" + System.DateTime.Now + "' where yx_id=" + voteid
            + " and yx_proid=" + proid + " and yx_selluser=" + Yx_selluserid + "";
            try
            {
                Exsql.YX_ExecSql(sql);
                ChangeHope_fc.Show_Msg("回复成功", "showproduct.aspx?yx_mid=" + proid + "");
            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                ChangeHope_fc.Show_Msg("参数错误3");
            }

        }

        if (Action == "del")
        {
            string sql = "delete from  yx_vote  where yx_id=" + voteid
                + " and yx_proid=" + proid + " and yx_selluser=" + Yx_selluserid + "";
            try
            {

                Exsql.YX_ExecSql(sql);
                ChangeHope_fc.Show_Msg("删除成功", "showproduct.aspx?yx_mid=" + proid + "");
            }
            catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
            {
                ChangeHope_fc.Show_Msg("参数错误3");
            }

        }
        // Selects the question, its time, the asker's name from yx_userinfo (joined on
        // yx_maiuser), the seller id and any earlier reply.
        string sql2 = "select yx_vote.yx_votecontent,yx_votetiem,yx_user,yx_selluser,yx_hfcontent from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_vote.yx_id=" + voteid + "";

        // The whole SQL text travels as one VarChar input parameter @str, declared with size 300,
        // to the "showsql" procedure, which returns the DataSet read below.
        YX_sql.YX_ProceducreParameter[] myPara = new YX_sql.YX_ProceducreParameter[1];
        myPara[0].L_dbtPType = System.Data.SqlDbType.VarChar;
        myPara[0].L_iPSize = 300;
        myPara[0].L_obPValue = sql2;
        myPara[0].L_pdDirection = System.Data.ParameterDirection.Input;
        myPara[0].L_strPName = "@str";
        DataSet vote_ds = Exsql.YX_PROCEDURE_DataSet("showsql", myPara);
        DataTable vote_db = vote_ds.Tables[0];
        // With no row, sb stays empty and the form placeholder is replaced with nothing.
        if (vote_db.Rows.Count < 1)
        {
            ChangeHope_fc.Show_Msg("参数错误2");
        }
        else
        {
            DataRow vote_dr = vote_db.Rows[0];
            // Ownership check: only the seller recorded on the question gets the form.
            if (Convert.ToInt32(vote_dr["yx_selluser"]) != Yx_selluserid)
            {
                ChangeHope_fc.Show_Msg("参数错误3");
            }
            else
            {
            // The earlier reply is HTML-encoded to prefill the textarea, as are the asker and
            // question. The date is written as stored.
            string replycontent = Server.HtmlEncode(vote_dr["yx_hfcontent"].ToString());
            // The form posts back to this page with Action=OK and carries proid and voteid in
            // hidden fields, so the update branch gets both ids. Client-side validation asks for 3
            // to 100 characters.
            sb.Append("<FORM name=formddd method=post action='?Action=OK' target=_top onsubmit=\"return Validator.Validate(document.getElementById('formddd'),2)\"><TABLE cellSpacing=0 cellPadding=5 width=100% border=0>");
            sb.Append("<input type=hidden value=" + proid + " name=proid>");
            sb.Append("<input type=hidden value=" + voteid + " name=voteid>");
            sb.Append(@"
  <TBODY>
  <TR>
    <TD class=line_dashed2 align=right width=80 height=30><B>提问者：</B></TD>
    <TD class=line_dashed2>" + Server.HtmlEncode(vote_dr["yx_user"].ToString()) + "</TD></TR>");
            sb.Append(@"
  <TR>
    <TD class=line_dashed2 align=right height=25><B>日　期</B>：</TD>
    <TD class=line_dashed2>" + vote_dr["yx_votetiem"] + "</TD></TR>");
            sb.Append(@"
  <TR>
    <TD class=line_dashed2 align=right height=25><B>问　题：</B></TD>
    <TD class=line_dashed2>" + Server.HtmlEncode(vote_dr["yx_votecontent"].ToString()) + "</TD></TR>");
            sb.Append(@"
  <TR>
    <TD vAlign=top align=right><B>回　复：</B></TD>
    <TD><TEXTAREA name=replycontent rows=6 cols=40 require='true' datatype='LimitB' min='3' max='100'  msg='回复最少3字,最多100字'>" + replycontent + @"</TEXTAREA></TD></TR>");
            sb.Append(@"
  <TR>
    <TD>&nbsp;</TD>
    <TD>回复最多100字 <INPUT type=submit value= 确定 style='width:50px'> <INPUT type=reset value= 清空  style='width:50px' name=重置></TD></TR></TBODY></TABLE>	</FORM>");
            }
        }
        #endregion
        string temp = "";
        ChangeHope_CMS cms = new ChangeHope_CMS();
        temp = cms.GetAllTag("YX_ProVotere");
        temp = temp.Replace("{$Hope_ShowWriteVote$}", sb.ToString());
        // vipstr is HTML-encoded before insertion. GetAllTag produces the expanded template, and
        // both placeholders are filled after it.
        temp = temp.Replace("{$Hope_SiteUser$}", Server.HtmlEncode(Request["vipstr"]));
        Response.Write(temp);





    }
}
