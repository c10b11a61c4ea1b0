using System;

namespace ChangeHope
{
    /// <summary>前台模板与网站信息</summary>
    public class ChangeHope_CMS
    {
        /// <summary>网站当前使用的模板编号</summary>
        public int TemplateID()
        {
            return new YX_sql().YX_Execint("select YX_TempID from YX_WebInfo");
        }

        /// <summary>网站名称</summary>
        public string Hope_Title
        {
            get { return ChangHope_DB.Retint("select YX_WebName from YX_WebInfo"); }
        }
    }
}
