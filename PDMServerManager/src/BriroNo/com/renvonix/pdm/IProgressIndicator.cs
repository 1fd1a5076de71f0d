/*
 * Receives percentage updates, which ZipFileHelper delivers on the page's UI thread.
 */
namespace BriroNo.com.renvonix.pdm
{
    public interface IProgressIndicator
    {
        void UpdateProgress(int percentage);
    }
}
