/*
 * Renders the index template through the same Article then cms tag passes, inserts the skin name
 * and writes the page to the response.
 */
using System;
using ChangeHope;
using System.Data.SqlClient;

namespace RALTAFEN.Pages
{
	public class _index : System.Web.UI.Page
	{
    /// <summary>
    /// Runs on every request, postbacks included, since no IsPostBack check guards it.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        ArticleCMS Article = new ArticleCMS();
        ChangeHope.ChangeHope_CMS cms = new ChangeHope.ChangeHope_CMS();
        string Outdata = Article.GetArticleMob("index", Article.Dir_ID(), cms.TemplateID()); //首页读取模板
        Outdata = Article.GetUserTag(Outdata);
        Outdata = Article.ReplaceHtmlTag(Outdata);
        Outdata = Article.GetStaticTag(Outdata);
        Outdata = cms.GetUserTag(Outdata);
        Outdata = cms.ReplaceHtmlTag(Outdata);
        Outdata = cms.GetStaticTag(Outdata);
        Outdata = Outdata.Replace("{$Hope_Skin$}", cms.SitSkinName());
        Response.Write(Outdata);
    }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to Load before base.OnInit runs, which is how
		/// this handler gets called.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}	
}
