/*
 * Renders the ArticleList template for the class named by the ClassId request value: it looks up
 * the class name, runs the template through the Article and cms tag passes, inserts the bracketed
 * name and the skin, and writes the page. The name lookup runs on every request, but the page is
 * written only on first load.
 */
using System;
using ChangeHope;
using System.Data.SqlClient;

namespace RALTAFEN.Pages
{
	public class _ArticleList : System.Web.UI.Page
	{     
    public string classname = "";
    public string YX_ID = System.Web.HttpContext.Current.Request["ClassId"];
    protected void Page_Load(object sender, System.EventArgs e)
    {
        ChangeHope.ChangeHope_fc.Check_num(YX_ID);
        ChangeHope.YX_sql fc = new ChangeHope.YX_sql();
        int classId;
        // A missing or non-numeric ClassId leaves classId at 0, so the lookup asks for YX_ID 0.
        int.TryParse(YX_ID, out classId);
        string ClassSql = "select YX_ClassName from YX_Article_CMSClass where YX_ID=" + classId;
        SqlDataReader ClassReader = fc.Re_dr(ClassSql);
        if (ClassReader.Read())
        {
          classname = "【" + ClassReader[0].ToString() + "】";
        }
        ClassReader.Close();
        fc.Close();
        if (!IsPostBack)
        {
          ArticleCMS Article = new ArticleCMS();
          ChangeHope.ChangeHope_CMS cms = new ChangeHope.ChangeHope_CMS();
          string Outdata = Article.GetArticleMob("ArticleList", Article.Dir_ID(), cms.TemplateID());
          Outdata = Article.GetUserTag(Outdata);
          Outdata = Article.ReplaceHtmlTag(Outdata);
          Outdata = Article.GetStaticTag(Outdata);
          Outdata = cms.GetUserTag(Outdata);
          Outdata = cms.ReplaceHtmlTag(Outdata);
          Outdata = cms.GetStaticTag(Outdata); 
          // Inserted after all tag passes, so the class name is not run through them; it is empty
          // when no class row was found.
          Outdata = Outdata.Replace("{$News_UrlName$}", classname);
      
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
