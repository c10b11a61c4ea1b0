/*
 * Renders the ArticleSM template on first load: the text from GetArticleMob goes through the
 * GetUserTag, ReplaceHtmlTag and GetStaticTag passes of Article and then of cms, the skin name
 * replaces {$Hope_Skin$}, and the result is written to the response.
 */
using System;
using ChangeHope;

namespace RALTAFEN.Pages
{
	public class _ArticleSM : System.Web.UI.Page
	{
    protected void Page_Load(object sender, System.EventArgs e)
    {
      ChangeHope.YX_sql exsql = new ChangeHope.YX_sql();
      // On postback this handler writes nothing.
      if (!IsPostBack)
      {    
        ArticleCMS Article = new ArticleCMS();
        ChangeHope.ChangeHope_CMS cms = new ChangeHope.ChangeHope_CMS();
        string Outdata = Article.GetArticleMob("ArticleSM", Article.Dir_ID(), cms.TemplateID());
        Outdata = Article.GetUserTag(Outdata);
        Outdata = Article.ReplaceHtmlTag(Outdata);
        Outdata = Article.GetStaticTag(Outdata);
        Outdata = cms.GetUserTag(Outdata);
        Outdata = cms.ReplaceHtmlTag(Outdata);
        Outdata = cms.GetStaticTag(Outdata);    
         
        // The skin goes in last, after every tag pass.
        Outdata = Outdata.Replace("{$Hope_Skin$}", cms.SitSkinName());
        Response.Write(Outdata);
     
      }     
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
