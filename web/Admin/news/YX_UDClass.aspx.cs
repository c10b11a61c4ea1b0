/*
 * Moves one news category up or down among its siblings in YX_NewsClass, driven by the query
 * values Dic ("Up" or "Down") and YX_MID (the category id). Siblings form a doubly linked list
 * through YX_PrevID and YX_NextID. YX_OrderID gives a flat display order in which each category is
 * followed directly by all its descendants, and those descendants are found by matching
 * YX_ParentPath prefixes. A move reads the category and the neighbour it swaps with, counts each
 * one's descendants, then swaps the two blocks of order numbers and relinks the list pointers of
 * both categories and of their outer neighbours. Reads go through ChangHope_DB.Db_ds, and updates
 * run as SqlCommand objects on the connection held by the Exsql field, which Page_Load opens
 * first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;


public partial class Admin_news_YX_UDClass : System.Web.UI.Page
{
    /// <summary>
    /// Connection wrapper shared by every update below: each SqlCommand takes its con, so Open must
    /// run before the first ExecuteNonQuery.
    /// </summary>
    ChangeHope.YX_sql Exsql = new ChangeHope.YX_sql();

    /// <summary>
    /// Runs the whole move on each load. An act other than "Up" or "Down", or an id that RteNum
    /// rejects, falls through without writing any response text.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        /********
        新闻类别上下移，v.04
        ********************/
        Exsql.Open();
        // The Application indexer returns null for a missing key, so without an "http" entry
        // ToString throws before any query runs.
        Page.Title = Application["http"].ToString();
        string act = Request.QueryString["Dic"];
        string id = Request.QueryString["YX_MID"];
        // Only an id accepted by ChangeHope_fc.RteNum reaches the SQL below, where it is
        // concatenated into the query text.
        if (ChangeHope.ChangeHope_fc.RteNum(id))
        {
            //实例化
         

            ChangeHope.ChangHope_List YX_Node = new ChangeHope.ChangHope_List();
            // Convert.ToInt16 throws OverflowException for values outside -32768 to 32767, and
            // every id, order and count read back from the table below goes through the same
            // conversion.
            string YXStr_sql = "select * from YX_NewsClass where YX_ID=" + Convert.ToInt16(id);
          
            string YXStr_Url = "YX_AdminNewsClass.aspx";
            ChangeHope.ChangHope_DB YXDB_Use = new ChangeHope.ChangHope_DB();
            // Rows[0] assumes the id exists; an id with no matching row makes the indexing throw.
            DataSet YXDs_Use = YXDB_Use.Db_ds(YXStr_sql, "temp1");
            int YXInt_Up = 0;
            int YXInt_Down = 0;
            int YXInt_Order = 1;
            string YXStr_Path = "";
            int YXInt_End = 0;
            int YXInt_Child = 0;
            // A PrevID or NextID of 0 marks the first or last sibling. The branches below test
            // these two values to choose between no move, an end-of-list move and a middle move.
            YXInt_Up = Convert.ToInt16(YXDs_Use.Tables["temp1"].Rows[0]["YX_PrevID"]);
            YXInt_Down = Convert.ToInt16(YXDs_Use.Tables["temp1"].Rows[0]["YX_NextID"]);
            // Path of this category's descendants. Each descendant's ParentPath is the category's own
            // ParentPath plus ",id", or begins with that plus "," (so id 5 takes in no child of 51).
            YXStr_Path = YXDs_Use.Tables["temp1"].Rows[0]["YX_ParentPath"].ToString() + "," + id;
            // This category's descendants hold the YXInt_End order numbers right after this one,
            // which is what lets a move shift a whole block with one offset.
            YXInt_Order = Convert.ToInt16(YXDs_Use.Tables["temp1"].Rows[0]["YX_OrderID"]);
            // YX_Child is only tested against 0 here, to skip the count query; the block size
            // comes from YXInt_End.
            YXInt_Child = Convert.ToInt16(YXDs_Use.Tables["temp1"].Rows[0]["YX_Child"]);
            if (YXInt_Child > 0)
            {
                //判断有无子孙级节点存在
                YXStr_sql = "select count(*) from YX_NewsClass where YX_ParentPath='" + YXStr_Path + "' or YX_ParentPath like '" + YXStr_Path + ",%'";
                // YXInt_End stays 0 for a category without children and is otherwise the size of
                // its descendant block.
                DataSet YXDs_End = YXDB_Use.Db_ds(YXStr_sql, "temp4");
                YXInt_End = Convert.ToInt16(YXDs_End.Tables["temp4"].Rows[0][0]);
            }
            YXDs_Use.Clear();
            if (act == "Up")
            {
                //上移
                if (YXInt_Up == 0)
                {
                    // Already first among its siblings, so nothing changes, but the same success
                    // alert and redirect are still sent.
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + YXStr_Url + "\"</script>");
                    Response.End();
                }
                else if (YXInt_Down == 0)
                {
                    //开始移动
                    //取得上一个节点ID，同时取出子孙节点的数量
                    YXStr_sql = "select * from YX_NewsClass where YX_ID=" + YXInt_Up;
                    // Moving up as the last sibling: the previous sibling P becomes the last one,
                    // so its NextID is set to 0 below.
                    DataSet YXDs_up = YXDB_Use.Db_ds(YXStr_sql, "temp2");
                    int YXInt_up_Order = Convert.ToInt16(YXDs_up.Tables["temp2"].Rows[0]["YX_OrderID"]);
                    int YXInt_up_child = Convert.ToInt16(YXDs_up.Tables["temp2"].Rows[0]["YX_Child"]);
                    int YXInt_up_PreID = Convert.ToInt16(YXDs_up.Tables["temp2"].Rows[0]["YX_PrevID"]);
                    int YXInt_up_NextID = Convert.ToInt16(YXDs_up.Tables["temp2"].Rows[0]["YX_NextID"]);
                    // Prefix matching P's descendants, built the same way as YXStr_Path.
                    string YXStr_up_needpath = YXDs_up.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + YXInt_Up.ToString();
                    int YXInt_up_nochild = 0;
                    if (YXInt_up_child > 0)
                    {
                        //判断有无子孙级节点存在
                        YXStr_sql = "select count(*) from YX_NewsClass where YX_ParentPath='" + YXStr_up_needpath + "' or YX_ParentPath like '" + YXStr_up_needpath + ",%'";
                        DataSet YXDs_up_child = YXDB_Use.Db_ds(YXStr_sql, "temp3");
                        // YXInt_up_nochild is the size of P's descendant block, or 0 when P has no
                        // children.
                        YXInt_up_nochild = Convert.ToInt16(YXDs_up_child.Tables["temp3"].Rows[0][0]);
                    }
                    //先移动bodd
                    SqlCommand YXCmd_Move = new SqlCommand();
                    // Example: P sits at order 3 with descendants at 4 and 5, and this category C
                    // sits at 6 with one descendant at 7, so YXInt_up_nochild is 2 and YXInt_End
                    // is 1. C gets 6-1-2 = 3, P's old slot, and takes P's PrevID and P as its
                    // next.
                    YXStr_sql = "update YX_NewsClass set YX_OrderID=" + (YXInt_Order - 1 - (YXInt_up_nochild)) + ",YX_PrevID=" + YXInt_up_PreID + ",YX_NextID=" + YXInt_Up + " where YX_ID=" + id;
                    YXCmd_Move.CommandText = YXStr_sql;
                    YXCmd_Move.Connection = Exsql.con;
                    YXCmd_Move.ExecuteNonQuery();
                    if (YXInt_Child > 0)
                    {
                        // C's descendants shift by the same amount, so 7 becomes 4 and the block
                        // stays directly after C.
                        YXStr_sql = "update YX_NewsClass set YX_OrderID=YX_OrderID-1-" + YXInt_up_nochild + " where YX_ParentPath='" + YXStr_Path + "' or YX_ParentPath like '" + YXStr_Path + ",%'";
                        YXCmd_Move.CommandText = YXStr_sql;
                        YXCmd_Move.Connection = Exsql.con;
                        YXCmd_Move.ExecuteNonQuery();
                    }
                    //移动所有bodd的孙子节点
                    //再移动up
                    YXStr_sql = "update YX_NewsClass set YX_OrderID=" + (YXInt_up_Order + YXInt_End + 1) + ",YX_PrevID=" + id + ",YX_NextID=0 where YX_ID=" + YXInt_Up;
                    // P gets 3+1+1 = 5, just past C's block, with C as its PrevID and 0 as its
                    // NextID.
                    YXCmd_Move.CommandText = YXStr_sql;
                    YXCmd_Move.Connection = Exsql.con;
                    YXCmd_Move.ExecuteNonQuery();
                    if (YXInt_up_child > 0)
                    {
                        // P's descendants move by 1+YXInt_End, so 4 and 5 become 6 and 7, filling
                        // exactly the numbers 3 to 7 that the two blocks held before.
                        YXStr_sql = "update YX_NewsClass set YX_OrderID=YX_OrderID+ 1+" + YXInt_End + " where YX_ParentPath='" + YXStr_up_needpath + "' or YX_ParentPath like '" + YXStr_up_needpath + ",%'";
                        YXCmd_Move.CommandText = YXStr_sql;
                        YXCmd_Move.Connection = Exsql.con;
                        YXCmd_Move.ExecuteNonQuery();
                    }
                    // The sibling before P is relinked forward to C.
                    YXStr_sql = "update YX_NewsClass set YX_NextID=" + id + " where YX_ID=" + YXInt_up_PreID;
                    YXCmd_Move.CommandText = YXStr_sql;
                    YXCmd_Move.Connection = Exsql.con;
                    YXCmd_Move.ExecuteNonQuery();

                    //最后的修整
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + YXStr_Url + "\"</script>");
                    Response.End();
                }
                else
                {
                    //开始移动
                    //取得上一个节点ID，同时取出子孙节点的数量
                    YXStr_sql = "select * from YX_NewsClass where YX_ID=" + YXInt_Up;
                    // Moving up from the middle: the same block swap as above, except that P keeps
                    // a next sibling, C's old next.
                    DataSet YXDs_up = YXDB_Use.Db_ds(YXStr_sql, "temp2");
                    int YXInt_up_Order = Convert.ToInt16(YXDs_up.Tables["temp2"].Rows[0]["YX_OrderID"]);
                    int YXInt_up_child = Convert.ToInt16(YXDs_up.Tables["temp2"].Rows[0]["YX_Child"]);
                    int YXInt_up_PreID = Convert.ToInt16(YXDs_up.Tables["temp2"].Rows[0]["YX_PrevID"]);
                    int YXInt_up_NextID = Convert.ToInt16(YXDs_up.Tables["temp2"].Rows[0]["YX_NextID"]);
                    string YXStr_up_needpath = YXDs_up.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + YXInt_Up.ToString();
                    YXDs_up.Clear();
                    int YXInt_up_nochild = 0;
                    if (YXInt_up_child > 0)
                    {
                        //判断有无子孙级节点存在
                        YXStr_sql = "select count(*) from YX_NewsClass where YX_ParentPath='" + YXStr_up_needpath + "' or YX_ParentPath like '" + YXStr_up_needpath + ",%'";
                        DataSet YXDs_up_child = YXDB_Use.Db_ds(YXStr_sql, "temp3");
                        YXInt_up_nochild = Convert.ToInt16(YXDs_up_child.Tables["temp3"].Rows[0][0]);
                        YXDs_up_child.Clear();
                    }
                    //先移动bodd
                    SqlCommand YXCmd_Move = new SqlCommand();

                    YXStr_sql = "update YX_NewsClass set YX_OrderID=" + (YXInt_Order - 1 - (YXInt_up_nochild)) + ",YX_PrevID=" + YXInt_up_PreID + ",YX_NextID=" + YXInt_Up + " where YX_ID=" + id;
                    YXCmd_Move.CommandText = YXStr_sql;
                    YXCmd_Move.Connection = Exsql.con;
                    YXCmd_Move.ExecuteNonQuery();
                    if (YXInt_Child > 0)
                    {
                        YXStr_sql = "update YX_NewsClass set YX_OrderID=YX_OrderID-1-" + YXInt_up_nochild + " where YX_ParentPath='" + YXStr_Path + "' or YX_ParentPath like '" + YXStr_Path + ",%'";
                        YXCmd_Move.CommandText = YXStr_sql;
                        YXCmd_Move.Connection = Exsql.con;
                        YXCmd_Move.ExecuteNonQuery();
                    }
                    //移动所有bodd的孙子节点
                    //再移动up
                    YXStr_sql = "update YX_NewsClass set YX_OrderID=" + (YXInt_up_Order + YXInt_End + 1) + ",YX_PrevID=" + id + ",YX_NextID=" + YXInt_Down + " where YX_ID=" + YXInt_Up;
                    // P now links forward to C's old next sibling, so the list reads C, P, then
                    // that sibling.
                    YXCmd_Move.CommandText = YXStr_sql;
                    YXCmd_Move.Connection = Exsql.con;
                    YXCmd_Move.ExecuteNonQuery();
                    if (YXInt_up_child > 0)
                    {
                        YXStr_sql = "update YX_NewsClass set YX_OrderID=YX_OrderID+ 1+" + YXInt_End + " where YX_ParentPath='" + YXStr_up_needpath + "' or YX_ParentPath like '" + YXStr_up_needpath + ",%'";
                        YXCmd_Move.CommandText = YXStr_sql;
                        YXCmd_Move.Connection = Exsql.con;
                        YXCmd_Move.ExecuteNonQuery();
                    }
                    // Skipped when P was first, because then there is no earlier sibling to
                    // relink.
                    if (YXInt_up_PreID != 0)
                    {
                        YXStr_sql = "update YX_NewsClass set YX_NextID=" + id + " where YX_ID=" + YXInt_up_PreID;
                        YXCmd_Move.CommandText = YXStr_sql;
                        YXCmd_Move.Connection = Exsql.con;
                        YXCmd_Move.ExecuteNonQuery();
                    }
                    // C's old next sibling now points back to P, which completes the relink on
                    // both sides of the swapped pair.
                    YXStr_sql = "update YX_NewsClass set YX_PrevID=" + YXInt_Up + " where YX_ID=" + YXInt_Down;
                    YXCmd_Move.CommandText = YXStr_sql;
                    YXCmd_Move.Connection = Exsql.con;
                    YXCmd_Move.ExecuteNonQuery();

                    //最后的修整
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + YXStr_Url + "\"</script>");
                    Response.End();

                }
                Exsql.Close();
            }
            else if (act == "Down")
            {
                //下移
                if (YXInt_Down == 0)
                {
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + YXStr_Url + "\"</script>");
                    Response.End();
                }
                else if (YXInt_Up == 0)
                {
                    //开始移动
                    //取得下一个节点ID，同时取出子孙节点的数量
                    YXStr_sql = "select * from YX_NewsClass where YX_ID=" + YXInt_Down;
                    // Moving down as the first sibling: the next sibling N becomes the first one,
                    // so its PrevID is set to 0 below.
                    DataSet YXDs_down = YXDB_Use.Db_ds(YXStr_sql, "temp2");
                    int YXInt_down_Order = Convert.ToInt16(YXDs_down.Tables["temp2"].Rows[0]["YX_OrderID"]);
                    int YXInt_down_child = Convert.ToInt16(YXDs_down.Tables["temp2"].Rows[0]["YX_Child"]);
                    int YXInt_down_PreID = Convert.ToInt16(YXDs_down.Tables["temp2"].Rows[0]["YX_PrevID"]);
                    int YXInt_down_NextID = Convert.ToInt16(YXDs_down.Tables["temp2"].Rows[0]["YX_NextID"]);
                    string YXStr_down_needpath = YXDs_down.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + YXInt_Down.ToString();
                    int YXInt_down_nochild = 0;
                    if (YXInt_down_child > 0)
                    {
                        //判断有无子孙级节点存在
                        YXStr_sql = "select count(*) from YX_NewsClass where YX_ParentPath='" + YXStr_down_needpath + "' or YX_ParentPath like '" + YXStr_down_needpath + ",%'";
                        DataSet YXDs_down_child = YXDB_Use.Db_ds(YXStr_sql, "temp3");
                        YXInt_down_nochild = Convert.ToInt16(YXDs_down_child.Tables["temp3"].Rows[0][0]);
                    }
                    //先移动bodd
                    SqlCommand YXCmd_Move = new SqlCommand();
                    // Example: C sits at 3 with one descendant at 4, so YXInt_End is 1, and N sits
                    // at 5 with descendants at 6 and 7, so YXInt_down_nochild is 2. C gets 3+1+2 =
                    // 6, just past where N's block ends, and takes N's NextID as its own.
                    YXStr_sql = "update YX_NewsClass set YX_OrderID=" + (YXInt_Order + 1 + YXInt_down_nochild) + ",YX_PrevID=" + YXInt_Down + ",YX_NextID=" + YXInt_down_NextID + " where YX_ID=" + id;
                    YXCmd_Move.CommandText = YXStr_sql;
                    YXCmd_Move.Connection = Exsql.con;
                    YXCmd_Move.ExecuteNonQuery();
                    if (YXInt_Child > 0)
                    {
                        // C's descendants shift by 1+YXInt_down_nochild, so 4 becomes 7.
                        YXStr_sql = "update YX_NewsClass set YX_OrderID=YX_OrderID+1+" + YXInt_down_nochild + " where YX_ParentPath='" + YXStr_Path + "' or YX_ParentPath like '" + YXStr_Path + ",%'";
                        YXCmd_Move.CommandText = YXStr_sql;
                        YXCmd_Move.Connection = Exsql.con;
                        YXCmd_Move.ExecuteNonQuery();
                    }
                    //移动所有bodd的孙子节点
                    //再移动down
                    YXStr_sql = "update YX_NewsClass set YX_OrderID=" + (YXInt_down_Order - YXInt_End - 1) + ",YX_PrevID=0,YX_NextID=" + id + " where YX_ID=" + YXInt_Down;
                    // N gets 5-1-1 = 3, C's old slot, with 0 as its PrevID and C as its NextID.
                    YXCmd_Move.CommandText = YXStr_sql;
                    YXCmd_Move.Connection = Exsql.con;
                    YXCmd_Move.ExecuteNonQuery();
                    if (YXInt_down_child > 0)
                    {
                        // N's descendants drop by 1+YXInt_End, so 6 and 7 become 4 and 5, and the
                        // pair again fills 3 to 7.
                        YXStr_sql = "update YX_NewsClass set YX_OrderID=YX_OrderID- 1-" + YXInt_End + " where YX_ParentPath='" + YXStr_down_needpath + "' or YX_ParentPath like '" + YXStr_down_needpath + ",%'";
                        YXCmd_Move.CommandText = YXStr_sql;
                        YXCmd_Move.Connection = Exsql.con;
                        YXCmd_Move.ExecuteNonQuery();
                    }

                    // The sibling after N is relinked back to C.
                    YXStr_sql = "update YX_NewsClass set YX_PrevID=" + id + " where YX_ID=" + YXInt_down_NextID;
                    YXCmd_Move.CommandText = YXStr_sql;
                    YXCmd_Move.Connection = Exsql.con;
                    YXCmd_Move.ExecuteNonQuery();


                    //最后的修整
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + YXStr_Url + "\"</script>");
                    Response.End();
                }
                else
                {
                    //开始移动
                    //取得下一个节点ID，同时取出子孙节点的数量
                    YXStr_sql = "select * from YX_NewsClass where YX_ID=" + YXInt_Down;
                    // Moving down from the middle: the same block swap as above, except that N
                    // takes C's old previous sibling as its PrevID.
                    DataSet YXDs_down = YXDB_Use.Db_ds(YXStr_sql, "temp2");
                    int YXInt_down_Order = Convert.ToInt16(YXDs_down.Tables["temp2"].Rows[0]["YX_OrderID"]);
                    int YXInt_down_child = Convert.ToInt16(YXDs_down.Tables["temp2"].Rows[0]["YX_Child"]);
                    int YXInt_down_PreID = Convert.ToInt16(YXDs_down.Tables["temp2"].Rows[0]["YX_PrevID"]);
                    int YXInt_down_NextID = Convert.ToInt16(YXDs_down.Tables["temp2"].Rows[0]["YX_NextID"]);
                    string YXStr_down_needpath = YXDs_down.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + YXInt_Down.ToString();
                    YXDs_down.Clear();
                    int YXInt_down_nochild = 0;
                    if (YXInt_down_child > 0)
                    {
                        //判断有无子孙级节点存在
                        YXStr_sql = "select count(*) from YX_NewsClass where YX_ParentPath='" + YXStr_down_needpath + "' or YX_ParentPath like '" + YXStr_down_needpath + ",%'";
                        DataSet YXDs_down_child = YXDB_Use.Db_ds(YXStr_sql, "temp3");
                        YXInt_down_nochild = Convert.ToInt16(YXDs_down_child.Tables["temp3"].Rows[0][0]);
                        YXDs_down_child.Clear();
                    }
                    //先移动bodd
                    SqlCommand YXCmd_Move = new SqlCommand();
                    YXStr_sql = "update YX_NewsClass set YX_OrderID=" + (YXInt_Order + 1 + YXInt_down_nochild) + ",YX_PrevID=" + YXInt_Down + ",YX_NextID=" + YXInt_down_NextID + " where YX_ID=" + id;
                    YXCmd_Move.CommandText = YXStr_sql;
                    YXCmd_Move.Connection = Exsql.con;
                    YXCmd_Move.ExecuteNonQuery();
                    if (YXInt_Child > 0)
                    {
                        // C's descendants shift by 1+YXInt_down_nochild, the same offset C itself
                        // moved.
                        YXStr_sql = "update YX_NewsClass set YX_OrderID=YX_OrderID+1+" + YXInt_down_nochild + " where YX_ParentPath='" + YXStr_Path + "' or YX_ParentPath like '" + YXStr_Path + ",%'";
                        YXCmd_Move.CommandText = YXStr_sql;
                        YXCmd_Move.Connection = Exsql.con;
                        YXCmd_Move.ExecuteNonQuery();
                    }
                    //移动所有bodd的孙子节点
                    //再移动down
                    YXStr_sql = "update YX_NewsClass set YX_OrderID=" + (YXInt_down_Order - YXInt_End - 1) + ",YX_PrevID=" + YXInt_Up + ",YX_NextID=" + id + " where YX_ID=" + YXInt_Down;
                    // N moves into C's old order number, with C's old previous sibling before it
                    // and C after it.
                    YXCmd_Move.CommandText = YXStr_sql;
                    YXCmd_Move.Connection = Exsql.con;
                    YXCmd_Move.ExecuteNonQuery();
                    if (YXInt_down_child > 0)
                    {
                        // N's descendants drop by 1+YXInt_End, keeping them directly after N.
                        YXStr_sql = "update YX_NewsClass set YX_OrderID=YX_OrderID- 1-" + YXInt_End + " where YX_ParentPath='" + YXStr_down_needpath + "' or YX_ParentPath like '" + YXStr_down_needpath + ",%'";
                        YXCmd_Move.CommandText = YXStr_sql;
                        YXCmd_Move.Connection = Exsql.con;
                        YXCmd_Move.ExecuteNonQuery();
                    }
                    // C's old previous sibling now links forward to N instead of C.
                    YXStr_sql = "update YX_NewsClass set YX_NextID=" + YXInt_Down + " where YX_ID=" + YXInt_Up;
                    YXCmd_Move.CommandText = YXStr_sql;
                    YXCmd_Move.Connection = Exsql.con;
                    YXCmd_Move.ExecuteNonQuery();
                    // N's old next sibling now links back to C, closing the list around the
                    // swapped pair.
                    YXStr_sql = "update YX_NewsClass set YX_PrevID=" + id + " where YX_ID=" + YXInt_down_NextID;
                    YXCmd_Move.CommandText = YXStr_sql;
                    YXCmd_Move.Connection = Exsql.con;
                    YXCmd_Move.ExecuteNonQuery();
                    //最后的修整
                    Exsql.Close();
                    // The connection is closed before the success alert and redirect.
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + YXStr_Url + "\"</script>");
                    Response.End();
                    Response.Write(YXInt_down_nochild);
                    Response.End();
                }
            }
        }
    }
}
