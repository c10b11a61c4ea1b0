/*
 * Moves one product class up or down one place among its siblings. Siblings form a chain through
 * YX_PrevID and YX_NextID, with 0 at either end, and the whole tree is laid out in one YX_OrderID
 * sequence where each class is followed by all its descendants. Page_Load reads the class named by
 * YX_MID and counts its descendants, then for Dic=Up swaps it with its previous sibling and for
 * Dic=Down with its next one. A swap rewrites both classes' order values, shifts both subtrees by
 * the other block's size, and relinks the neighbours. Every outcome, including a move past either
 * end, ends with a success alert and a redirect to the referring page.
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


public partial class Admin_YX_Product_YX_UDClass : System.Web.UI.Page
{
    /// <summary>
    /// Shared by every step of Page_Load. It is opened at the start and closed on each exit path.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {       
        // Opened before any check, so the close at the end of Page_Load also runs when no move
        // happens.
        Exsql.Open();

        // Throws if application state holds no "http" value, before any class is touched.
        this.Page.Title = Application["http"].ToString();


           
        // Dic chooses the direction. "Up" or "Down" move the class and any other value changes
        // nothing. YX_MID names the class to move.
        string sType = Request.QueryString["Dic"];
        string itemID = Request.QueryString["YX_MID"];        
          

        //是否是数字


        if (ChangeHope_fc.RteNum(itemID))
        {                    
                    //单击当前选择的类别获得 当前的ID SQLWhere编号
                    string sqlStr = "select * from YX_ProductClass where YX_ID=" + Convert.ToInt16(itemID);

                    // A referrer is required, and a request without one throws here. The encoding
                    // lets it sit inside the double-quoted location.href string of every alert
                    // script below.
                    string rPath = HttpUtility.JavaScriptStringEncode(Request.UrlReferrer.ToString());

                    ChangHope_DB db = new ChangHope_DB();

                    // Rows[0] below assumes the id matches a row. An unknown id throws before
                    // anything is written.
                    DataSet ds_ptemp = db.Db_ds(sqlStr, "temp1");
                    int prvID = 0;
                    int nxtID = 0;
                    int thisID = 1;
                    string thisparentpath = "";
                    int thischild = 0;
                    int thischild_Count = 0;

                    // Values go through Convert.ToInt16, so ids and order values above 32767
                    // throw.
                    prvID = Convert.ToInt16(ds_ptemp.Tables["temp1"].Rows[0]["YX_PrevID"]);
                    nxtID = Convert.ToInt16(ds_ptemp.Tables["temp1"].Rows[0]["YX_NextID"]);
                    // The path that this class's direct children carry. For class 7 whose own path
                    // is "0,3" this is "0,3,7", and its grandchildren then have paths starting
                    // "0,3,7,".
                    thisparentpath = ds_ptemp.Tables["temp1"].Rows[0]["YX_ParentPath"].ToString() + "," + itemID;
                    thisID = Convert.ToInt16(ds_ptemp.Tables["temp1"].Rows[0]["YX_OrderID"]);

                    thischild = Convert.ToInt16(ds_ptemp.Tables["temp1"].Rows[0]["YX_Child"]);
                    if (thischild > 0)
                    {
                        // Counts every descendant, not only direct children. The exact path match
                        // finds children and the ",%" pattern finds deeper levels. This count is
                        // how far a neighbour's block must shift past this subtree. It runs only
                        // when YX_Child is above 0, otherwise the count stays 0.
                        sqlStr = "select count(*) from YX_ProductClass where YX_ParentPath='" + thisparentpath + "' or YX_ParentPath like '" + thisparentpath + ",%'";
                        DataSet ds_this = db.Db_ds(sqlStr, "temp4");
                        thischild_Count = Convert.ToInt16(ds_this.Tables["temp4"].Rows[0][0]);
                    }


                    // The needed fields are already copied into locals, so clearing the set loses
                    // nothing used later.
                    ds_ptemp.Clear();
                    //结束



                    

                    //向上操作

                    if (sType == "Up")
                    {
                        //===============================================
                        //上一个ID=0
                        if (prvID == 0)
                        {
                            // Already the first sibling, so nothing changes, yet the same success
                            // alert is shown. This test comes first, so a class that is both first
                            // and last lands here. Response.End stops the request, so the
                            // connection is closed before it.
                            Exsql.Close();
                            Response.Write("<script>alert(\"操作成功！\");location.href=\"" + rPath + "\"</script>");
                            Response.End();
                            return;
                        }
                            //=============================================
                            //下一个Id==0
                        else if (nxtID == 0)
                        {
                            // Last sibling with a previous one. This reads the previous sibling,
                            // whose subtree block sits just before this one.
                            sqlStr = "select * from YX_ProductClass where YX_ID=" + prvID;
                            DataSet ds_upPrev = db.Db_ds(sqlStr, "temp2");

                            int prv_thisID = Convert.ToInt16(ds_upPrev.Tables["temp2"].Rows[0]["YX_OrderID"]);
                            int prv_thischild = Convert.ToInt16(ds_upPrev.Tables["temp2"].Rows[0]["YX_Child"]);
                            int prv_PrevID = Convert.ToInt16(ds_upPrev.Tables["temp2"].Rows[0]["YX_PrevID"]);
                            int prv_NextID = Convert.ToInt16(ds_upPrev.Tables["temp2"].Rows[0]["YX_NextID"]);


                            // The previous sibling's descendant path, built the same way as
                            // thisparentpath.
                            string prv_parentpath = ds_upPrev.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + prvID.ToString();

                            int prv_thischild_Count = 0;
                            if (prv_thischild > 0)
                            {
                                sqlStr = "select count(*) from YX_ProductClass where YX_ParentPath='" + prv_parentpath + "' or YX_ParentPath like '" + prv_parentpath + ",%'";
                                DataSet ds_prv = db.Db_ds(sqlStr, "temp3");
                                prv_thischild_Count = Convert.ToInt16(ds_prv.Tables["temp3"].Rows[0][0]);
                            }


                             // This class takes the previous sibling's old position. Blocks are
                             // contiguous, so that position is thisID minus 1 minus the previous
                             // sibling's descendant count. Example: previous at 5 with 2
                             // descendants (6, 7), this at 8 with 1 descendant (9), so 8-1-2 gives
                             // 5. Its PrevID becomes the previous sibling's old PrevID, and its
                             // NextID becomes the old previous sibling.
                             sqlStr = "update YX_ProductClass set YX_OrderID="+(thisID-1-prv_thischild_Count)+",YX_PrevID="+prv_PrevID+",YX_NextID="+prvID+" where YX_ID="+itemID;

                            Exsql.Executesql(sqlStr);
                            
                            if (thischild>0)
                            {
                                // This class's descendants move up by the same amount, so in the
                                // example 9 becomes 6. The path match covers only the subtree, not
                                // the class row itself, which was set just above.
                                sqlStr = "update YX_ProductClass set YX_OrderID=YX_OrderID-1-" + prv_thischild_Count + " where YX_ParentPath='" + thisparentpath + "' or YX_ParentPath like '" + thisparentpath + ",%'";

                                Exsql.Executesql(sqlStr);
                            }

                            // The previous sibling goes right after this class's block, so 5+1+1
                            // gives 7 in the example. It is now the last sibling, so its NextID is
                            // 0.
                            sqlStr = "update YX_ProductClass set YX_OrderID=" + (prv_thisID+thischild_Count+1)
                                                    +",YX_PrevID="+itemID 
                                                    +",YX_NextID=0"
                                                    +" where YX_ID=" + prvID;
                            Exsql.Executesql(sqlStr);


                            if (prv_thischild > 0)
                            {
                                // Its descendants shift down by 1 plus this class's descendant
                                // count. 6 and 7 become 8 and 9, giving 5, 6, 7, 8, 9 with no
                                // gaps.
                                sqlStr = "update YX_ProductClass set YX_OrderID=YX_OrderID+ 1+" + thischild_Count + " where YX_ParentPath='" + prv_parentpath + "' or YX_ParentPath like '" + prv_parentpath + ",%'";

                                Exsql.Executesql(sqlStr);
                            }

                            // The sibling before the pair now points forward to this class. When
                            // prv_PrevID is 0 this matches only a row whose YX_ID is 0.
                            sqlStr = "update YX_ProductClass set YX_NextID=" + itemID + " where YX_ID=" + prv_PrevID;

                            Exsql.Executesql(sqlStr);


                            Exsql.Close();
                            Response.Write("<script>alert(\"操作成功！\");location.href=\"" + rPath + "\"</script>");
                            Response.End();
                            return;

                        }

                           //上一个操作和下一个操作 都不为0 的时候

                        else if (nxtID != 0 && prvID != 0)
                        {
                            // Middle of the chain. This is the same swap as the last-sibling case,
                            // plus the next sibling must be relinked.
                            sqlStr = "select * from YX_ProductClass where YX_ID=" + prvID;

                            DataSet ds_upPrev = db.Db_ds(sqlStr, "temp3");

                            int prv_thisID = Convert.ToInt16(ds_upPrev.Tables["temp3"].Rows[0]["YX_OrderID"]);
                            int prv_thischild = Convert.ToInt16(ds_upPrev.Tables["temp3"].Rows[0]["YX_Child"]);
                            int prv_PrevID = Convert.ToInt16(ds_upPrev.Tables["temp3"].Rows[0]["YX_PrevID"]);
                            int prv_NextID = Convert.ToInt16(ds_upPrev.Tables["temp3"].Rows[0]["YX_NextID"]);


                            string prv_parentpath = ds_upPrev.Tables["temp3"].Rows[0]["YX_ParentPath"].ToString() + "," + prvID.ToString();
                            ds_upPrev.Clear();

                            int prv_thischild_Count = 0;   

                            if (prv_thischild > 0)
                            {
                                sqlStr = "select count(*) from YX_ProductClass where YX_ParentPath='" + prv_parentpath + "' or YX_ParentPath like '" + prv_parentpath + ",%'";
                                DataSet ds_prv = db.Db_ds(sqlStr, "temp_prv");
                                prv_thischild_Count = Convert.ToInt16(ds_prv.Tables["temp_prv"].Rows[0][0]);
                                ds_prv.Clear();
                            }


                            sqlStr = "update YX_ProductClass set YX_OrderID=" + (thisID - 1 - prv_thischild_Count) +
                                                        ",YX_PrevID=" + prv_PrevID+
                                                        ",YX_NextID=" + prvID +
                                                        " where YX_ID=" + itemID;

                            Exsql.Executesql(sqlStr);

                            if (thischild > 0)
                            {
                                sqlStr = "update YX_ProductClass set YX_OrderID=YX_OrderID-1-" +prv_thischild_Count + " where YX_ParentPath='" + thisparentpath + "' or YX_ParentPath like '" + thisparentpath + ",%'";

                                Exsql.Executesql(sqlStr);
                            }

                            // Unlike the last-sibling case, the old previous sibling keeps a
                            // forward link, to this class's old next sibling.
                            sqlStr = "update YX_ProductClass set YX_OrderID=" + (prv_thisID + thischild_Count + 1) +
                                                     ",YX_PrevID=" + itemID +
                                                     ",YX_NextID=" + nxtID +
                                                     " where YX_ID=" + prvID;
                            Exsql.Executesql(sqlStr);


                            
                            if (prv_thischild > 0)
                            {
                                    sqlStr = "update YX_ProductClass set YX_OrderID=YX_OrderID+ 1+" + thischild_Count + " where YX_ParentPath='" + prv_parentpath + "' or YX_ParentPath like '" + prv_parentpath + ",%'";
                                    Exsql.Executesql(sqlStr);
                            }

                            sqlStr = "update YX_ProductClass set YX_NextID=" + itemID + " where YX_ID=" + prv_PrevID;

                            Exsql.Executesql(sqlStr);

                            // Closes the chain on the far side. The old next sibling now points
                            // back to the old previous sibling, giving prv_PrevID, this class,
                            // prvID, nxtID.
                            sqlStr = "update YX_ProductClass set YX_PrevID=" + prvID + " where YX_ID=" + nxtID;

                            Exsql.Executesql(sqlStr);


                            Exsql.Close();
                            Response.Write("<script>alert(\"操作成功！\");location.href=\"" + rPath + "\"</script>");
                            Response.End();
                            return;

                        }

                    }
                    else if (sType == "Down")
                    {
                        //===============================================
                        //下一个ID=0
                        if (nxtID == 0)
                        {
                            // Already the last sibling, so nothing changes and the success alert
                            // still shows. This is checked before prvID, so a lone class also ends
                            // here.
                            Exsql.Close();
                            Response.Write("<script>alert(\"操作成功！\");location.href=\"" + rPath + "\"</script>");
                            Response.End();
                            
                            return;
                        }
                            //=============================================
                            //上一个Id==0
                        else if (prvID == 0)
                        {
                            // First sibling with a next one. This reads the next sibling, whose
                            // block sits right after this class's block.
                            sqlStr = "select * from YX_ProductClass where YX_ID=" + nxtID;
                            DataSet ds_upPrev = db.Db_ds(sqlStr, "temp2");

                            int nxt_thisID = Convert.ToInt16(ds_upPrev.Tables["temp2"].Rows[0]["YX_OrderID"]);
                            int nxt_thischild = Convert.ToInt16(ds_upPrev.Tables["temp2"].Rows[0]["YX_Child"]);
                            int nxt_PrevID = Convert.ToInt16(ds_upPrev.Tables["temp2"].Rows[0]["YX_PrevID"]);
                            int nxt_NextID = Convert.ToInt16(ds_upPrev.Tables["temp2"].Rows[0]["YX_NextID"]);


                            string nxt_parentpath = ds_upPrev.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + nxtID.ToString();

                            int nxt_thischild_Count = 0;
                            if (nxt_thischild > 0)
                            {
                                sqlStr = "select count(*) from YX_ProductClass where YX_ParentPath='" + nxt_parentpath + "' or YX_ParentPath like '" + nxt_parentpath + ",%'";
                                DataSet ds_prv = db.Db_ds(sqlStr, "temp3");
                                nxt_thischild_Count = Convert.ToInt16(ds_prv.Tables["temp3"].Rows[0][0]);
                            }
                           

                            // These updates run through one reused command object on Exsql.con
                            // rather than Executesql. Only the command text changes between
                            // executions.
                            System.Data.SqlClient.SqlCommand mycmd = new SqlCommand();

                            // This class goes after the next sibling's block. Example: this at 3
                            // with 1 descendant (4), next at 5 with 2 descendants (6, 7), so 3+1+2
                            // gives 6. It inherits the next sibling's forward link.
                            sqlStr = "update YX_ProductClass set YX_OrderID=" + (thisID + 1 + nxt_thischild_Count) + ",YX_PrevID=" + nxtID + ",YX_NextID=" + nxt_NextID + " where YX_ID=" + itemID;

                            mycmd.CommandText = sqlStr;

                            mycmd.Connection = Exsql.con;

                            mycmd.ExecuteNonQuery();

                            
                            //更改两个类下的项目的OrderID
                            if (thischild > 0)
                            {
                                // This class's descendants shift by the same 1 plus the next
                                // sibling's descendant count, so 4 becomes 7.
                                sqlStr = "update YX_ProductClass set YX_OrderID=YX_OrderID+1+" + nxt_thischild_Count + " where YX_ParentPath='" + thisparentpath + "' or YX_ParentPath like '" + thisparentpath + ",%'";

                               
                                mycmd.CommandText = sqlStr;

                                mycmd.Connection = Exsql.con;

                                mycmd.ExecuteNonQuery();
                                
                            }



                            // The next sibling takes the front, so 5-1-1 gives 3. With PrevID 0 it
                            // is now the first sibling.
                            sqlStr = "update YX_ProductClass set YX_OrderID=" + (nxt_thisID - thischild_Count - 1) + ",YX_PrevID=0,YX_NextID=" + itemID + " where YX_ID=" + nxtID;

                            mycmd.CommandText = sqlStr;

                            mycmd.Connection = Exsql.con;

                            mycmd.ExecuteNonQuery();

                            if (nxt_thischild > 0)
                            {
                                // Its descendants shift up by 1 plus this class's descendant
                                // count. 6 and 7 become 4 and 5, giving 3, 4, 5, 6, 7.
                                sqlStr = "update YX_ProductClass set YX_OrderID=YX_OrderID- 1-" + thischild_Count + " where YX_ParentPath='" + nxt_parentpath + "' or YX_ParentPath like '" + nxt_parentpath + ",%'";

                               
                                mycmd.CommandText = sqlStr;

                                mycmd.Connection = Exsql.con;

                                mycmd.ExecuteNonQuery();
                            }

                            
                            // The sibling after the pair now points back to this class. When
                            // nxt_NextID is 0 this matches only a row whose YX_ID is 0.
                            sqlStr = "update YX_ProductClass set YX_PrevID=" + itemID + " where YX_ID=" + nxt_NextID;

                            mycmd.CommandText = sqlStr;

                            mycmd.Connection = Exsql.con;

                            mycmd.ExecuteNonQuery();


                            Exsql.Close();
                            Response.Write("<script>alert(\"操作成功！\");location.href=\"" + rPath + "\"</script>");
                            Response.End();
                            return;

                        }
                            //上一个操作和下一个操作 都不为0 的时候
                        else if (nxtID != 0 && prvID != 0)
                        {
                            // Middle of the chain moving down. The order arithmetic is the same as
                            // in the first-sibling case, and the previous sibling is relinked too.
                            sqlStr = "select * from YX_ProductClass where YX_ID=" + nxtID;

                            DataSet ds_upPrev = db.Db_ds(sqlStr, "temp2");

                            int nxt_thisID = Convert.ToInt16(ds_upPrev.Tables["temp2"].Rows[0]["YX_OrderID"]);
                            int nxt_thischild = Convert.ToInt16(ds_upPrev.Tables["temp2"].Rows[0]["YX_Child"]);
                            int nxt_PrevID = Convert.ToInt16(ds_upPrev.Tables["temp2"].Rows[0]["YX_PrevID"]);
                            int nxt_NextID = Convert.ToInt16(ds_upPrev.Tables["temp2"].Rows[0]["YX_NextID"]);


                            string nxt_parentpath = ds_upPrev.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + nxtID.ToString();
                            ds_upPrev.Clear();

                            int nxt_thischild_Count = 0;
                            if (nxt_thischild > 0)
                            {
                                sqlStr = "select count(*) from YX_ProductClass where YX_ParentPath='" + nxt_parentpath + "' or YX_ParentPath like '" + nxt_parentpath + ",%'";
                                DataSet ds_nxt = db.Db_ds(sqlStr, "temp3");
                                nxt_thischild_Count = Convert.ToInt16(ds_nxt.Tables["temp3"].Rows[0][0]);
                                ds_nxt.Clear();
                            }


                            System.Data.SqlClient.SqlCommand mycmd = new SqlCommand();

                            sqlStr = "update YX_ProductClass set YX_OrderID=" + (thisID + 1 + nxt_thischild_Count) + ",YX_PrevID=" + nxtID + ",YX_NextID=" + nxt_NextID + " where YX_ID=" + itemID;

                            mycmd.CommandText = sqlStr;

                            mycmd.Connection = Exsql.con;

                            mycmd.ExecuteNonQuery();


                            //更改两个类下的项目的OrderID
                            if (thischild > 0)
                            {
                                sqlStr = "update YX_ProductClass set YX_OrderID=YX_OrderID+1+" + nxt_thischild_Count + " where YX_ParentPath='" + thisparentpath + "' or YX_ParentPath like '" + thisparentpath + ",%'";


                                mycmd.CommandText = sqlStr;

                                mycmd.Connection = Exsql.con;

                                mycmd.ExecuteNonQuery();

                            }

                            // The next sibling takes over this class's old previous link instead
                            // of 0.
                            sqlStr = "update YX_ProductClass set YX_OrderID=" + (nxt_thisID - thischild_Count - 1) + ",YX_PrevID=" + prvID + ",YX_NextID=" + itemID + " where YX_ID=" + nxtID;

                            mycmd.CommandText = sqlStr;

                            mycmd.Connection = Exsql.con;

                            mycmd.ExecuteNonQuery();

                            if (nxt_thischild > 0)
                            {
                                sqlStr = "update YX_ProductClass set YX_OrderID=YX_OrderID- 1-" + thischild_Count + " where YX_ParentPath='" + nxt_parentpath + "' or YX_ParentPath like '" + nxt_parentpath + ",%'";

                                mycmd.CommandText = sqlStr;

                                mycmd.Connection = Exsql.con;

                                mycmd.ExecuteNonQuery();
                            }

                            // The old previous sibling now points forward to the class that moved
                            // in front, giving prvID, nxtID, this class, nxt_NextID.
                            sqlStr = "update YX_ProductClass set YX_NextID=" + nxtID + " where YX_ID=" + prvID;

                            mycmd.CommandText = sqlStr;

                            mycmd.Connection = Exsql.con;

                            mycmd.ExecuteNonQuery();

                            sqlStr = "update YX_ProductClass set YX_PrevID=" + itemID + " where YX_ID=" + nxt_NextID;

                            mycmd.CommandText = sqlStr;

                            mycmd.Connection = Exsql.con;

                            mycmd.ExecuteNonQuery();

                            Exsql.Close();
                            Response.Write("<script>alert(\"操作成功！\");location.href=\"" + rPath + "\"</script>");
                            Response.End();
                            
                            return;

                        }


                    }    





           

        }
        // Reached only when the YX_MID check fails or Dic is neither Up nor Down. Every branch
        // that moves a class closes the connection and ends the request itself.
        Exsql.Close();



    }
}
