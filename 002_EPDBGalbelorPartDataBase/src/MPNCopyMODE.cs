/*
 * Defines a three-value mode enum whose default value is None.
 */
namespace EPDB_GalbelorPartDataBase
{
    public enum MPNCopyMODE
    {
        None,
        Copy,
        CopyNew
    }
}
