/*
 * Lets a backup page hand ZipFileHelper the safe being archived.
 */
namespace BriroNo.com.renvonix.pdm
{
    public interface IPDMServerBackup
    {
        PdmSafeInfo SafeInfo { get; }
    }
}
