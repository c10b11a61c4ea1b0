// Stand-in for Standny.WebControls (outside code): the WebPager server control, with only what the shop's
// member pages use (PageSize, CurrentPageIndex, RecordCount, the PageChanged event). Page numbers start at 1.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Standny.WebControls
{
    /// <summary>WebPager 的换页事件</summary>
    public delegate void PageChangedEventHandler(object src, WebPager.PageChangedEventArgs e);

    /// <summary>分页控件：显示记录数、页码与首页/上一页/下一页/尾页链接，点击时回发并引发 PageChanged</summary>
    public class WebPager : WebControl, IPostBackEventHandler
    {
        /// <summary>换页事件的参数：NewPageIndex 为要显示的页码</summary>
        public class PageChangedEventArgs : EventArgs
        {
            public int NewPageIndex;
            public PageChangedEventArgs(int newPageIndex) { NewPageIndex = newPageIndex; }
        }

        /// <summary>点击页码链接时引发</summary>
        public event PageChangedEventHandler PageChanged;

        public WebPager() : base(HtmlTextWriterTag.Div) { }

        /// <summary>每页记录数，默认 10</summary>
        public int PageSize
        {
            get { object o = ViewState["PageSize"]; return o == null ? 10 : (int)o; }
            set { ViewState["PageSize"] = value; }
        }

        /// <summary>当前页码（从 1 起）</summary>
        public int CurrentPageIndex
        {
            get { object o = ViewState["CurrentPageIndex"]; return o == null ? 1 : (int)o; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        /// <summary>记录总数（由 Pager.Paging 设置）</summary>
        public int RecordCount
        {
            get { object o = ViewState["RecordCount"]; return o == null ? 0 : (int)o; }
            set { ViewState["RecordCount"] = value; }
        }

        /// <summary>总页数，至少 1</summary>
        int PageCount
        {
            get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int page;
            if (PageChanged != null && int.TryParse(eventArgument, out page))
                PageChanged(this, new PageChangedEventArgs(page));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int cur = CurrentPageIndex, count = PageCount;
            writer.Write("共 " + RecordCount + " 条记录　第 " + cur + "/" + count + " 页　");
            Link(writer, "首页", 1, cur > 1);
            Link(writer, "上一页", cur - 1, cur > 1);
            Link(writer, "下一页", cur + 1, cur < count);
            Link(writer, "尾页", count, cur < count);
        }

        private void Link(HtmlTextWriter writer, string text, int page, bool enabled)
        {
            if (enabled)
                writer.Write("<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString()) + "\">" + text + "</a> ");
            else
                writer.Write(text + " ");
        }
    }
}
