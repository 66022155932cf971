// Stand-in for SharpShell's attribute naming the file types a server is registered for; only
// registering the server with Explorer reads it, which isn't done here, so it keeps nothing.
using System;

namespace SharpShell.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class COMServerAssociationAttribute : Attribute
    {
        #region 构造方法
        public COMServerAssociationAttribute(AssociationType associationType, params string[] associations)
        {
        }
        #endregion
    }
}
