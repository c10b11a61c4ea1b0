/*
 * Moves a product class, together with every class under it, to a new parent or to the top level.
 * The table keeps, for each class, its parent id, its comma-separated ancestor path, its depth,
 * its top-level root id, its direct-child count, one table-wide display order, and links to its
 * previous and next sibling. The moved class id comes from the query string into YX_ID and a
 * hidden field. ss1 renders the list whose posted value, classroot2, names the new parent, with 0
 * meaning top level; ss shows the tree with the moved class selected. Button1_Click checks the
 * move, unlinks the class from its siblings, then rewrites the subtree's paths, depths, roots and
 * orders while shifting other rows' orders.
 */
using System;
using System.Data.SqlClient;
using ChangeHope;
using System.Data;
using System.Data.OleDb;
public partial class Admin_YX_Product_Move_Class : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    /// <summary>
    /// Runs when the page object is built, before any event. A missing YX_MID gives 0, and text
    /// that is not a number or lies outside the Int16 range throws.
    /// </summary>
    private int YX_ID = Convert.ToInt16(System.Web.HttpContext.Current.Request["YX_MID"]);
    protected void Page_Load(object sender, EventArgs e)
    {
        // Set on every request, postbacks included; Button1_Click reads the moved class id back
        // from this field.
        HiddenField1.Value = YX_ID.ToString();
    }
    /// <summary>
    /// Reads both rows first and refuses four kinds of move before writing anything: onto itself,
    /// under one of its own descendants, within its own top-level tree, or of a top-level class to
    /// the top level.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Request looks at form and query values; without a chosen target the else branch asks for
        // one.
        if (Request["classroot2"] != null)
        {
            // Names ending in R hold the target parent's values and names ending in R1 the moved
            // class's. ChildR ends up as the order number just before the place where the moved
            // class goes.
            int ChildR = 0; int ChildNumR = 0; int YX_OrderIDR = 0; int DePathR = 0; int x;
            // The target comes from the list rendered by ss1, where 0 means top level; Root_ID is
            // the class being moved.
            int Next_Rootid = Convert.ToInt16(Request["classroot2"]);
            int Root_ID = Convert.ToInt16(HiddenField1.Value);


            string ParentPathR = ""; int NewPrevIDR = 0; int Rootid1R = 0; int ParentIDR1 = 0; int Child1R = 0;
            string ParentPathR1 = ""; int DePathR1 = 0; int YX_OrderIDR1 = 0; int Rootid1R1 = 0; int PrevID1R1 = 0; int NextIDR1 = 0;
            // Response.End stops the request, so nothing after a refusal runs.
            if (Next_Rootid == Root_ID)
            {
                ChangeHope.ChangeHope_fc.Show_Msg("不能把栏目移动到本身");
                Response.End();
            }
            Exsql.Open();
            ChangHope_DB db = new ChangHope_DB();
            SqlDataReader mydr;
            // Target row. When none matches, as for target 0 unless a class has id 0, these values
            // stay 0, which lets a move to the top level pass the same-tree check below.
            mydr = Exsql.Re_dr("select * from YX_ProductClass where YX_ID=" + Next_Rootid);
            if (mydr.Read())
            {
                ParentPathR = mydr["YX_ParentPath"].ToString(); DePathR = Convert.ToInt16(mydr["YX_DePath"]);
                Rootid1R = Convert.ToInt16(mydr["YX_RootID"]); ChildNumR = Convert.ToInt16(mydr["YX_Child"]); YX_OrderIDR = Convert.ToInt16(mydr["YX_OrderID"]);
            }
            mydr.Close();
            // The moved class's own row: its parent, path, depth, root, child count, order and
            // sibling links.
            mydr = Exsql.Re_dr("select * from YX_ProductClass where YX_ID=" + Root_ID);
            if (mydr.Read())
            {
                ParentIDR1 = Convert.ToInt16(mydr["YX_ParentID"]); ParentPathR1 = mydr["YX_ParentPath"].ToString(); DePathR1 = Convert.ToInt16(mydr["YX_DePath"]);
                Rootid1R1 = Convert.ToInt16(mydr["YX_RootID"]); Child1R = Convert.ToInt16(mydr["YX_Child"]); YX_OrderIDR1 = Convert.ToInt16(mydr["YX_OrderID"]);
                PrevID1R1 = Convert.ToInt16(mydr["YX_PrevID"]); NextIDR1 = Convert.ToInt16(mydr["YX_NextID"]);
            }
            mydr.Close();

            string ut;
            SqlDataReader mydr2;
            // A match means the chosen parent sits under the class being moved. For example, with
            // ParentPathR1 "0,3" and Root_ID 7, this matches the path "0,3,7" and paths that start
            // "0,3,7,", not those of ids 70–79.
            ut = "select YX_ID From YX_ProductClass where (YX_ParentPath='" + ParentPathR1 + "," + Root_ID + "' or YX_ParentPath like '" + ParentPathR1 + "," + Root_ID + ",%') and YX_ID=" + Next_Rootid;
            mydr2 = Exsql.Re_dr(ut);
            // A row back means the target is one of the moved class's descendants, so the move
            // would put the class under itself.
            if (mydr2.Read())
            {
                Exsql.Close();
                ChangeHope.ChangeHope_fc.Show_Msg("您不能指定该分类的下属分类作为所属分类");
                Response.End();
            }
            mydr2.Close();
            // Classes sharing a YX_RootID sit in one top-level tree, so this refuses any target in
            // the moved class's own tree, its current parent included. A target of 0 has root 0
            // from the defaults above.
            if (Rootid1R1 == Rootid1R)
            {
                Exsql.Close();
                ChangeHope.ChangeHope_fc.Show_Msg("不能把栏目移动到自身分类");
                Response.End();
            }
            // A class whose parent is 0 is already at the top level.
            if (Next_Rootid == 0 && ParentIDR1 == 0)
            {
                Exsql.Close();
                ChangeHope.ChangeHope_fc.Show_Msg("不允许一级分类移动到一级分类"); Response.End();
            }
            ut = "select Max(YX_RootID) from YX_ProductClass";
            Exsql.YX_Execint(ut);
            // These two updates take the moved class out of its sibling chain by linking its
            // previous and next siblings to each other. This happens before either branch runs,
            // after every refusal above.
            ut = "update YX_ProductClass set YX_NextID=" + NextIDR1 + " where YX_ID=" + PrevID1R1;
            Exsql.Executesql(ut);
            ut = "update YX_ProductClass set YX_PrevID=" + PrevID1R1 + " where YX_ID=" + NextIDR1;
            Exsql.Executesql(ut);
            // The moved class becomes a top-level class with itself as root, placed after every
            // existing row in the order, with its descendants following it.
            if (Next_Rootid == 0)
            {
                x = 0;
                // x counts the descendants: rows whose path is, or starts with, the moved class's
                // path plus its id.
                ut = "select count(*) From YX_ProductClass where YX_ParentPath='" + ParentPathR1 + "," + Root_ID + "' or YX_ParentPath like '" + ParentPathR1 + "," + Root_ID + ",%'";
                x = Exsql.YX_Execint(ut);
                // ChildR is the largest order in the whole table, so the moved class gets ChildR +
                // 1 and its descendants follow from ChildR + 2.
                ut = "select Max(YX_OrderID) from YX_ProductClass"; ChildR = Exsql.YX_Execint(ut);
                // The top-level class with the highest order is the last top-level sibling. It
                // links forward to the moved class and becomes its previous sibling; with no such
                // row, nextid stays 0.
                ut = "select max(YX_OrderID) from YX_ProductClass where YX_ParentID=0";
                int yxmax = Exsql.YX_Execint(ut);
                int nextid = 0;
                ut = "select YX_ID,YX_NextID from YX_ProductClass where YX_ParentID=0 and YX_OrderID=" + yxmax;
                SqlDataReader mydr22 = Exsql.Re_dr(ut);
                if (mydr22.Read())
                {
                    nextid = Convert.ToInt16(mydr22["YX_ID"]);
                }
                mydr22.Close();
                ut = "update YX_ProductClass set YX_NextID=" + Root_ID + " where YX_ID=" + nextid;
                Exsql.Executesql(ut);
                // The moved class becomes its own root at depth 0 with path "0", and it is now the
                // last top-level sibling.
                ut = "update YX_ProductClass set YX_DePath=0,YX_RootID=" + Root_ID + ",YX_OrderID=" + (ChildR + 1) + ",YX_parentid=0,YX_ParentPath='0',YX_PrevID=" + nextid + ",YX_NextID=0 where YX_ID=" + Root_ID;
                Exsql.Executesql(ut);
                if (Child1R > 0)
                {
                    // Listed by order so the descendants keep their relative order after
                    // renumbering. j is raised before use, so the first descendant gets ChildR +
                    // 2.
                    ut = "select * From YX_ProductClass where YX_ParentPath='" + ParentPathR1 + "," + Root_ID + "' or YX_ParentPath like '" + ParentPathR1 + "," + Root_ID + ",%' order by YX_OrderID,YX_RootID";
                    int j = 1;
                    SqlDataAdapter myda = new SqlDataAdapter(ut, Exsql.con);
                    DataSet myds = new DataSet();
                    myda.Fill(myds, "tab4");
                    DataTable mydt = myds.Tables["tab4"];
                    for (int i = 0; i < mydt.Rows.Count; i++)
                    {
                        j = j + 1;
                        DataRow mydr3 = mydt.Rows[i];
                        string parents = ParentPathR1 + ",";
                        // Example: with ParentPathR1 "0,3", moved class 7 and a path "0,3,7,9",
                        // removing "0,3," leaves "7,9", which becomes "0,7,9". The depth drops by
                        // the moved class's old depth.
                        string newparentpath = "0," + mydr3["YX_ParentPath"].ToString().Replace(parents, "");
                        ut = "update YX_ProductClass set YX_DePath=YX_DePath-" + DePathR1 + ",YX_OrderID=" + (ChildR + j) + ",YX_RootID=" + Root_ID + ",YX_ParentPath='" + newparentpath + "' where YX_ID=" + Convert.ToInt16(mydr3["YX_ID"]);
                        Exsql.Executesql(ut);
                    }
                }
                // The old parent loses one direct child.
                ut = "update YX_ProductClass set YX_Child=YX_Child-1 where YX_ID=" + ParentIDR1; //根据YX_ID更新YX_Child
                Exsql.Executesql(ut);
                // Closes the gap and pulls the moved block back. Example: orders run 1 to 10, the
                // moved class is at 5 with x = 2 descendants at 6 and 7, and ChildR = 10, so the
                // block was renumbered 11 to 13. Every order above 7 then drops by 3, so 8 to 10
                // become 5 to 7 and 11 to 13 become 8 to 10.
                ut = "Update YX_ProductClass set YX_OrderID=YX_OrderID-" + (x + 1) + " where YX_OrderID>" + (YX_OrderIDR1 + x);
                Exsql.Executesql(ut);
            }
            else
            {
                // The moved class has a parent, so its subtree is found by path.
                if (ParentIDR1 > 0)
                {
                    int ChildNOneR = 0;
                    ut = "select count(*) From YX_ProductClass where YX_ParentPath='" + ParentPathR1 + "," + Root_ID + "' or YX_ParentPath like '" + ParentPathR1 + "," + Root_ID + ",%'";
                    // ChildNOneR counts the descendants; the block being moved is this count plus
                    // one.
                    ChildNOneR = Exsql.YX_Execint(ut);
                    // When the target already has children, the moved class goes after them, and
                    // ChildR starts at the order of the target's last direct child.
                    if (ChildNumR > 0)
                    {
                        if (ChildNumR != 0)
                        {
                            ut = " select Max(YX_OrderID) From YX_ProductClass where YX_ParentID=" + Next_Rootid;
                            ChildR = Exsql.YX_Execint(ut);
                        }
                        else
                        {
                            ChildR = YX_OrderIDR;
                        }
                        // That last child links forward to the moved class and becomes its
                        // previous sibling.
                        ut = "select YX_ID,YX_NextID From YX_ProductClass where YX_ParentID=" + Next_Rootid + " and YX_OrderID=" + ChildR;
                        SqlDataAdapter myda2 = new SqlDataAdapter(ut, Exsql.con);
                        DataSet myds2 = new DataSet();
                        myda2.Fill(myds2, "tab6");
                        DataTable mydt2 = myds2.Tables["tab6"];
                        if (mydt2.Rows.Count > 0)
                        {
                            DataRow mydr5 = mydt2.Rows[0];
                            NewPrevIDR = Convert.ToInt16(mydr5["YX_ID"]);
                            ut = "Update YX_ProductClass set YX_NextID=" + Root_ID + " where YX_ID=" + Convert.ToInt16(mydr5["YX_ID"]);
                            Exsql.Executesql(ut);
                        }

                        int childmax = 0;
                        // The last direct child may have descendants of its own that come after it
                        // in order. ChildR is therefore raised to the highest order anywhere under
                        // the target, so the moved block lands after the target's whole subtree.
                        ut = "select Max(YX_OrderID) From YX_ProductClass where YX_ParentPath='" + ParentPathR + "," + Next_Rootid + "' or YX_ParentPath like '" + ParentPathR + "," + Next_Rootid + ",%'";
                        childmax = Exsql.YX_Execint(ut);
                        if (childmax > ChildR)
                        {
                            ChildR = childmax;
                        }

                    }
                    else
                    {
                        // With no children, the moved class goes right after the target and has no
                        // previous sibling.
                        NewPrevIDR = 0;
                        ChildR = YX_OrderIDR;
                    }
                    int max1 = 0;
                    // max1 is the highest order in the target's top-level tree.
                    ut = "select max(YX_OrderID) From YX_ProductClass where YX_RootID=" + Rootid1R;
                    max1 = Exsql.YX_Execint(ut);
                    // Rows shift up by the block size to open room. If the moved class came before
                    // the target, every row past the target's tree shifts. Otherwise only the rows
                    // between the end of the target's tree and the moved class's old order shift.
                    if (YX_OrderIDR1 < YX_OrderIDR)
                    {
                        ut = "Update YX_ProductClass set YX_OrderID=YX_OrderID+" + (ChildNOneR + 1) + " where YX_OrderID>" + max1;
                    }
                    else
                    {
                        ut = "Update YX_ProductClass set YX_OrderID=YX_OrderID+" + (ChildNOneR + 1) + " where YX_OrderID>" + max1 + " and YX_OrderID<" + YX_OrderIDR1;
                    }
                    Exsql.YX_ExecSql(ut);

                    // Within the target's tree, rows after the insertion point also shift up by
                    // the block size, leaving ChildR + 1 onward free.
                    ut = "update YX_ProductClass set YX_OrderID=YX_OrderID+" + (ChildNOneR + 1) + " where YX_RootID=" + Rootid1R + " and YX_OrderID>" + ChildR;
                    Exsql.YX_ExecSql(ut);

                    // The moved class takes order ChildR + 1, depth one more than the target, the
                    // target's root, and a path made of the target's path plus the target's id.
                    ut = "update YX_ProductClass set YX_DePath=" + (DePathR + 1) + ",YX_OrderID=" + (ChildR + 1) + ",YX_RootID=" + Rootid1R + ",YX_ParentID=" + Next_Rootid + ",YX_ParentPath='" + ParentPathR + "," + Next_Rootid + "',YX_PrevID=" + NewPrevIDR + ",YX_NextID=0 where YX_ID=" + Root_ID;
                    Exsql.YX_ExecSql(ut);

                    // The descendants' paths still begin with the old prefix here, because only
                    // the moved class's row has had its path changed so far. Listed by order, they
                    // are renumbered from ChildR + 2.
                    ut = "select * From YX_ProductClass where YX_ParentPath='" + ParentPathR1 + "," + Root_ID + "' or YX_ParentPath like '" + ParentPathR1 + "," + Root_ID + ",%' order by YX_OrderID,YX_RootID";
                    SqlDataAdapter myda3 = new SqlDataAdapter(ut, Exsql.con);
                    DataSet myds3 = new DataSet();
                    myda3.Fill(myds3, "tab7"); DataTable mydt3 = myds3.Tables["tab7"];
                    int j = 1;
                    string newpath = ParentPathR1;
                    for (int i = 0; i < mydt3.Rows.Count; i++)
                    {
                        DataRow mydr9 = mydt3.Rows[i];
                        j = j + 1;
                        // The old parent path, which every row here starts with, gives way to the
                        // new parent's path; only that leading part is cut.
                        string newparentpath2 = ParentPathR + "," + Next_Rootid + mydr9["YX_ParentPath"].ToString().Substring(newpath.Length);
                        // Example: ParentPathR1 "0,3", target 12 with ParentPathR "0,5" at depth
                        // 1, and a descendant path "0,3,7,9". Cutting the first 3 characters
                        // leaves ",7,9", giving "0,5,12,7,9". With the moved class at depth 1, the
                        // depth changes by -(1 - 1 - 1), which is +1.
                        ut = "update YX_ProductClass set YX_DePath=YX_DePath-(" + (DePathR1 - DePathR - 1) + "),YX_OrderID=" + (ChildR + j) + ",YX_RootID=" + Rootid1R + ",YX_ParentPath='" + newparentpath2 + "' where YX_ID=" + Convert.ToInt16(mydr9["YX_ID"]);
                        Exsql.YX_ExecSql(ut);
                    }
                    // The old parent loses a direct child and the target gains one.
                    ut = "update YX_ProductClass set YX_Child=YX_Child-1 where YX_ID=" + ParentIDR1;
                    Exsql.YX_ExecSql(ut);
                    ut = "update YX_ProductClass set YX_Child=YX_Child+1 where YX_ID=" + Next_Rootid;
                    Exsql.YX_ExecSql(ut);

                    // When the moved class came before the target, its old block left a gap
                    // starting at its old order, so every order from there up drops by the block
                    // size.
                    if (YX_OrderIDR1 < YX_OrderIDR)
                    {
                        ut = "Update YX_ProductClass set YX_OrderID=YX_OrderID-" + (ChildNOneR + 1) + " where YX_OrderID>" + (YX_OrderIDR1 - 1);
                        Exsql.YX_ExecSql(ut);
                    }
                }
                else
                {
                    // Here the moved class is top level, so its subtree is every row sharing its
                    // root id.
                    int ChildNOneR = 0;
                    // The count includes the moved class whenever its YX_RootID is its own id, as
                    // the move to the top level sets. That is why the shifts below use ChildNOneR
                    // without adding one.
                    ut = "select count(*) From YX_ProductClass where YX_RootID=" + Root_ID;
                    ChildNOneR = Exsql.YX_Execint(ut);
                    if (ChildNumR > 0)
                    {
                        // Same placement rule as the branch above: after the target's last direct
                        // child, or right after the target when it has none.
                        ut = "select Max(YX_OrderID) From YX_ProductClass where YX_ParentID=" + Next_Rootid;
                        ChildR = Convert.ToInt16(Exsql.YX_Execint(ut));

                        ut = "select YX_ID,YX_NextID From YX_ProductClass where YX_ParentID=" + Next_Rootid + " and YX_OrderID=" + ChildR;
                        SqlDataAdapter myda4 = new SqlDataAdapter(ut, Exsql.con);
                        DataSet myds4 = new DataSet();
                        myda4.Fill(myds4, "tab6");
                        DataTable mydt4 = myds4.Tables["tab6"];
                        if (mydt4.Rows.Count > 0)
                        {
                            DataRow mydr11 = mydt4.Rows[0];
                            NewPrevIDR = Convert.ToInt16(mydr11["YX_ID"]);
                            ut = "Update YX_ProductClass set YX_NextID=" + Root_ID + " where YX_ID=" + Convert.ToInt16(mydr11["YX_ID"]);
                            Exsql.YX_ExecSql(ut);
                        }

                        int childmax = 0;
                        ut = "select Max(YX_OrderID) From YX_ProductClass where YX_ParentPath='" + ParentPathR + "," + Next_Rootid + "' or YX_ParentPath like '" + ParentPathR + "," + Next_Rootid + ",%'";
                        childmax = Exsql.YX_Execint(ut);
                        if (childmax > ChildR)
                        {
                            ChildR = childmax;
                        }

                    }
                    else
                    {
                        NewPrevIDR = 0;
                        ChildR = YX_OrderIDR;
                    }
                    int max1 = 0;
                    ut = "select max(YX_OrderID) From YX_ProductClass where YX_RootID=" + Rootid1R;
                    max1 = Exsql.YX_Execint(ut);
                    if (YX_OrderIDR1 < YX_OrderIDR)
                    {
                        ut = "Update YX_ProductClass set YX_OrderID=YX_OrderID+" + ChildNOneR + " where YX_OrderID>" + max1;
                    }
                    else
                    {
                        ut = "Update YX_ProductClass set YX_OrderID=YX_OrderID+" + ChildNOneR + " where YX_OrderID>" + max1 + " and YX_OrderID<" + YX_OrderIDR1;
                    }
                    Exsql.YX_ExecSql(ut);
                    ut = "update YX_ProductClass set YX_OrderID=YX_OrderID+" + ChildNOneR + " where YX_RootID=" + Rootid1R + " and YX_OrderID>" + ChildR;
                    Exsql.YX_ExecSql(ut);

                    // Only the sibling links are set here; the loop below sets everything else,
                    // the moved class included.
                    ut = "update YX_ProductClass set YX_PrevID=" + NewPrevIDR + ",YX_NextID=0 where YX_ID=" + Root_ID;
                    Exsql.YX_ExecSql(ut);
                    // The whole old tree, listed by order. j counts every row, the moved class
                    // included, so when the moved class comes first its descendants get ChildR + 2
                    // onward.
                    ut = "select * From YX_ProductClass where YX_RootID=" + Root_ID + " order by YX_OrderID,YX_RootID";
                    SqlDataAdapter myda5 = new SqlDataAdapter(ut, Exsql.con);
                    DataSet myds5 = new DataSet();
                    myda5.Fill(myds5, "tab8");
                    DataTable mydt5 = myds5.Tables["tab8"];
                    int j = 0;

                    for (int i = 0; i < mydt5.Rows.Count; i++)
                    {
                        DataRow mydr20 = mydt5.Rows[i];
                        j = j + 1;
                        string newparentpath = "";
                        // The row with parent 0 is the moved class itself; its depth goes from 0
                        // to the target's depth plus one.
                        if (Convert.ToInt16(mydr20["YX_ParentID"]) == 0)
                        {
                            newparentpath = ParentPathR + "," + Next_Rootid;
                            ut = "update YX_ProductClass set YX_DePath=YX_DePath+" + (DePathR + 1) + ",YX_OrderID=" + (ChildR + 1) + ",YX_RootID=" + Rootid1R + ",YX_ParentPath='" + newparentpath + "',YX_ParentID=" + Next_Rootid + " where YX_ID=" + Convert.ToInt16(mydr20["YX_ID"]);
                            Exsql.YX_ExecSql(ut);
                        }
                        else
                        {
                            // Only the leading "0," of the path is dropped, not one inside an id
                            // such as "10,".
                            newparentpath = ParentPathR + "," + Next_Rootid + "," + mydr20["YX_ParentPath"].ToString().Substring(2);
                            // Example: path "0,7,9" becomes "0,5,12,7,9" for a target 12 with path
                            // "0,5". DePathR1 is 0 here, so the depth grows by the target's depth
                            // plus one.
                            ut = "update YX_ProductClass set YX_DePath=YX_DePath-(" + (DePathR1 - DePathR - 1) + "),YX_OrderID=" + (ChildR + j) + ",YX_RootID=" + Rootid1R + ",YX_ParentPath='" + newparentpath + "' where YX_ID=" + Convert.ToInt16(mydr20["YX_ID"]);
                            Exsql.YX_ExecSql(ut);
                        }

                    }
                    // The target gains a direct child; a top-level class has no old parent to
                    // decrement.
                    ut = "update YX_ProductClass set YX_Child=YX_Child+1 where YX_ID=" + Next_Rootid;
                    Exsql.YX_ExecSql(ut);
                    // Closes the gap left at the old position when the moved tree came before the
                    // target.
                    if (YX_OrderIDR1 < YX_OrderIDR)
                    {
                        ut = "Update YX_ProductClass set YX_OrderID=YX_OrderID-" + ChildNOneR + " where YX_OrderID>" + (YX_OrderIDR1 - 1);
                        Exsql.YX_ExecSql(ut);
                    }
                }
            }
            Exsql.Close();
            ChangeHope.ChangeHope_fc.Show_Msg("操作成功！", "YX_AddClass.aspx?YX_SF=Manage");
        }
        else
        {
            ChangeHope.ChangeHope_fc.Show_Msg("请选择移动到的分类");
        }
    }
    /// <summary>
    /// Renders the whole class tree as a disabled list box with the moved class selected, listing
    /// rows by YX_OrderID, which Button1_Click keeps so descendants follow their class. Closing the
    /// reader also closes the connection. Top-level names get one space. Deeper names get six
    /// spaces per depth level plus six more, a bar, and one dash per level; for example, depth 2
    /// gives 18 spaces, "|" and two dashes.
    /// </summary>
    public string ss()
    {
        Exsql.Open();
        string sqlstr = "select * from YX_productClass order by YX_OrderID,YX_RootID asc";
        SqlCommand cmd = new SqlCommand(sqlstr, Exsql.con);
        SqlDataReader mydr = cmd.ExecuteReader(CommandBehavior.CloseConnection);

        string Show_str = "";
        Show_str = "<select id=classroot1 name=classroot1 runat=server style='width:280px' size=30 disabled>";
        while (mydr.Read())
        {

            string shikongge = null;
            string shikongge1 = "";
            if (Convert.ToInt16(mydr["YX_ID"]) == YX_ID)
            {
                Show_str = Show_str + "<option value=" + mydr["YX_ID"].ToString() + "  selected=selected >";
            }
            else
            {
                Show_str = Show_str + "<option value=" + mydr["YX_ID"].ToString() + ">";
            }
            if (Convert.ToInt16(mydr["YX_ParentID"]) == 0)
            {
                Show_str = Show_str + "&nbsp;" + mydr["YX_ClassName"].ToString();
            }
            else
            {
                for (int j = Convert.ToInt16(mydr["YX_DePath"]), i = 0; i < j; i++)
                {
                    shikongge += "—";
                    shikongge1 += "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
                }
                Show_str = Show_str + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + shikongge1 + "|" + shikongge + mydr["YX_ClassName"].ToString();
            }
            Show_str += "</option>";
        }
        mydr.Close();
        Show_str += "</select>";
        return Show_str;
    }

    /// <summary>
    /// Renders the list named classroot2, the form field Button1_Click reads. Its first option,
    /// value 0, stands for the top level. Deeper names are indented by two spaces per depth level
    /// and marked with "├".
    /// </summary>
    public string ss1()
    {
        Exsql.Open();
        string sqlstr = "select * from YX_productClass order by YX_OrderID,YX_RootID asc";
        SqlCommand cmd = new SqlCommand(sqlstr, Exsql.con);
        SqlDataReader mydr = cmd.ExecuteReader(CommandBehavior.CloseConnection);

        string Show_str = "";
        Show_str = "<select id=classroot2 name=classroot2 runat=server style='width:280px' size=30>";
        Show_str += "<option value=0>一级分类</option>";
        while (mydr.Read())
        {

            string shikongge = null;
            Show_str = Show_str + "<option value=" + mydr["YX_ID"].ToString() + ">";
            if (Convert.ToInt16(mydr["YX_ParentID"]) == 0)
            {
                Show_str = Show_str + "&nbsp;" + mydr["YX_ClassName"].ToString();
            }
            else
            {
                for (int j = Convert.ToInt16(mydr["YX_DePath"]), i = 0; i < j; i++)
                {
                    shikongge += "&nbsp;&nbsp;";
                }
                Show_str = Show_str + shikongge + "├" + mydr["YX_ClassName"].ToString();
            }
            Show_str += "</option>";
        }
        mydr.Close();
        Show_str += "</select>";
        return Show_str;
    }

    /// <summary>
    /// Splits on commas: "0,3,7" gives "0", "3" and "7", and an empty string gives one empty
    /// element.
    /// </summary>
    private string[] Str_Spile(string str)
    {
        string SpileStr = str;

        string[] StrAry;
        char[] Spiles = { ',' };
        StrAry = SpileStr.Split(Spiles);
        return StrAry;
    }
    
}
