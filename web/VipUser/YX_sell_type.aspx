<%@ Page Language="C#" Inherits="VipUser_YX_sell_type" %>
<%@ Register Src="../Check_user.ascx" TagName="Check_user" TagPrefix="uc1" %>
<%@ Register Src="Shopclass.ascx" TagName="Shopclass" TagPrefix="uc2" %>
<html>
<head><title>发布商品</title></head>
<body>
<uc1:Check_user ID="top_vip1" runat="server" />
<form id="form1" runat="server" enctype="multipart/form-data">
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:Panel ID="selectype" runat="server" Visible="false">
<h3>第一步：选择商品分类</h3>
<%= ss() %>
<select style="width:180px;" size="14" id="DropDownList2" name="DropDownList2" onchange="load(this.value,'select1',2)"></select>
<select style="width:180px;" size="14" id="select1" name="select1" onchange="load(this.value,'select2',3)"></select>
<select style="width:180px;" size="14" id="select2" name="select2"></select>
<asp:SqlDataSource ID="subclasses" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>"
    SelectCommand="select YX_ID,YX_ParentID,YX_ClassName from YX_ProductClass where YX_ParentID<>0 order by YX_RootID,YX_OrderID" />
<script type="text/javascript">
// 子分类 [编号, 上级编号, 名称]：选中第 level 级的分类 id 后，把它的子分类填入列表 name，并清空其后各级列表
var subclasses = [<asp:Repeater runat="server" DataSourceID="subclasses"><ItemTemplate>[<%# Eval("YX_ID") %>,<%# Eval("YX_ParentID") %>,"<%# HttpUtility.JavaScriptStringEncode(Eval("YX_ClassName").ToString()) %>"],</ItemTemplate></asp:Repeater>];
var lists = ["classroot", "DropDownList2", "select1", "select2"];
function load(id, name, level) {
    for (var i = level; i < lists.length; i++) document.getElementById(lists[i]).options.length = 0;
    var list = document.getElementById(name);
    for (var i = 0; i < subclasses.length; i++)
        if (subclasses[i][1] == id) list.options[list.options.length] = new Option(subclasses[i][2], subclasses[i][0]);
}
// 曾经用过的类别：按上级链选中各级列表
function pick(id) {
    var chain = [id];
    for (var i = 0; i < subclasses.length; i++)
        if (subclasses[i][0] == chain[0]) { chain.unshift(subclasses[i][1]); i = -1; }
    for (var i = 0; i < chain.length && i < lists.length; i++) {
        document.getElementById(lists[i]).value = chain[i];
        if (i + 1 < lists.length) load(chain[i], lists[i + 1], i + 1);
    }
}
</script>
<p><asp:DropDownList ID="ddl" runat="server" onchange="pick(this.value)" /></p>
<p><asp:Label ID="Error" runat="server" ForeColor="Red" /></p>
<asp:Button ID="nextID" runat="server" Text="下一步，填写商品信息" OnClick="nextID_Click" />
</asp:Panel>
<asp:Panel ID="insertpro" runat="server" Visible="false">
<h3>第二步：填写商品信息</h3>
<p><asp:Image ID="Image1" runat="server" AlternateText="出售方式" /></p>
<p>商品分类：<asp:Label ID="classroot" runat="server" /> <asp:HyperLink ID="HyperLink1" runat="server" Text="重新选择分类" /></p>
<asp:HiddenField ID="yx_classid" runat="server" />
<asp:HiddenField ID="yx_gmfs" runat="server" />
<p>商品名称：<input type="text" name="stitle" size="50" /></p>
<asp:Panel ID="pp" runat="server" Visible="false"><p>品牌：<%= product_pp() %></p></asp:Panel>
<asp:Panel ID="sx" runat="server" Visible="false"><p>商品属性：<br /><%= product_sx() %></p></asp:Panel>
<p>店内分类：<uc2:Shopclass ID="Shopclass1" runat="server" /></p>
<p>商品图片：<asp:FileUpload ID="photo" runat="server" />（jpg、gif、bmp，50KB 以内）</p>
<p>商品说明：<br /><textarea name="content" rows="6" cols="60"></textarea></p>
<p>商品数量：<asp:TextBox ID="dwNum" runat="server" Text="1" Columns="5" /> 件
<asp:CheckBox ID="CheckBox1" runat="server" Text="团购" /> 团购数量：<input type="text" name="num" size="5" />　每次购买数量：<input type="text" name="dwOpNum" size="5" value="0" /></p>
<asp:Panel ID="aprice" runat="server" Visible="false"><p>一口价：<input type="text" name="dwPrice_bin" size="10" /> 元</p></asp:Panel>
<asp:Panel ID="Auction" runat="server" Visible="false"><p>起拍价：<input type="text" name="dwPrice_auc" size="10" /> 元　加价幅度：<input type="text" name="dwPriceToAdd" size="10" value="1" /> 元</p></asp:Panel>
<p>有效期：<select name="dwValidDuration"><option value="7">7 天</option><option value="14">14 天</option><option value="20">20 天</option></select></p>
<p>新旧程度：<input type="radio" name="cNewType" value="1" checked="checked" />全新 <input type="radio" name="cNewType" value="2" />二手 <input type="radio" name="cNewType" value="3" />陈列品</p>
<p>保修：<input type="radio" name="cRepairType" value="1" />有 <input type="radio" name="cRepairType" value="0" checked="checked" />无　
发票：<input type="radio" name="cInvoiceType" value="1" />有 <input type="radio" name="cInvoiceType" value="0" checked="checked" />无</p>
<p>运费：<input type="radio" name="cTransportType" value="1" checked="checked" />卖家承担运费
<input type="radio" name="cTransportType" value="2" />买家承担运费：平邮 <input type="text" name="dwNormalMailPrice" size="5" value="0" /> 元，快递 <input type="text" name="dwExpressMailPrice" size="5" value="0" /> 元</p>
<p>付款方式：<br /><%= Transactions() %></p>
<p>上架：<input type="radio" name="pro_sjsj" value="0" checked="checked" />立即上架 <input type="radio" name="pro_sjsj" value="1" />放入仓库</p>
<asp:Button ID="Button1" runat="server" Text="发布商品" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="panel3" runat="server" Visible="false">
<h3>商品发布成功</h3>
<p><asp:HyperLink ID="HyperLink2" runat="server" Text="查看商品" />　<a href="selling_commodity.aspx">出售中的商品</a>　<a href="YX_Sell.aspx">继续发布</a></p>
</asp:Panel>
</form>
</body>
</html>
