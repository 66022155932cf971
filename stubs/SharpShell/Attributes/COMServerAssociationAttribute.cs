// Stand-in for SharpShell's attribute naming the file types a server is registered for; it is read
// when registering the server with Explorer, which isn't done here.
using System;

namespace SharpShell.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class COMServerAssociationAttribute : Attribute
    {
        #region 属性
        public AssociationType AssociationType { get; }

        public string[] Associations { get; }
        #endregion

        #region 构造方法
        public COMServerAssociationAttribute(AssociationType associationType, params string[] associations)
        {
            AssociationType = associationType;
            Associations = associations;
        }
        #endregion
    }
}
