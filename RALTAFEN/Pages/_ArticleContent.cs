/*
 * Shows one article: it selects a row by Id or ClassId within the Article.Dir_ID() channel, adds
 * one to its view count, fills the ArticleContent template with the row's values and writes the
 * page to the response. Id and ClassId are read from the request when the page object is built,
 * and everything runs only on first load, not on postback.
 */
using System;
using System.Text;
using ChangeHope;
using System.Data.SqlClient;

namespace RALTAFEN.Pages
{
	public class _ArticleContent : System.Web.UI.Page
	{
    private ChangeHope.YX_sql exsql= new ChangeHope.YX_sql();
    public string title="";
    public string content="";
    public string YX_Addtime="";
    public int ViewNum = 0;
    private string classid = System.Web.HttpContext.Current.Request["ClassId"];
    private string id = System.Web.HttpContext.Current.Request["Id"];
    protected void Page_Load(object sender, System.EventArgs e)
    {    
        if (!IsPostBack)
        {
        ArticleCMS Article = new ArticleCMS();
        ChangeHope.ChangeHope_CMS cms = new ChangeHope.ChangeHope_CMS();
      
        string SelectSql = "";
        exsql.Open();
        if (id != null)
        {
          // Convert.ToInt32 throws on a non-numeric value or anything outside the int range, so
          // such an Id fails the request.
          SelectSql = "Select YX_NewsTitle,YX_Content,YX_Addtime,YX_ViewNum from YX_CMSArticle where  YX_ChannelID=" + Article.Dir_ID() + " and YX_ID=" + Convert.ToInt32(id) + "";
        }
        // Runs after the Id branch, so when both keys are present this class query wins and the
        // first row of that class is shown.
        if (classid != null)
        {
            SelectSql = "Select YX_NewsTitle,YX_Content,YX_Addtime,YX_ViewNum from YX_CMSArticle where  YX_ChannelID=" + Article.Dir_ID() + " and YX_NewsClass=" + Convert.ToInt32(classid) + "";
        }    
        SqlDataReader NewsReader = exsql.Re_dr(SelectSql);
        // With no row the fields keep their empty defaults and ViewNum stays 0.
        if (NewsReader.Read())
        {
          //返回标题
          title = NewsReader["YX_NewsTitle"].ToString(); 
          content = NewsReader["YX_Content"].ToString();
          YX_Addtime = NewsReader["YX_Addtime"].ToString();
          // Read before viewnews adds one, so a stored 41 shows as 41 on this visit and is 42
          // afterwards.
          ViewNum = Convert.ToInt32(NewsReader["YX_ViewNum"]);
        }
        NewsReader.Close();
        // With only ClassId given, id is null, Convert.ToInt32 returns 0 for a null string, and
        // the update targets YX_ID 0.
        viewnews(Convert.ToInt32(id));
      

          string Outdata = "";
          StringBuilder sb = new StringBuilder();
          Outdata = Article.GetArticleMob("ArticleContent", Article.Dir_ID(), Article.TemplateID());
          Outdata = Article.GetUserTag(Outdata);
          Outdata = Article.ReplaceHtmlTag(Outdata);
          Outdata = Article.GetStaticTag(Outdata);
          // These values go in before the cms passes, so text in the title or body also goes
          // through cms.GetUserTag, ReplaceHtmlTag and GetStaticTag.
          Outdata = Outdata.Replace("{$News_title$}", title);
          Outdata = Outdata.Replace("{$News_Addtime$}", YX_Addtime);
          Outdata = Outdata.Replace("{$News_ReadNums$}", ViewNum.ToString());
          Outdata = Outdata.Replace("{$News_Content$}", content);
          // The class link and the previous/next links are filled only in the static pages (Admin/YX_GetNewsHtml).
          Outdata = Outdata.Replace("{$News_newtitle$}", "");
          Outdata = Outdata.Replace("{$Show_PrvTitle$}", "");
          Outdata = Outdata.Replace("{$Show_NextTitle$}", "");
          Outdata = cms.GetUserTag(Outdata);
          Outdata = cms.ReplaceHtmlTag(Outdata);
          Outdata = cms.GetStaticTag(Outdata);        
          sb.Append(Outdata);
         
          sb.Replace("{$Hope_Skin$}", Article.SitSkinName());
          Response.Write(sb.ToString());
        }
    }
    #region   浏览一次，加一
    /// <summary>
    /// Adds one to YX_ViewNum for the given YX_ID; a failing update is caught and dropped, so the
    /// page still renders, and exsql is closed either way.
    /// </summary>
    private void viewnews(int id)
    {
      exsql.Open();
      string UpdateSql = @"Update YX_CMSArticle set YX_ViewNum=YX_ViewNum+1 where YX_ID="+id;
      try
      {
        exsql.YX_ExecSql(UpdateSql);
      }
      catch
      {

      }
      exsql.Close();
    }
    #endregion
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
