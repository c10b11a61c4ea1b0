using System;
using ChangeHope;

namespace RALTAFEN.Pages
{
    /// <summary>
    /// 文章频道的模板引擎：模板页的读取与标签替换沿用商城模板引擎 ChangeHope_CMS
    /// （GetUserTag、ReplaceHtmlTag、GetStaticTag、TemplateID、SitSkinName）。
    /// </summary>
    public class ArticleCMS : ChangeHope_CMS
    {
    }
}
