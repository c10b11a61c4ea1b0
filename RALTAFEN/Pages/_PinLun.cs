/*
 * Page class whose Load handler is attached in InitializeComponent but has an empty body, so this
 * class writes nothing of its own.
 */
using System;
using ChangeHope;

namespace RALTAFEN.Pages
{
	public class _PinLun : System.Web.UI.Page
	{
    protected void Page_Load(object sender, System.EventArgs e)
    {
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
