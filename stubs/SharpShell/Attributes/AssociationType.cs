// Stand-in for SharpShell's association kinds: only the one the extension names.
namespace SharpShell.Attributes
{
    public enum AssociationType
    {
        /// <summary>
        /// Every file type.
        /// </summary>
        AllFiles
    }
}
