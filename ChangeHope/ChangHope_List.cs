using System;

namespace ChangeHope
{
    /// <summary>分类树的操作</summary>
    public class ChangHope_List
    {
    }
}
