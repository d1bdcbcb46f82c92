// Stand-in for the Torritix.Asimov framework, which is not available here: the update results
// that the delegates in src/Operations name. Nothing in the command line fills them.
namespace Torritix.Asimov.Update
{
    /// <summary>
    /// Result of an advanced driver restore.
    /// </summary>
    public class DriverRestoreApplyResult
    {
    }

    /// <summary>
    /// Result of applying updates.
    /// </summary>
    public class ExtendedUpdatesApplyResult
    {
    }

    /// <summary>
    /// An update package found for the system.
    /// </summary>
    public class TorritixUpdatePackageInfo
    {
    }
}
