/*
 * Renders the Search template: the Article and then the cms tag passes run over it, the skin name
 * is inserted, and the page is written to the response.
 */
using System;
using ChangeHope;

namespace RALTAFEN.Pages
{
	public class _Search : System.Web.UI.Page
	{
    /// <summary>
    /// There is no IsPostBack check, so the page is rebuilt and written on every request, postbacks
    /// included; no search terms are read here.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        ArticleCMS Article = new ArticleCMS();
        ChangeHope.ChangeHope_CMS cms = new ChangeHope.ChangeHope_CMS();
        string Outdata = Article.GetArticleMob("Search", Article.Dir_ID(), cms.TemplateID());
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
