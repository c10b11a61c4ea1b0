/*
 * When the request carries "state", returns the YX_PinPai rows for that class ID as indented XML
 * written straight to the response, then ends the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ChangeHope;
using System.Data.SqlClient;
using System.Xml;

public partial class Admin_YX_Product_RetPinpai : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        Exsql.Open();
        if (Request["state"] != null)
        {
            string cID = Request["state"];
            // Convert.ToInt16 forces the value to be numeric before it goes into the SQL. A
            // non-numeric or out-of-range value throws before the query runs.
            SqlDataAdapter myda = new SqlDataAdapter("select * from YX_PinPai where YX_ClassID=" + Convert.ToInt16(cID), Exsql.con);
            DataSet mydt = new DataSet("PinPai");
            myda.Fill(mydt);
            XmlTextWriter xtw = new XmlTextWriter(Response.OutputStream, Response.ContentEncoding);

            xtw.Formatting = Formatting.Indented;
            xtw.Indentation = 4;
            xtw.IndentChar = ' ';
            //写一个XML文件。
            mydt.WriteXml(xtw);
            xtw.Flush();
            // Response.End stops the rest of the request from running, so the connection is closed
            // just before it; on this path the later lines never run.
            Exsql.Close();
            Response.End();
            xtw.Close();

        }
        Exsql.Close();
    }
}
